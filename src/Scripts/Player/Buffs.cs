/*
 * A shield buff placed under a Players object: it sets the player's shield to 0.35 for 3 player
 * turns, then resets it and destroys itself 2 s later.
 */
using UnityEngine;
using static Manager;
using Holoville.HOTween;
public class Buffs : MonoBehaviour {
	public BuffType type;
	public float times;
	private Players player;
	public ParticleSystem shield;
	void Awake(){
	}


	// Use this for initialization
	void Start () {
		player = GetComponentInParent<Players>();

		switch(type){
			case BuffType.shield:
				shield.Play();
			player.shield = 0.35f;
			times = 3;
			break;

		}

	}

	void OnEnable () {
				// Removed again in OnDisable, so a disabled buff stops counting turns.
				Manager.Level._playerTrun += new Level.PlayerTrunHandler(Handle_playerTrun);

	}

	void Handle_playerTrun ()
	{
		times --;
		if (times <= 0) {
			switch(type){
			case BuffType.shield:
				shield.Stop();
				player.shield = 0;
				break;
				
			}
			Destroy(gameObject,2f);
		}

	}

	void OnDisable(){
		Manager.Level._playerTrun -= new Level.PlayerTrunHandler(Handle_playerTrun);
		
	}
}
