/*
 * Pulses the object forever from wake: its scale tweens between 1 and 0.8 while its child sprite
 * fades between quarter and full alpha, both yoyoing every 0.8 seconds.
 */
using Holoville.HOTween;
using UnityEngine;

public class ActivateAni : MonoBehaviour
{
		private SpriteRenderer sprite;

		void Awake ()
		{
				transform.localScale = Vector3.one;
				sprite = GetComponentInChildren<SpriteRenderer> ();
				Color _c = Color.white;
				_c.a = 0.25f;
				sprite.color = _c;
				HOTween.To (transform, 0.8f, new TweenParms ().Prop ("localScale", Vector3.one * 0.8f)
				.Ease (EaseType.EaseOutSine)
				.Loops (-1, LoopType.Yoyo));
				HOTween.To (sprite, 0.8f, new TweenParms ().Prop ("color", Color.white)
				.Loops (-1, LoopType.Yoyo));
		}
}
