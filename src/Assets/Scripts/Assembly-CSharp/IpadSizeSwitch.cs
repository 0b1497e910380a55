/*
 * Shrinks the object to 85% when integer-divided width and height match 4:3.
 */
using Holoville.HOTween;
using UnityEngine;

public class IpadSizeSwitch : MonoBehaviour
{
	private void Awake()
	{
		if (Screen.width / 4 == Screen.height / 3)
		{
			base.transform.localScale = Vector3.one * 0.85f;
		}
	}
}
