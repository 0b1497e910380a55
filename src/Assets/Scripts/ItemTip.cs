using UnityEngine;
using UnityEngine.UI;

public class ItemTip : MonoBehaviour {
	Image image;//图片
	Camera cameraRoot;
	

	// Use this for initialization
	void Awake () {
		image = GetComponent<Image>();
	}
	//设置图片
	public void Play(Sprite sprite){
		// The tip is shown and hidden by scale, not by deactivation, and is placed at the mouse in
		// main-camera world space.
		transform.localScale = Vector3.one;
		image.sprite = sprite;
		
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = worldPos;

	}
	//关闭图片
	public void Stop(){
		transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
