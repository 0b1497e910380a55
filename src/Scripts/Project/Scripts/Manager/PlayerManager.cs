/*
 * Runs the player turn. On each turn event, it adds every Player-tagged object not already listed
 * to both activation lists and activates it. A frozen character skips one turn and then has its
 * flag cleared. If either list is still empty afterwards, control passes to the enemy turn, and
 * when auto-fight is on, the first entry in autoActivates is told to act.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 角色管理
/// </summary>
public class PlayerManager : MonoBehaviour {
	
	public bool isAutoFight;
	
	public List<GameObject> playerActivates;					//场景中角色列表
	
	public List<GameObject> autoActivates;						//自动激活角色列表
	
	void Start(){
		// Raising the turn in Start begins the first player turn once the scene is running.
		Manager.Level.OnPlayerTrun();
	}
	
	void OnEnable () {
		Manager.Level._playerTrun += Handle_playerTrun;
		Manager.Level._autoFight +=Handle_autoFight;
	}
	
	//处理自动攻击
	void Handle_autoFight(bool isAuto){
		isAutoFight = isAuto;
		
		//如果自动为真
		if(isAuto && autoActivates.Count>0){
			// Only the first listed character is told to act here.
			autoActivates[0].GetComponent<Players>().Action();
		}
	}
	
	//处理玩家回合
	void Handle_playerTrun(){
		
		//找到面板上的所有角色
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		//将角色加入激活队列
		foreach(GameObject player in players)
		{
			//如果队列不存在，存在则不激活
			if(!playerActivates.Contains(player))
			{
				Players obj = player.GetComponent<Players>();
				
				//如果未被冰冻
				if(!obj.isFrozen)
				{
					playerActivates.Add(player);			//加入激活名单
					autoActivates.Add(player);				//加入自动激活名单
					player.GetComponent<Players>().SetActivate(true);
					obj.UnFrozen();
				}	
				// Clearing the flag lets a frozen character join the lists on the next player
				// turn.
				obj.isFrozen = false;
			}
		}
		
		//如果场上没有激活的角色
		if(playerActivates.Count == 0 || autoActivates.Count == 0){
			//切换玩家回合 => 敌人回合
			Manager.Level.OnEnemyTrun();
		}
		
		//接受到玩家回合
		//处理自动攻击
		if(isAutoFight){
			// Re-raising the auto-fight event makes Handle_autoFight start the first listed
			// character again on each player turn.
			Manager.Level.OnAutoFight(true);
		}
	}

	void OnDisable () {
		Manager.Level._playerTrun -= Handle_playerTrun;
		Manager.Level._autoFight -= Handle_autoFight;
	}
}
