/*
 * Runs a slime enemy with three variants through Spine. OnStart plays MoveIn and then Idle; Attack
 * always plays the "Attack" clip. Skill gives Slime2 its Skill01 and SlimeBoss1 a summon-or-attack
 * choice; Slime1 has no skill case, so it only queues Idle. Events in those clips drive movement,
 * damage and spawning, and HandleEnd signals AttackFinished for Attack, CallSlimes and Skill01.
 */
using UnityEngine;
using Spine;

public class RedSlime : Enemys {

	/// <summary>
	/// Stays false until SlimeBoss1's first Skill, which guarantees that the first skill is
	/// CallSlimes.
	/// </summary>
	bool useDefaultSkill;

	public enum type{
		Slime1,
		Slime2,
		SlimeBoss1
	}

	/// <summary>
	/// Prefab spawned two at a time by the CallSlimes event.
	/// </summary>
	public GameObject slime;

	public type _type;
	
	public override void Init ()
	{
		base.Init ();
	}

	public override void OnStart ()
	{
		base.OnStart ();
		ani.state.SetAnimation (0,"MoveIn",false);
		ani.state.AddAnimation (0,"Idle",true,0);
	}

	#region spine
	
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e){
		string eventName = e.ToString();
		string stateName = state.ToString();
		if (eventName == "MoveToTarget"){
			MoveToPlayer(0.33f);
		}
		if(eventName == "MoveBack"){
			MoveBack(0.33f);
		}
		if(eventName == "Attack"){
			EnemyAttack(GetDanmage(1,HitEffectType.slash));
			// Only the plain Attack clip calls SetSp(false); an Attack event fired from another
			// clip leaves sp alone.
			if(stateName == "Attack"){
				SetSp(false);
			}
		}
		if (eventName == "HouJiao"){
			AudioManager.OnAudioPlay("SlimeSpawn",1,2);
		}
		//技能
		if(eventName == "SkillGlow"){
			effects.SpawnEffect(EffectsType.SkillGlow,BottomPos());
			ClearSp();
		}
		if(eventName == "CallSlimes"){
			enemyManager.SpawnEnemyInAction(slime,2);
		}
	}
	
	public override void HandleEnd(Spine.AnimationState state, int trackIndex){
		string stateName = state.ToString();
		if(stateName == "Attack"||
			stateName == "CallSlimes" ||
			stateName == "Skill01"){
			AttackFinished();
		}
	}
	
	public override void HurtHp (HitProptery hit)
	{
		base.HurtHp(hit);
		if(hp > 0){
			AudioManager.OnAudioPlay("SlimeHurt",1,1);
		}else{
			AudioManager.OnAudioPlay("SlimeHurt",1,0.6f);
		}
	}

	#endregion
	
	public override void Attack ()
	{
		base.Attack ();
		switch (_type) {
			case type.Slime1:
				ani.state.SetAnimation(0,"Attack",false);
				break;
			case type.Slime2:
				ani.state.SetAnimation(0,"Attack",false);
				break;
			case type.SlimeBoss1:
				ani.state.SetAnimation(0,"Attack",false);
				break;
		}
		ani.state.AddAnimation(0,"Idle",true,0);
	}

	/// <summary>
	/// Unlike Attack, this does not call base.Skill.
	/// </summary>
	public override void Skill ()
	{
		switch (_type) {
			case type.Slime2:
				ani.state.SetAnimation(0,"Skill01",false);
				break;
			case type.SlimeBoss1:
				if(!useDefaultSkill){
					ani.state.SetAnimation(0,"CallSlimes",false);
					useDefaultSkill = true;
				}else{
					// "< 50" on 0 to 99 covers 50 values, an even chance.
					bool i = Random.Range(0,100) < 50?true:false;
					if(i){
						ani.state.SetAnimation(0,"Skill01",false);
					}else{
						GameObject[] totems = GameObject.FindGameObjectsWithTag("Enemy");
						// Fewer than five "Enemy"-tagged objects leads to a summon; otherwise it
						// falls back to Skill01.
						if(totems.Length < 5){
							ani.state.SetAnimation(0,"CallSlimes",false);
						}else{
							ani.state.SetAnimation(0,"Skill01",false);
						}
					}
				}
				break;
		}

		ani.state.AddAnimation(0,"Idle",true,0);
	}
}
