/*
 * Drives one orc enemy's combat through Spine animations. Attack and Skill pick an animation from
 * _type and queue a looping Idle behind it. The events keyed into that animation then arrive in
 * HandleEvent, which applies damage, sounds, particle effects, movement tweens and totem spawns.
 * HandleEnd calls AttackFinished when any listed attack or skill animation ends, so a new attack
 * animation must also be added to that list. attackTargets is shared between events: the
 * ArcherSkill02 event refills it, while the SamaSkill01 and Boss01Skill01 events read whatever it
 * already holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Orc : Enemys {

	public enum type{
		warrior1,
		warrior2,
		warrior3,

		archer1,
		archer2,

		sama1,
		sama2,

		master1,
		master2,

		boss1,
		boss2
	}
	
	/// <summary>
	/// Several branches test substrings of the enum name ("warrior", "archer", "sama", "master"),
	/// so renaming a member changes which branches it takes. For example, warrior1, warrior2 and
	/// warrior3 all match "warrior".
	/// </summary>
	public type _type;

	public ParticleSystem SkillEffect01;
	public ParticleSystem skillEffect02;

	/// <summary>
	/// Start point for the arrow and fire-arrow effects thrown at the player.
	/// </summary>
	public Transform jianPos;

	/// <summary>
	/// Prefab that the SamaSkill02 event spawns through enemyManager.
	/// </summary>
	public GameObject totem01;

	/// <summary>
	/// Axe thrown by the Boss01Skill01 event and hidden again by AxeDisable.
	/// </summary>
	public Transform axe;

	#region spine event

	/// <summary>
	/// Each event name is tested with its own if and no else, so one event can run several blocks.
	/// Some blocks also check state.ToString() against an animation name to vary the result for a
	/// given clip.
	/// </summary>
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e){
		if(e.ToString() == "IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",1,0.75f);
		}
		//一般攻击
		if(e.ToString() == "MoveToTarget"){
			// During WarriorSkill01 the dash is faster (0.15 instead of 0.3) and adds a slash
			// sound.
			if(state.ToString() == "WarriorSkill01"){
				MoveToPlayer(0.15f);
				AudioManager.OnAudioPlay("Slash",1,0.8f);
			}else{
				MoveToPlayer(0.3f);
			}
		}
		if(e.ToString() == "MoveToZero"){
			MoveToZero(0.3f);
		}
		if(e.ToString() == "MoveBack"){
			MoveBack(0.3f);
		}
		if(e.ToString() == "Attack"){
			// Only warriors, masters and boss1 deal damage on a plain Attack event. Archers and
			// sama deal it from their own events.
			if(_type.ToString().Contains("warrior") || _type.ToString().Contains("master") || _type == type.boss1){
				EnemyAttack(GetDanmage(1, HitEffectType.slash));
				AudioManager.OnAudioPlay("Slash",1,0.85f);
			}
			// WarriorSkill03 keeps sp, while every other clip that fires Attack calls
			// SetSp(false).
			if(state.ToString() != "WarriorSkill03"){
				SetSp(false);
			}
		}
		//战士
		if(e.ToString() == "WarriorSkill01"){
			EnemyAttack(GetDanmage(3, HitEffectType.hit));
			AudioManager.OnAudioPlay("MetalHit",1,1.2f);
		}
		if(e.ToString() == "WarriorSkill02"){
			SkillEffect01.Play();
			// Lowering green and blue to 0.8 tints the skeleton red while berserk. BerserkerStop
			// sets both back to 1.
			ani.skeleton.G = 0.8f;
			ani.skeleton.B = 0.8f;
		}
		//弓箭手
		if(e.ToString() == "ArcherAttack"){
			AudioManager.OnAudioPlay("Slash",1,2);
			// Damage and SetSp(false) run in the callback, when the arrow effect reaches the
			// player's center, not at the moment of the event.
			StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.OrcJian,jianPos.position, GetPlayerCenterPos(), ()=>{
				EnemyAttack(GetDanmage(1, HitEffectType.hit));
				SetSp(false);
			},true));
		}
		//弓箭手
		if(e.ToString() == "ArcherSkill01"){
			AudioManager.OnAudioPlay("FireBall",1,3);
			StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.OrcJianFire,jianPos.position, GetPlayerCenterPos(), ()=>{
				EnemyAttack(GetDanmage(3, HitEffectType.fire));
			},true));
		}
		//弓箭手
		if(e.ToString() == "ArcherShoot"){
			AudioManager.OnAudioPlay("FireBall",1,3);
		}
		//弓箭手
		if(e.ToString() == "ArcherSkill02"){
			// Refills attackTargets and drops an arrow effect from 10 units above each target. The
			// callback is empty; the damage comes from ArcherSkill02Attack.
			attackTargets = GetAttackPlayer(false);
			for (int i = 0; i < attackTargets.Count; i++) {
				Players target = attackTargets[i].GetComponent<Players>();
				StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.OrcJianSky, target.CenterPos() + new Vector3(0, 10, 0), target.CenterPos(), ()=>{

				},false));
			}
			StartCoroutine(ArcherSkill02Attack());
		}	
		//萨满
		if(e.ToString() == "SamaAttack"){
			effects.SpawnEffect(EffectsType.LightningAttack, GetPlayerBottomPos());
			EnemyAttack(GetDanmage(1,HitEffectType.lightning));
			SkillEffect01.Stop();
			SetSp(false);
		}	
		if(e.ToString() == "SamaSkill01"){
			// Damage multiplier 2.5 to all players. The lightning visuals loop over attackTargets
			// as it stands, which this block does not refresh.
			EnemyAttackAll(2.5f,HitEffectType.lightning);
			for (int i = 0; i < attackTargets.Count; i++) {
				Players target = attackTargets[i].GetComponent<Players>();
				effects.SpawnEffect(EffectsType.LightningAttack, target.BottomPos());
			}
			SkillEffect01.Stop();
		}
		if(e.ToString() == "SamaSkill02"){
			// boss2 spawns three totems per cast; sama types spawn one.
			if(_type == type.boss2){
				enemyManager.SpawnEnemyInAction (totem01,3);
			}else{
				enemyManager.SpawnEnemyInAction (totem01,1);
			}
			SkillEffect01.Stop();
		}
		//剑客
		if(e.ToString() == "SwordMasterSkill01"){
			// Masters hit for 3.5 and keep sp. Any other type reaching this event (boss2 uses this
			// clip as its normal attack) hits for 1 and calls SetSp(false).
			if(_type == type.master1 || _type == type.master2){
				EnemyAttack(GetDanmage(3.5f,HitEffectType.groundHitSmall));
			}else{
				EnemyAttack(GetDanmage(1,HitEffectType.groundHitSmall));
				SetSp(false);
			}
		}
		if(e.ToString() == "SwordMasterSkill02"){
			effects.SpawnShockWave(ShockWaveType.ShockWave_Enemy,GetDanmage(3,HitEffectType.slash));
		}
		//技能start
		if(e.ToString() == "SkillGlow"){
			// For boss2, SwordMasterSkill01 is its normal attack, so the glow and ClearSp are
			// skipped in that case.
			if(_type == type.boss2 && state.ToString() == "SwordMasterSkill01"){
				
			}else{
				effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
				ClearSp();
			}
			if(state.ToString() == "SwordMasterSkill02"){
				SkillEffect01.Play();
				AudioManager.OnAudioPlay("StarShine",1,1);
			}	
		}
		//boss
		if(e.ToString() == "HouJiao"){
			AudioManager.OnAudioPlay("OrcAttack",0.8f,1);
		}
		if(e.ToString() == "Boss01Skill01"){
			AudioManager.OnAudioPlay("Slash",1,0.7f);
			axe.gameObject.SetActive(true);
			Vector3 axePos = axe.position;
			Players player = attackTargets[0].GetComponent<Players>();
			// The axe flies 0.4 s to the first target and deals damage on arrival. After a 0.4 s
			// delay it flies back over 0.7 s and is then hidden. The spin of 4000 degrees lasts
			// the full 1.1 s (0.4 + 0.7). attackTargets must hold at least one entry here.
			HOTween.To(axe,0.4f,new TweenParms().Prop("position",player.targetPos()).Ease(EaseType.EaseOutSine).OnStepComplete(AxeDanmage));
			HOTween.To(axe,0.7f,new TweenParms().Prop("position",axePos).Ease(EaseType.EaseInSine).Delay(0.4f).OnStepComplete(AxeDisable));
			Vector3 angle = axe.eulerAngles + new Vector3(0,0,4000);
			HOTween.To(axe,1.1f,new TweenParms().Prop("eulerAngles",angle).Ease(EaseType.Linear));
		}
	}

	void AxeDanmage(){
		EnemyAttack(GetDanmage(5, HitEffectType.hit));
	}

	void AxeDisable(){
		axe.gameObject.SetActive(false);
		AudioManager.OnAudioPlay("Button01",1,0.35f);
	}

	/// <summary>
	/// Waits 0.3 s after the ArcherSkill02 event, then hits all players with multiplier 2 as fire.
	/// </summary>
	IEnumerator ArcherSkill02Attack(){
		yield return new WaitForSeconds(0.3f);
		EnemyAttackAll(2,HitEffectType.fire);
	}

	/// <summary>
	/// Any animation not listed here ends without AttackFinished.
	/// </summary>
	public override void HandleEnd (Spine.AnimationState state, int trackIndex){
		string stateName = state.ToString();
		if(stateName == "WarriorAttack"
			||stateName == "WarriorSkill03"
			||stateName == "WarriorSkill01"
			||stateName == "WarriorSkill02"
			||stateName == "ArcherAttack"
			||stateName == "ArcherSkill01"
			||stateName == "ArcherSkill02"
			||stateName == "SamaAttack"
			||stateName == "SamaSkill01"
			||stateName == "SamaSkill02"
			||stateName == "SwordMasterAttack"
			||stateName == "SwordMasterSkill01"
			||stateName == "SwordMasterSkill02"
			||stateName == "Boss01Attack"
			||stateName == "Boss01Skill01"
			){
			AttackFinished();
		}
	}
	
	/// <summary>
	/// The same hurt sound plays with 1.1 while hp stays above zero and 0.65 once it drops to zero
	/// or below.
	/// </summary>
	public override void HurtHp (HitProptery hit)
	{
		base.HurtHp (hit);
		if(hp > 0){
			AudioManager.OnAudioPlay("OrcHurt",1,1.1f);
		}else{
			AudioManager.OnAudioPlay("OrcHurt",1,0.65f);
		}
	}
	#endregion

	/// <summary>
	/// SkillEffect01 is null-checked here; the tint is restored to neutral.
	/// </summary>
	public override void BerserkerStop ()
	{
		base.BerserkerStop ();
		if(SkillEffect01){
			SkillEffect01.Stop();
		}
		ani.skeleton.G = 1;
		ani.skeleton.B = 1;
	}

	/// <summary>
	/// No boss member contains a tested substring, so boss1 and boss2 are only handled by their own
	/// equality checks. Idle is queued with zero delay so the enemy idles once the attack clip
	/// ends.
	/// </summary>
	public override void Attack ()
	{
		base.Attack ();
		if(_type.ToString().Contains("warrior")){
			ani.state.SetAnimation(0,"WarriorAttack",false);
		}
		if(_type.ToString().Contains("archer")){
			ani.state.SetAnimation(0,"ArcherAttack",false);
		}
		if(_type.ToString().Contains("sama")){
			ani.state.SetAnimation(0,"SamaAttack",false);
			SkillEffect01.Play();
		}
		if(_type.ToString().Contains("master")){
			ani.state.SetAnimation(0,"SwordMasterAttack",false);
		}
		if(_type == type.boss1){
			ani.state.SetAnimation(0,"Boss01Attack",false);
		}
		if(_type == type.boss2){
			ani.state.SetAnimation(0,"SwordMasterSkill01",false);
		}
		ani.state.AddAnimation(0,"Idle",true,0);
	}
	
	public override void Skill ()
	{
		base.Skill ();
		// Random.Range(0,100) on ints returns 0 to 99, so "> 50" is true for 51 to 99: 49 of 100
		// values, a 49% chance each.
		bool i1 = Random.Range(0,100) > 50 ?true:false ;
		bool i2 = Random.Range(0,100) > 50 ?true:false ;
		switch (_type) {
			case type.warrior1:
				ani.state.SetAnimation(0,"WarriorSkill03",false);
				break;
			case type.warrior2:
				// When i1 is true and berserkerTimes is positive, warrior2 does WarriorSkill03;
				// otherwise it plays WarriorSkill02 and calls BerserkerStart(1). When i1 is false
				// it always does WarriorSkill03.
				if(i1){
					if(berserkerTimes > 0){
						ani.state.SetAnimation(0,"WarriorSkill03",false);
					}else{
						ani.state.SetAnimation(0,"WarriorSkill02",false);
						BerserkerStart(1);
					}
				}else{
					ani.state.SetAnimation(0,"WarriorSkill03",false);
				}
				break;
			case type.warrior3:
				if(i1){
					if(berserkerTimes > 0){
						ani.state.SetAnimation(0,"WarriorSkill01",false);
					}else{
						ani.state.SetAnimation(0,"WarriorSkill02",false);
						BerserkerStart(1);
					}

				}else{
					ani.state.SetAnimation(0,"WarriorSkill01",false);
				}
				break;
			case type.archer1:
				ArcherSkill01();
				break;
			case type.archer2:
				if(i2){
					ArcherSkill01();
				}else{
				ArcherSkill02();
				}
				break;
			case type.sama1:
				SamaSkill02();
				break;
			case type.sama2:
				if(i2){
					SamaSkill01();
				}else{
					SamaSkill02();
				}
				break;
			case type.master1:
				MasterSkill01();
				break;
			case type.master2:
				if(i2){
					MasterSkill01();
				}else{
					MasterSkill02();
				}
				break;	
			case type.boss1:
				if(i2){
					MasterSkill02();
				}else{
					ani.state.SetAnimation(0,"Boss01Skill01",false);
				}
				break;
			case type.boss2:
				if(i2){
					// With four or more objects tagged "Enemy" the boss casts the area lightning;
					// with fewer it summons more totems.
					GameObject[] totems = GameObject.FindGameObjectsWithTag("Enemy");
					if(totems.Length >= 4){
						SamaSkill01();
					}else{
						SamaSkill02();
					}
				}else{
					SamaSkill02();
				}
				break;	
		}
		ani.state.AddAnimation(0,"Idle",true,0);
	}

	/// <summary>
	/// ArcherSkill01 uses SkillEffect01 and ArcherSkill02 uses skillEffect02, each played only if
	/// assigned.
	/// </summary>
	void ArcherSkill01(){
		ani.state.SetAnimation(0,"ArcherSkill01",false);
		AudioManager.OnAudioPlay("FireUp",1,1,true,1.5f);
		if(SkillEffect01){
			SkillEffect01.Play();
		}
	}

	void ArcherSkill02(){
		ani.state.SetAnimation(0,"ArcherSkill02",false);
		AudioManager.OnAudioPlay("FireUp",1,1,true,1.5f);
		if(skillEffect02){
			skillEffect02.Play();
		}
	}

	void SamaSkill01(){
		ani.state.SetAnimation(0,"SamaSkill01",false);
		SkillEffect01.Play();
	}

	void SamaSkill02(){
		ani.state.SetAnimation(0,"SamaSkill02",false);
		SkillEffect01.Play();
	}

	void MasterSkill01(){
		ani.state.SetAnimation(0,"SwordMasterSkill01",false);
	}

	void MasterSkill02(){
		ani.state.SetAnimation(0,"SwordMasterSkill02",false);
	}
}
