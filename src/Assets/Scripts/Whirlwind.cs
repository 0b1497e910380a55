/*
 * Whirlwind effect whose sprites fade in to 0.8 alpha over one second when it is enabled and fade
 * out when Stop is called. It deactivates itself once the fade-out has had time to finish. The "s"
 * key also calls Stop.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Whirlwind : MonoBehaviour {

	public SpriteRenderer[] mySprites;

	// Use this for initialization
	void Awake () {
		// This fills the array from the children and replaces any inspector value.
		mySprites = GetComponentsInChildren<SpriteRenderer> ();
	}

	public void OnEnable()
	{
		foreach (var item in mySprites) {
			Color c=item.color;
			// Alpha is set to 0 first, so each enable fades in from invisible, not from the last
			// alpha.
			c.a=0;
			item.color=c;

			c.a=0.8f;
			HOTween.To(item,1,"color",c);
		}
	}

	public void Stop()
	{
		foreach (var item in mySprites) {
			Color c=item.color;
			c.a=0;
			HOTween.To(item,1,"color",c);
		}

		StartCoroutine (WaitForDisable ());
	}

	IEnumerator WaitForDisable()
	{
		// 1.1 seconds is longer than the 1 second fade, so the object is turned off only after it
		// is fully transparent.
		yield return new WaitForSeconds (1.1f);
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown("s"))
		{
			Stop();
		}

	}
}
