/*
 * Spins an object about its z axis at 1500 degrees per second, multiplied by frame time, starting
 * each enable from a random angle between 0 and 359.
 */
using UnityEngine;

public class WhirlwindRotate : MonoBehaviour {

	void OnEnable()
	{
		int angle = Random.Range (0, 360);
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, angle);
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles+=new Vector3(0,0,1500*Time.deltaTime);
	}
}
