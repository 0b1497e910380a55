/*
 * One piece of the potion shop that slides in from an offset when enabled. When the shop-close
 * event arrives, it slides back out and then deactivates itself. Deactivating also unsubscribes
 * it, and PotionShop reactivates it on the next opening.
 */
using UnityEngine;
using Holoville.HOTween;

public class PotionPartSwitch : MonoBehaviour {

	Vector3 startPos;
	Vector3 targetPos;

	public float distanceX;

	bool isGetStartPos;

	void Awake()
	{
		// The flag keeps the original position from being captured again.
		if (!isGetStartPos) {
			startPos = transform.position;
			// targetPos is the hidden spot, distanceX to the right of the placed position. For
			// example, if it starts at x 2 with distanceX 10, it is parked at 12 and slides back
			// to 2.
			targetPos = transform.position+new Vector3(distanceX,0,0);
			transform.position=targetPos;
			isGetStartPos=true;
		}
	}

	void OnEnable()
	{
		HOTween.To (transform, 0.2f, new TweenParms ().Prop ("position", startPos).Ease(EaseType.EaseOutSine));
		PotionManager._openPotionShop+= Handle_openPotionShop;
	}

	void Handle_openPotionShop (bool open)
	{
		if (!open) {
			HOTween.To (transform, 0.2f, new TweenParms ().Prop ("position", targetPos).Ease(EaseType.EaseInSine).OnStepComplete(ResetPosition));
		}
	}

	void OnDisable()
	{
		PotionManager._openPotionShop-= Handle_openPotionShop;
	}

	void ResetPosition()
	{
		// Deactivation triggers OnDisable, so the piece stops listening until PotionShop enables
		// it again.
		gameObject.SetActive (false);
	}
}
