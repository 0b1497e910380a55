/*
 * Sets a floating number from a hit, tweens it one unit upward over 0.8 seconds with ease-out, and
 * destroys the object after one second.
 */
using UnityEngine;
using Holoville.HOTween;

//伤害数字，飘起后消失
public class HurtText : MonoBehaviour
{
    public void SetHurtText(HitProptery hit, Vector3 pos)
    {
        tk2dTextMesh text = GetComponent<tk2dTextMesh>();
        // Heal is checked first, so a heal shows "+" even for an amount of 0.
        if (hit.type == HitType.heal)
        {
            text.text = "+" + hit.danmage;
            text.color = Color.green;
        }
        else if (hit.danmage <= 0)
        {
            text.text = "Miss";
        }
        else
        {
            text.text = hit.danmage.ToString();
            // Critical hits are drawn red and 1.5 times larger.
            if (hit.isCrit)
            {
                text.color = Color.red;
                transform.localScale = Vector3.one * 1.5f;
            }
        }
        transform.position = pos;
        HOTween.To(transform, 0.8f, new TweenParms().Prop("position", pos + new Vector3(0, 1, 0)).Ease(EaseType.EaseOutQuad));
        // One second outlasts the 0.8 second tween, so the number finishes rising before it goes.
        Destroy(gameObject, 1f);
    }
}
