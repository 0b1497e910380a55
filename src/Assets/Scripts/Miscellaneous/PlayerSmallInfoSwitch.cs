/*
 * Shows or hides the panel by scaling it to one or zero; the object stays active either way.
 */
using UnityEngine;

//角色小信息面板
public class PlayerSmallInfoSwitch : MonoBehaviour
{
    public void Show()
    {
        transform.localScale = Vector3.one;
    }

    public void Close()
    {
        transform.localScale = Vector3.zero;
    }
}
