/*
 * When created, fades the Text in from transparent to its own color over 0.2 seconds while
 * shrinking it from 1.5x to normal scale over 0.25 seconds.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class HelpTextAni : MonoBehaviour
{
	private void Awake()
	{
		this.text = base.GetComponent<Text>();
		Color color = this.text.color;
		color.a = 0f;
		this.text.color = color;
		color.a = 1f;
		HOTween.To(this.text, 0.2f, "color", color);
		base.transform.localScale = Vector3.one * 1.5f;
		HOTween.To(base.transform, 0.25f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutSine));
	}

	private Text text;
}
