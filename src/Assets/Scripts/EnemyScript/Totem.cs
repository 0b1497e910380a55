/*
 * Drives a stationary totem enemy. Attack plays its Attack animation, whose Attack event fires a
 * small fireball from effect01 toward the player's center, and damage is applied only when the
 * fireball lands. HandleEnd calls AttackFinished once that animation ends.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class Totem : Enemys {

	public ParticleSystem effect01;
	public ParticleSystem deadEffect;

	#region 初始化
	public override void Init(){
		base.Init ();
	}

	public override void OnStart() {
		base.OnStart ();
		SetAnimation("MoveIn");
	}
	#endregion

	#region 攻击
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		
		if(e.ToString() == "Attack") {
			StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Small_R, effect01.transform.position, GetPlayerCenterPos(), () => {
				EnemyAttack(GetDanmage(1f, HitEffectType.fire));
			}));		
		}
		// On the Dead event the totem hides effect01, spawns a fire hit at its center and plays
		// deadEffect.
		if (e.ToString() == "Dead") {
			effect01.gameObject.SetActive(false);
			effects.SpawnHitEffect(HitEffectType.fire, CenterPos());
			deadEffect.Play();
			AudioManager.OnAudioPlay("Wood", 1f, 0.5f, false);
		}
		if (e.ToString() =="IsGround") {
			// Landing from MoveIn plays Wood with 0.5f rather than 0.2f.
			if(state.ToString() == "MoveIn") {
				AudioManager.OnAudioPlay("Wood", 0.5f, 1.2f, false);
			}
			else {
				AudioManager.OnAudioPlay("Wood", 0.2f, 1.2f, false);
			}
		}
	}

	public override void HurtHp(HitProptery hit) {
		base.HurtHp(hit);
		AudioManager.OnAudioPlay("Wood", 1f, 1f, false);
	}

	public override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		string animationName = state.ToString();
		if(animationName == "Attack") {
			AttackFinished();
		}
	}

	public override void Attack()
	{
		base.Attack ();
		SetAnimation("Attack");
	}
	#endregion
}
