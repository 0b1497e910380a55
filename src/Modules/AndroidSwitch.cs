/*
 * Deactivates its own game object on wake whenever the game runs on Android.
 */
using UnityEngine;

public class AndroidSwitch : MonoBehaviour {

	void Awake () {
        if (Application.platform == RuntimePlatform.Android) {
            gameObject.SetActive(false);
        }
	}
}
