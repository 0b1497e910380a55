/*
 * Drives a tree-themed enemy whose _type selects a family of Spine animations: hand, warrior,
 * archer or mage. Attack and Skill start the animation for the type, plus any charge-up effect,
 * and queue a looping Idle. HandleEvent reacts to the Attack event by checking which animation is
 * playing, and HandleEnd calls AttackFinished after any of the nine attack or skill animations.
 * Projectiles start at effect01 and apply damage only in their arrival callback. The hand, warrior
 * and archer basic attacks call SetSp(false), while SkillGlow calls ClearSp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class Treeman : Enemys {
	public Treeman.type _type;
	/// <summary>
	/// Makes Warrior2's first skill always WarriorSkill02; later skills are a coin flip.
	/// </summary>
	bool isDefaultSkill = false;
	public ParticleSystem effect01, effect02;


	#region enum
	public enum type
	{
		Treeman,
		Warrior1,
		Warrior2,
		Archer,
		Mage1,
	}
	#endregion

	#region 初始化
	public override void Init(){
		base.Init ();
	}

	public override void OnStart() {
		base.OnStart ();
	}
	#endregion

	#region 技能动画
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		string eventKey = e.ToString();
		string animationName = state.ToString();
		if (eventKey == "MoveToTarget") {
			MoveToPlayer(0.5f);
		}
		if (eventKey == "MoveBack") {
			MoveBack(0.5f);
		}
		if(eventKey == "Attack") {
			if(animationName == "HandAttack") {
				EnemyAttack(GetDanmage(1f, HitEffectType.handHit));
				SetSp(false);
			}
			if(animationName == "HandSkill") {
				EnemyAttack(GetDanmage(3f, HitEffectType.groundHitSmall));
			}
			if(animationName == "WarriorAttack" || animationName == "WarriorSkill01") {
				// Warrior1 hits with handHit and Warrior2 with slash; WarriorSkill01 does not call
				// SetSp(false).
				if(_type == type.Warrior1) EnemyAttack(GetDanmage(1f, HitEffectType.handHit));
				if(_type == type.Warrior2) EnemyAttack(GetDanmage(1f, HitEffectType.slash));
				if(animationName == "WarriorAttack") SetSp(false);
			}
			if(animationName == "WarriorSkill02") {
				effect01.Play();
				AudioManager.OnAudioPlay("WolfSkill02", 0.7f, 2f, false);
				// Dashes 30 units along negative x from the current position over 0.35 s with an
				// ease-out, while the coroutine below times the hit.
				HOTween.To(transform, 0.35f, new TweenParms().Prop("position", transform.position + new Vector3(-30f, 0,0)).Ease(EaseType.EaseOutSine));
				StartCoroutine(WarriorSkill02Attack());
			}
			if(animationName == "ArcherAttack") {
				StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.TreemanJian, 
				                                           effect01.transform.position, attackTargets[0].GetComponent<Players>().targetPos(), () => {
					EnemyAttack(GetDanmage(1f, HitEffectType.hit));
					SetSp(false);
				}));
			}
			if(animationName == "ArcherSkill01") {
				// The archer skill fetches targets again before firing, while ArcherAttack reuses
				// the current attackTargets; both need attackTargets[0] to exist.
				attackTargets= GetAttackPlayer(true);
				StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.TreemanJian, 
				                                         effect01.transform.position, attackTargets[0].GetComponent<Players>().targetPos(), () => {
					EnemyAttack(GetDanmage(1f, HitEffectType.hit));
				}));
			}
			if(animationName == "MageAttack") {
				StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Small_R, 
				                                         effect01.transform.position, attackTargets[0].GetComponent<Players>().targetPos(), () => {
					EnemyAttack(GetDanmage(1f, HitEffectType.fire));
					// The charge glow lit in Attack stays on until the fireball lands.
					effect01.Stop();
				}));
			}
			if(animationName == "MageSkill01") {
				StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Big_Enemy, 
				                                         effect01.transform.position, attackTargets[0].GetComponent<Players>().targetPos(), () => {
					EnemyAttack(GetDanmage(3f, HitEffectType.fire));
					effect02.Stop();
				}));
			}
		}
		if(eventKey == "HouJiao") {
			AudioManager.OnAudioPlay("Treeman", 0.5f, 0.85f, false);
		}
		if(eventKey == "SkillGlow") {
			effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
			ClearSp();
		}
		if (eventKey == "IsGround") {
			AudioManager.OnAudioPlay("BodyDrop", 1f, 0.56f, false);
		}
	}

	/// <summary>
	/// Hits 0.15 s into the dash: targets are fetched again with GetAttackPlayer(false), all of
	/// them take 2.5f slash damage, and the camera shakes. effect01 stops 0.2 s later, 0.35 s after
	/// the event in total.
	/// </summary>
	IEnumerator WarriorSkill02Attack () {
		yield return new WaitForSeconds(0.15f);
		attackTargets = GetAttackPlayer(false);
		EnemyAttackAll(2.5f, HitEffectType.slash);
		CameraManager.CameraNoise();
		yield return new WaitForSeconds(0.2f);
		effect01.Stop();
	}

	/// <summary>
	/// Delays the archer's glow and StarShine sound by 0.2 s after the animation starts.
	/// </summary>
	IEnumerator StarGlow() {
		yield return new WaitForSeconds(0.2f);
		effect01.Play();
		AudioManager.OnAudioPlay("StarShine", 1f, 1f, false);
	}

	public override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		string animationName = state.ToString();
		if(animationName == "HandAttack" || animationName == "HandSkill" || animationName == "WarriorAttack"
			|| animationName == "WarriorSkill01" || animationName == "WarriorSkill02" || animationName == "ArcherAttack"
			|| animationName == "ArcherSkill01" || animationName == "MageAttack" || animationName == "MageSkill01") 
		{
			AttackFinished();
		}
	}

	public override void HurtHp(HitProptery hit) {
		base.HurtHp(hit);
		// A surviving treeman plays Wood; a fatal hit plays Treeman instead.
		if(hp > 0) {
			AudioManager.OnAudioPlay("Wood", 1f, 1f, false);
		}
		else {
			AudioManager.OnAudioPlay("Treeman", 1f, 0.7f, false);
		}
	}

	public override void Attack()
	{
		base.Attack ();
		switch(_type) {
		case type.Treeman:
			ani.state.SetAnimation(0, "HandAttack", false);
			break;
		case type.Warrior1:
			ani.state.SetAnimation(0, "WarriorAttack", false);
			break;
		case type.Warrior2:
			ani.state.SetAnimation(0, "WarriorAttack", false);
			break;
		case type.Archer:
			ani.state.SetAnimation(0, "ArcherAttack", false);
			StartCoroutine(StarGlow());
			break;
		case type.Mage1:
			ani.state.SetAnimation(0, "MageAttack", false);
			effect01.Play();
			// The mage's effect01 is lit here and stopped in HandleEvent when the fireball lands.
			AudioManager.OnAudioPlay("FireUp", 1f, 1f, true, 1.3f);
			break;
		}
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

	public override void Skill(){
		base.Skill ();
		// Drawn on every call but read only for Warrior2: values 0 to 49 out of 0 to 99 pick
		// WarriorSkill01, a 50% chance.
		bool r = Random.Range(0, 100) < 50 ? true : false;
		switch(_type) {
		case type.Treeman:
			ani.state.SetAnimation(0, "HandSkill", false);
			break;
		case type.Warrior1:
			ani.state.SetAnimation(0, "WarriorSkill01", false);
			break;
		case type.Warrior2:
			if(!isDefaultSkill) {
				ani.state.SetAnimation(0, "WarriorSkill02", false);
				isDefaultSkill = true;
			} else if(r) {
				ani.state.SetAnimation(0, "WarriorSkill01", false);
			} else {
				ani.state.SetAnimation(0, "WarriorSkill02", false);
			}
			break;
		case type.Archer:
			ani.state.SetAnimation(0, "ArcherSkill01", false);
			StartCoroutine(StarGlow());
			break;
		case type.Mage1:
			ani.state.SetAnimation(0, "MageSkill01", false);
			effect02.Play();
			AudioManager.OnAudioPlay("FireUp", 1f, 1f, true, 1.8f);
			break;
		}
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
	#endregion
}
