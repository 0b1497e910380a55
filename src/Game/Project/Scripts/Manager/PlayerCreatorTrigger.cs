/*
 * Drag-and-drop handle on each menu character. A press marks a possible click, and a drag held
 * past 0.1 s makes the character follow the cursor and hides its shadow. Trigger callbacks record
 * the PlayerCreator slot under it, and on release it is handed to the manager's AddPlayer or reset
 * and removed through RemovePlayer. It also reacts to the player setup event by hiding every
 * character except the named one.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 转移脚本
/// </summary>
public class PlayerCreatorTrigger : MonoBehaviour {
	
	GameObject shadow;								//拖动阴影

	GameObject target;						

	Vector3 startPos;								//初始化位置
	
	//[HideInInspector] 在检视面板中隐藏公有变量
	[HideInInspector]
	public bool isInEnter;
	
	[HideInInspector]
	public Transform lastCreart;				

	PlayerCreatorManager manager;

	private float dragTime;							//单击时间

	private bool isDown;	
	
	void Awake(){
		// Requires a scene object named "PlayerCreator" that carries the manager.
		manager = GameObject.Find("PlayerCreator").GetComponent<PlayerCreatorManager>();
		shadow = transform.FindChild("SwitchGroup").FindChild("Shadow").gameObject;
		// ResetPosition returns the character to this local position.
		startPos = transform.localPosition;
	}
	
	//订阅
	void OnEnable(){
		MenuManager._playerSetUp += Handle_playerSetUp;
	}
	
	void Handle_playerSetUp(string characterName)	
	{
		//加载到界面上——淡出所有选手
		if(characterName != gameObject.name){
			transform.localScale = Vector3.zero;
		}
		//只在界面上显示自己
		else{
			// The named character tweens to the world origin over 0.5 s, while the others are
			// hidden by zero scale.
			HOTween.To(transform,0.5f,"position",Vector3.zero);
		}
	}

	//取消订阅
	void OnDisable(){
		MenuManager._playerSetUp -= Handle_playerSetUp;
	}
	
	void OnMouseDown(){
		isDown = true;
	}
	
	//可拖拽
	void OnMouseDrag () {
		// dragTime adds up across drag frames, and the first 0.1 s is ignored so a quick click
		// does not move the character.
		if(Application.loadedLevelName == "Menu"){

			//时间间隔
			dragTime +=Time.deltaTime;

			//防止出现误拖拽
			if(dragTime>0.1f)
			{
				//相机位置捕捉
				//截屏空间到世界空间坐标
				//鼠标的位置=自身的位置
				transform.position = GetComponentInParent<Camera>().ScreenToWorldPoint(Input.mousePosition) - new Vector3(0,GetComponent<Collider2D>().bounds.size.y,0);
				// Clearing isDown once a real drag starts makes the release count as a drop rather
				// than a click.
				shadow.SetActive(false);
				isDown = false;
			}

		}
		
	}
	
	void OnMouseUp(){
		if(Application.loadedLevelName == "Menu"){
			//如果不为空，添加回队伍
			if(target){
				// target is the last slot collider reported by OnTriggerStay2D; with none, the
				// release removes the character from the team.
				manager.AddPlayer(gameObject,target);
				//角色添加回battle
				MenuManager.OnSetPlayerToBattle();
			}else{
				ResetPosition();
				manager.RemovePlayer(gameObject);
			}
			
			//显示加号
			shadow.SetActive(true);
			
			//如果为点击且达到5级
			if(isDown && Manager.TargetLevel >= 5){
				// Character setup opens only for a click without a drag, and only when
				// Manager.TargetLevel is 5 or more.
				MenuManager.OnPlayerSet(true);
				isDown = false;
			}	
			
			//清零
			dragTime = 0;
		}
	}
	
	//检测碰撞
	void OnTriggerStay2D(Collider2D other){
		if(other.CompareTag("PlayerCreator"))
		{
			target = other.gameObject;
		}
	}
	
	//检测离开碰撞
	void OnTriggerExit2D(Collider2D other){
		if(other.CompareTag("PlayerCreator"))
		{
			target = null;
		}
	}
	
	//回位
	public void ResetPosition(){
		transform.localPosition = startPos;
		// Clearing target makes a later release with no new overlap count as a removal.
		target = null;
	}
}
