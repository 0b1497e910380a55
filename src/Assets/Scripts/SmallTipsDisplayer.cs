/*
 * Shows a short warning banner for a small-tip type. It turns on only the child whose name matches
 * the tip type, pops the banner in, and after a delay moves it up out of view. It reacts to
 * SmallTipsManager's tip event while enabled.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class SmallTipsDisplayer : MonoBehaviour {

	Vector3 startPos;
	RectTransform myTransform;

	void Awake()
	{
		myTransform = GetComponent<RectTransform> ();
	}

	void OnEnable()
	{
		SmallTipsManager._showSmallTip+= Handle_showSmallTip;
	}

	void Handle_showSmallTip (SmallTipType tipType)
	{
		// The rest position is captured the first time a tip is shown, while x is still zero.
		if (startPos.x == 0) {
			startPos=transform.position;
		}

		foreach (Transform child in transform) {
			if( child.name==tipType.ToString()){
				child.gameObject.SetActive(true);
			}else{
				child.gameObject.SetActive(false);
			}
		}

		transform.position=startPos;
		// Killing the pending "MoveBack" tween makes a new tip restart the 2.5 second timer, so an
		// earlier tip's exit move does not cut it short.
		HOTween.Kill ("MoveBack");
		// The banner pops to the center of its parent with an overshoot, then leaves to 5 units
		// above its start position.
		HOTween.To (myTransform, 0.3f, new TweenParms ().Prop ("localPosition", Vector3.zero).Ease (EaseType.EaseOutBack));
		HOTween.To (transform, 0.3f, new TweenParms ().Prop ("position", startPos + new Vector3 (0, 5, 0)).Ease (EaseType.EaseInSine).Delay(2.5f).Id("MoveBack"));


		AudioManager.OnAudioPlay ("Warning", 1, 1.2f);
	}

	void OnDisable()
	{
		SmallTipsManager._showSmallTip-= Handle_showSmallTip;
	}
}
