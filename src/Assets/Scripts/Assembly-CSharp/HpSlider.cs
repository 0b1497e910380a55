/*
 * Drives a health bar whose front layer jumps straight to the new value while a middle layer
 * catches up over one second, using tk2d bars, UI Images, or both.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class HpSlider : MonoBehaviour
{
	public void SetValue(float value)
	{
		// Only the upper end is clamped: 1.3 becomes 1, and negative values pass through.
		if (value >= 1f)
		{
			value = 1f;
		}
		if (this.front && this.middle)
		{
			HOTween.To(this.middle, 1f, "Value", value);
			this.front.Value = value;
		}
		if (this.front1 && this.middle1)
		{
			HOTween.To(this.middle1, 1f, "fillAmount", value);
			this.front1.fillAmount = value;
		}
	}

	public float GetValue()
	{
		return this.front1.fillAmount;
	}

	public tk2dUIProgressBar front;

	public tk2dUIProgressBar middle;

	public Image front1;

	public Image middle1;
}
