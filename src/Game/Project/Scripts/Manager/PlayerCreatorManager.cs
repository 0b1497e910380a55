/*
 * Manages the team of character slots. Each entry in creators is a slot whose name is the
 * PlayerPrefs key for the character placed there, and index i lines up across creators,
 * activatePlayers, tips and victroyPos. In the Menu scene, drag triggers are added to the child
 * characters and the saved team is restored into activatePlayers. PlayerCreatorTrigger then calls
 * AddPlayer and RemovePlayer as characters are dropped, and BackButton writes the team back to
 * PlayerPrefs. In the Level scene, prefabs are created under each saved slot instead, and on a
 * moveToPos victory the living ones are tweened to their victory positions.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
/// <summary>
/// 创建队伍管理
/// </summary>
public class PlayerCreatorManager : MonoBehaviour {
	
	public List<GameObject> creators;							//创造角色列表
	
	/// <summary>
	/// A null entry means an empty slot. This list is indexed by creator index, so it needs at
	/// least as many entries as creators.
	/// </summary>
	public List<GameObject> activatePlayers;					//被激活的角色列表
	
	public List<GameObject> tips;								//激活时提示标签
	
	public List<Transform> victroyPos;	     					//胜利后角色的位置

	public void Awake(){
		
		//如果未找到已保存的角色
		if(!PlayerPrefs.HasKey(creators[0].name) && PlayerPrefs.GetInt("isInitPlayer") == 0){
			// Seeds slot 0 with "Warrior" on a first run only. The isInitPlayer flag stops this
			// from refilling slot 0 once the key has been deleted by a save with that slot empty.
			PlayerPrefs.SetString(creators[0].name,"Warrior");
			PlayerPrefs.SetInt("isInitPlayer",1);
		}
		
		//如果是关卡场景则创建角色
		if(Application.loadedLevelName == "Level"){
			CreatePlayers();
		}
			
		//菜单场景
		if(Application.loadedLevelName == "Menu"){
			// Only characters parented directly to this object get the drag trigger; other objects
			// tagged Player are left alone.
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
			
			//为所有游戏中的角色添加拖拽触发判定组件
			foreach(GameObject player in players){
				//判断父物体是不是"PlayerCreator"
				if(player.transform.parent == transform)
					player.AddComponent<PlayerCreatorTrigger>();
			}
			
			//查找是否有储存的角色
			FindPlayers();
		}	
	}

	void OnEnable(){
		//订阅事件
		Manager.Level._victroy += Handle_victroy;
	}

	//Handle这个事件
	void Handle_victroy(victroyType type)	{
		//如果为关卡结束
		if(type == victroyType.moveToPos){
			//将角色移动至规定位置
			 for (int i = 0; i < creators.Count; i++)
		        {
				 	// The search includes the slot's children, which is where CreatePlayers
				 	// parents the spawned character in the Level scene.
				 	Players player = creators[i].GetComponentInChildren<Players>();			//如果存在子物体 且为一个组件
			        if (player && (player.player).hp > 0 && player.tag == "Player")
			        {
			            // Slot i moves to victroyPos[i] over 0.5 s, so victroyPos needs an entry
			            // for each creator. Dead characters and characters without the Player tag
			            // stay put.
			            HOTween.To(creators[i].transform, 0.5f, new TweenParms().Prop("position", victroyPos[i].position).Ease(EaseType.EaseInSine));
			        }
		        }
		} 
	}

	void OnDisable(){
		//取消订阅
		Manager.Level._victroy -= Handle_victroy;
	}
	
	//添加角色到上场阵容
	public void AddPlayer(GameObject player,GameObject target){
		// Slots are matched by name. Swap example: A is in slot 0 and B in slot 1, and A is
		// dropped on slot 1. Then num = 0, B moves to slot 0's position and index 0, and A takes
		// index 1.
		for (int i = 0; i < creators.Count; i++)
		{
			//如果判断的创建器名称和上场角色名称相同
			if(target.name == creators[i].name)
			{
				//如果上阵位置无角色
				if(activatePlayers[i] == null){
					player.transform.position = target.transform.position;
					activatePlayers[i] = player;
				}	
				//如果已有角色上阵 且为调换位置
				else if(activatePlayers.Contains(player))
				{
				    player.transform.position = target.transform.position;
					int num = activatePlayers.IndexOf(player);
					activatePlayers[i].transform.position = creators[num].transform.position;
					activatePlayers[num] = activatePlayers[i];
					activatePlayers[i] = player;
				}
				//如果已有角色上阵 且不为调换位置
				else 
				{
				    player.transform.position = target.transform.position;
	  			    // The replaced occupant goes back to its starting local position. The dropped
	  			    // character was in no slot, so no other entry needs clearing.
	  			    activatePlayers[i].GetComponent<PlayerCreatorTrigger>().ResetPosition();
					activatePlayers[i] = player;
				}
			}
			// Runs once per creator, each time with the list as it stands at that point.
			TeamLevelManager.SetTeamLevel(activatePlayers);
		}
			
		//检查是否重复
		CheckSamePlayer(player,target);
		
		//如果满员 关闭提示
		for (int i = 0; i < activatePlayers.Count; i++)
		{
			//此位置不为空 - Remove
			if(activatePlayers[i] != null){
				tips[i].SetActive(false);
			}
			//此位置为空  + Add
			else{
				tips[i].SetActive(true);
			}
		}
	}
	
	//调换角色，检查是否已有此角色
	public void CheckSamePlayer(GameObject player,GameObject target){
		// In AddPlayer's empty-slot branch, the character can still be stored at its old index;
		// this clears every other slot holding it. If target is not in creators, IndexOf gives -1
		// and all matching slots are cleared.
		int index = creators.IndexOf(target);
		for (int i = 0; i < creators.Count; i++)
		{
			if(i!=index && activatePlayers[i] == player)
			{
				activatePlayers[i] = null;
			}
		}
	}
		
	//移除角色
	public void RemovePlayer(GameObject player){
		// A character that is in no slot only triggers the team level refresh.
		if(activatePlayers.Contains(player))
		{
			int index = activatePlayers.IndexOf(player);
			activatePlayers[index] = null;
			tips[index].SetActive(true);
		}
		TeamLevelManager.SetTeamLevel(activatePlayers);
	}
	
	//查找已存储的角色
	void FindPlayers(){
		for (int i = 0; i < creators.Count; i++)
		{
			if(PlayerPrefs.HasKey(creators[i].name))
			{
				string playerName = PlayerPrefs.GetString(creators[i].name);
				// The saved value is resolved as the name of a child of this object.
				GameObject player = transform.FindChild(playerName).gameObject;
				player.transform.position = creators[i].transform.position;
				activatePlayers[i] = player;
				tips[i].SetActive(false);
			}
		}
		TeamLevelManager.SetTeamLevel(activatePlayers);
	}
	
	//选择返回菜单
	public void BackButton(){
		//如果拥有上场角色
		if(HasSelectPlayer()){
			// Leaving the selector needs at least one filled slot, and the team is saved only on
			// this path.
			AudioManager.OnSwitchMenuMusic("Menu",1);
			MenuManager.OnPlayerSelector(false);
			SaveSelectPlayer();
			AudioManager.OnAudioPlay("Button01",1,1,false,0);
		}	
		//选择至少一个英雄
		else
		{
			SmallTipsManager.OnShowSmallTip(SmallTipType.NotSelectPlayer);
		}
	}
	
	//选择保存之前队伍
	void SaveSelectPlayer(){
		for (int i = 0; i < creators.Count; i++)
		{
			if(activatePlayers[i] != null){
				// Saves the character object's name. FindPlayers looks it up as a child, and
				// CreatePlayers loads it as the Resources path "Players/<name>".
				PlayerPrefs.SetString(creators[i].name,activatePlayers[i].name);
			}
			//删除数据
			else{
				// A deleted key marks the slot empty, because both FindPlayers and CreatePlayers
				// test HasKey.
				PlayerPrefs.DeleteKey(creators[i].name);
			}
		}
	}
	
	//关卡场景创造角色
	void CreatePlayers(){
		//生成角色
		for (int i = 0; i < creators.Count; i++)
		{
			if(PlayerPrefs.HasKey(creators[i].name))
			{
				string playerName = PlayerPrefs.GetString(creators[i].name);
				GameObject resource = Resources.Load<GameObject>("Players/" + playerName);
				GameObject player = Instantiate(resource, creators[i].transform.position, Quaternion.identity) as GameObject;
				// Parenting under the slot lets Handle_victroy move the character by tweening the
				// slot.
				player.transform.SetParent(creators[i].transform);
			}
		}
	}
	
	//是否拥有上场角色
	bool HasSelectPlayer(){
		for (int i = 0; i < activatePlayers.Count; i++)
		{
			if(activatePlayers[i] != null){
				return true;
			}
		}
		return false;
	}
}
