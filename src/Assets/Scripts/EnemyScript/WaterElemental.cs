/*
 * Drives a water elemental in normal or king form. Attack and Skill pick an animation by _type and
 * queue a looping Idle, and HandleEvent applies damage at the Attack, SkillAttack and
 * Skill01Attack events. The turn ends through a Finished animation event or the ice projectile's
 * callback, since the class has no HandleEnd override. waterGlow is lit while a normal elemental
 * winds up and is stopped when its hit lands.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class WaterElemental : Enemys {
	public WaterElemental.type _type;
	public ParticleSystem waterGlow;
	public ParticleSystem deadEffect;
	public ParticleSystem moveInEffect;

	#region enum
	public enum type
	{
		normal,
		king,
	}
	#endregion

	#region 初始化
	public override void OnStart() {
		base.OnStart ();
		moveInEffect.Play();
		AudioManager.OnAudioPlay("WaterHurt",0.8f, 0.8f, false);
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
		if(e.ToString() == "Finished") {
			AttackFinished();
		}
		if(e.ToString() == "Attack") {
			waterGlow.Stop();
			switch(_type) {
			case type.normal:
				EnemyAttack(GetDanmage(1f, HitEffectType.water));
				AudioManager.OnAudioPlay("BodyHit", 1f, 1.5f, false);
				break;
			case type.king:
				EnemyAttack(GetDanmage(1f, HitEffectType.hit));
				break;
			}
			// KingSkill02 leaves SP unchanged; every other animation reaching this event calls
			// SetSp(false).
			if(state.ToString() != "KingSkill02") SetSp(false);
		}
		if(e.ToString() == "SkillAttack") {
			waterGlow.Stop();
			EnemyAttack(GetDanmage(3f, HitEffectType.water));
			AudioManager.OnAudioPlay("BodyHit", 1f, 1.5f, false);
		}
		if(e.ToString() == "Dead") {
			deadEffect.Play();
			AudioManager.OnAudioPlay("WaterHurt",1f, 2f, false);
		}
		if(e.ToString() == "SkillGlow") {
			effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
			// Only KingSkill01 relights waterGlow, which Skill01Attack then hides again while
			// using it as the projectile's start point.
			if(state.ToString() == "KingSkill01") {
				waterGlow.gameObject.SetActive(true);
				waterGlow.Play();
			}
			ClearSp();
		} 
		if(e.ToString() == "Skill01Attack") {
			AudioManager.OnAudioPlay("IceAttack", 1f, 2f, false);
			waterGlow.gameObject.SetActive(false);
			// The first target is captured before the coroutine starts; damage, freezing and
			// AttackFinished all wait until the ice magic reaches that target's center.
			Players player = attackTargets[0].GetComponent<Players>();
			StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.IceMagic, waterGlow.transform.position, player.CenterPos(), () => {
				EnemyAttack(GetDanmage(3f , HitEffectType.ice));
				player.Frozen();
				AttackFinished();
			}));
		}
	}

	public override void MoveToPlayerCallBack ()
	{
		AudioManager.OnAudioPlay("WaterElemental", 0.8f, 1.5f, false);
		// When the move ends during a normal elemental's Skill animation, the skill glow spawns
		// and ClearSp runs here.
		if(ani.state.ToString() == "Skill") {
			effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
			ClearSp();
		}
	}

	public override void HurtHp(HitProptery hit) {
		base.HurtHp(hit);
		if(hp > 0) {
			AudioManager.OnAudioPlay("WaterHurt", 0.6f, 1f, false);
		} else {
			AudioManager.OnAudioPlay("WaterElemental", 0.8f, 1.2f, false);
		}
	}

	public override void Attack()
	{
		base.Attack ();
		NormalAttack();
	}

	public override void Skill(){
		base.Skill ();
		switch(_type) {
		case type.normal:
			waterGlow.Play();
			ani.state.SetAnimation(0, "Skill", false);
			break;
		case type.king:
			// Values 0 to 49 of Random.Range(0, 100) pick KingSkill01, half of all draws.
			bool r = Random.Range(0, 100) < 50 ? true : false;
			if(r) {
				ani.state.SetAnimation(0, "KingSkill01", false);
			} else {
				ani.state.SetAnimation(0, "KingSkill02", false);
			}
			break;
		}
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

	/// <summary>
	/// Called by Attack. The normal form lights waterGlow, while the king form plays KingAttack
	/// without it.
	/// </summary>
	private void NormalAttack() {
		switch(_type) {
		case type.normal:
			waterGlow.Play();
			ani.state.SetAnimation(0, "Attack", false);
			break;
		case type.king:
			ani.state.SetAnimation(0, "KingAttack", false);
			break;
		}
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
	#endregion
}
