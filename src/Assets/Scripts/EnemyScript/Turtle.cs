/*
 * Drives a turtle enemy whose basic turn either attacks or raises a defense multiplier, and that
 * multiplier also picks the hurt sound. Only the King type has a skill: a ground slam that fetches
 * targets again and hits with 3f.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class Turtle : Enemys {
	public Turtle.type _type;

	#region enum
	public enum type
	{
		Yellow,
		Green,
		King,
	}
	#endregion

	#region 初始化
	public override void OnStart() {
		base.OnStart ();
		ani.state.SetAnimation(0, "MoveIn", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
	#endregion

	#region 技能动画
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString() == "MoveToTarget") {
			MoveToPlayer(0.5f);
		}
		if(e.ToString() == "MoveBack") {
			MoveBack(0.5f);
		}
		if(e.ToString() == "Attack") {
			EnemyAttack(GetDanmage(1f, HitEffectType.bite));
			SetSp(false);
		}
		if(e.ToString() == "SkillGlow") {
			effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
			ClearSp();
		}
		if(e.ToString() == "Skill02Attack") {
			effects.SpawnEffect(EffectsType.GroundHit, BottomPos());
			// Targets are fetched again with GetAttackPlayer(false), so the slam hits the list it
			// returns rather than the earlier attackTargets.
			attackTargets = GetAttackPlayer(false);
			EnemyAttack(GetDanmage(3f, HitEffectType.slash));
			AudioManager.OnAudioPlay("GroundHit", 1f, 1.2f, false);
			CameraManager.CameraNoise();
		}
		if(e.ToString() == "IsGround") {
			AudioManager.OnAudioPlay("BodyDrop", 0.8f, 0.5f, false);
		}
	}

	public override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		if(state.ToString() == "Attack" || state.ToString() == "Skill01" || state.ToString() == "Skill02") {
			AttackFinished();
		}
	}

	public override void MoveToPlayerCallBack ()
	{
		AudioManager.OnAudioPlay("TurtleHurt", 0.5f, 1.3f, false);
	}

	public override void HurtHp(HitProptery hit) {
		base.HurtHp(hit);
		if(hp > 0) {
			// A defenseMult above 0 plays the defended-hit sound.
			if(defenseMult <= 0) {
				AudioManager.OnAudioPlay("TurtleHurt", 0.45f, 1.2f, false);
			} else {
				AudioManager.OnAudioPlay("TurtleDefenseHurt", 1f, 2.5f, false);
			}
		} else {
			AudioManager.OnAudioPlay("TurtleHurt", 0.45f, 0.95f, false);
		}
	}

	public override void Attack()
	{
		// Random.Range(0, 100) gives 0 to 99, and values up to 60 attack, 61 of 100 draws;
		// attacking also drops defense to 0.
		bool s = Random.Range(0, 100) > 60 ? false : true;
		if(s) {
			ani.state.SetAnimation(0, "Attack", false);
			ani.state.AddAnimation(0, "Idle", true, 0f);
			SetDefense(0);
		}
		else if(defenseMult <= 0) {
			ani.state.SetAnimation(0, "Skill01", false);
			SetSp(false);
			SetDefense(0.75f);
		}
		else {
			AttackFinished();
		}
	}

	public override void Skill(){
		if(_type == type.King) {
			ani.state.SetAnimation(0, "Skill02", false);
			ani.state.AddAnimation(0, "Idle", true, 0f);
			SetDefense(0);
		}
	}
	#endregion
}
