/*
 * A slime that attacks by tweening itself rather than through Spine move events. Attack and Skill
 * both start the same NormalAttack coroutine before calling their base method. The "Attack" event
 * in the clip applies damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

using Holoville.HOTween;
public class Slime1 : Enemys {
	
	public override void OnStart ()
	{
		base.OnStart ();
		ani.state.SetAnimation (0,"MoveIn2",false);
		ani.state.AddAnimation (0,"Idle",true,0);
	}
	
	public override void Attack ()
	{
		StartCoroutine (NormalAttack ());
		base.Attack ();
	}
	
	public override void Skill ()
	{
		StartCoroutine (NormalAttack ());
		base.Skill ();
	}
	
	#region spine

	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString () == "Attack") {
			EnemyAttack(GetDanmage(1,HitEffectType.slash));
			AudioManager.OnAudioPlay("WoodHit",0.75f,1.5f);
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

	/// <summary>
	/// Total run time is about 1.35 s: 0.3 s waiting on the dash, 0.8 s for the clip, 0.25 s for
	/// the return. With no target, AttackFinished is never called.
	/// </summary>
	IEnumerator NormalAttack (){
		attackTargets = GetAttackPlayer(true);
		if(attackTargets.Count > 0){
			Vector3 pos = GetPlayerPos(attackTargets[0]);
			HOTween.To(transform,0.25f,new TweenParms().Prop("position",pos).Ease(EaseType.EaseOutSine));
			yield return new WaitForSeconds(0.3f);
			ani.state.SetAnimation(0,"Attack",false);
			ani.state.AddAnimation(0,"Idle",true,0);
			yield return new WaitForSeconds(0.8f);
			HOTween.To(transform,0.25f,new TweenParms().Prop("position",startPos).Ease(EaseType.EaseOutSine));
			yield return new WaitForSeconds(0.25f);
			AttackFinished();
		}
	}

	#endregion
}
