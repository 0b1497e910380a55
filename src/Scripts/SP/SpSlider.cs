/*
 * Shows a fill value on whichever of the tk2d progress bar and the UI image is assigned, capping
 * it at 1, while values below 0 pass unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

//大招槽，和HpSlider一样有tk2d和UI两种
public class SpSlider : MonoBehaviour
{
    public tk2dUIProgressBar front;
    public Image front1;

    public void SetValue(float value)
    {
        if (value >= 1f)
        {
            value = 1f;
        }
        if (front)
        {
            front.Value = value;
        }
        if (front1)
        {
            front1.fillAmount = value;
        }
    }
}
