/*
 * Slime whose normal attack is a timed coroutine, while its skill plays Slime02_Skill01. That
 * clip's events dash to the first target, hit, and tween back to startPos. HandleEnd signals
 * AttackFinished only for that skill clip; the coroutine signals it for normal attacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

using Holoville.HOTween;

public class Slime2 : Enemys {

	/// <summary>
	/// Played when the skill starts.
	/// </summary>
	public ParticleSystem startGlow;

	#region spine event
	
	public override void OnStart ()
	{
		base.OnStart ();
		ani.state.SetAnimation (0,"MoveIn",false);
		ani.state.AddAnimation (0,"Idle",true,0);
	}

	public override void Attack ()
	{
		StartCoroutine (NormalAttack ());
		base.Attack ();
	}

	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// The "Attack" event deals normal damage in any clip; the remaining handlers below only
		// act during Slime02_Skill01.
		if (e.ToString () == "Attack") {
			EnemyAttack(GetDanmage(1,HitEffectType.slash));
			AudioManager.OnAudioPlay("Slash");
		}
		if(state.ToString() == "Slime02_Skill01"){
			if(e.ToString()== "MoveToTarget"){
				attackTargets = GetAttackPlayer(true);
				// GetAttackPlayer(true) must return at least one player, or indexing [0] fails.
				Vector3 pos = GetPlayerPos(attackTargets[0]);
				HOTween.To(transform,0.25f,new TweenParms().Prop("position",pos).Ease(EaseType.EaseOutSine));
				print("ererer");
			}
			if(e.ToString()== "Skill01"){
				// Damage is computed as a slash hit, then its effect type is switched to hit
				// before it is applied.
				HitProptery hit = GetDanmage(1,HitEffectType.slash);
				hit.effectType = HitEffectType.hit;
				EnemyAttack(hit);
				ClearSp();
				AudioManager.OnAudioPlay("MetalHit",0.45f,1.5f);
			}
			if(e.ToString() == "MoveBack"){
				HOTween.To(transform,0.3f,new TweenParms().Prop("position",startPos).Ease(EaseType.EaseOutSine));
			}
		}
		//技能
		if(e.ToString() == "SkillGlow"){
			effects.SpawnEffect(EffectsType.SkillGlow,BottomPos());
		}
	}

	public override void HandleEnd(Spine.AnimationState state, int trackIndex){
		if(state.ToString() == "Slime02_Skill01"){
			AttackFinished();
		}
	}

	public override void HurtHp (HitProptery hit)
	{
		base.HurtHp (hit);
		if(hp > 0){
			AudioManager.OnAudioPlay("SlimeHurt",1,1);
		}else{
			AudioManager.OnAudioPlay("SlimeHurt",1,0.6f);
		}
	}
	#endregion
	
	public override void Skill ()
	{
		Skill01();
	}

	void Skill01(){
		ani.state.SetAnimation(0,"Slime02_Skill01",false);
		ani.state.AddAnimation(0,"Idle",true,0);
		startGlow.Play();
	}

	/// <summary>
	/// Same timing as a plain dash attack (about 1.35 s), plus SetSp(false) as the clip starts.
	/// With no target, AttackFinished is never reached.
	/// </summary>
	IEnumerator NormalAttack (){
		attackTargets = GetAttackPlayer(true);
		if(attackTargets.Count > 0){
			Vector3 pos = GetPlayerPos(attackTargets[0]);
			HOTween.To(transform,0.25f,new TweenParms().Prop("position",pos).Ease(EaseType.EaseOutSine));
			yield return new WaitForSeconds(0.3f);
			ani.state.SetAnimation(0,"Attack",false);
			ani.state.AddAnimation(0,"Idle",true,0);
			SetSp(false);
			yield return new WaitForSeconds(0.8f);
			HOTween.To(transform,0.25f,new TweenParms().Prop("position",startPos).Ease(EaseType.EaseOutSine));
			yield return new WaitForSeconds(0.25f);
			AttackFinished();
		}
	}
}
