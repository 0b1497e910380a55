/*
 * Tints every SpriteRenderer on the object and its children with the colour, and scales the object
 * to size on x and y with z at 1.
 */
using UnityEngine;

//目标提示圈
public class TargetTipSet : MonoBehaviour
{
    public void Play(Color color, float size)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.color = color;
        }
        transform.localScale = new Vector3(size, size, 1);
    }
}
