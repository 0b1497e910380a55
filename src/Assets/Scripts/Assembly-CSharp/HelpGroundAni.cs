/*
 * On creation, grows the object from zero to full scale in 0.5 seconds, overshooting slightly.
 */
using Holoville.HOTween;
using UnityEngine;

public class HelpGroundAni : MonoBehaviour
{
	private void Awake()
	{
		base.transform.localScale = Vector3.zero;
		HOTween.To(base.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
	}
}
