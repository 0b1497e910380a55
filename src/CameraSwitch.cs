/*
 * Widens the orthographic camera to size 11.5 on roughly 4:3 screens, for example 1024x768.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {

	void Awake()
    {
        if (Screen.width / 4 == Screen.height / 3)
        {
            GetComponent<Camera>().orthographicSize = 11.5f;
        }
    }
}
