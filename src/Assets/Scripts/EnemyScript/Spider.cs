/*
 * Drives one spider enemy from Spine animation callbacks. Attack and Skill pick an animation by
 * spider type and queue a looping Idle after it. HandleEvent applies damage, movement, effects and
 * sounds at the keyframe events inside that animation, and HandleEnd calls AttackFinished when an
 * attack or skill animation ends. Each branch is chosen by comparing the event name and the
 * current animation name, both read through ToString().
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class Spider : Enemys {
	public Spider.type _type;
	public ParticleSystem effect01;
	public GameObject smallSpider;
	/// <summary>
	/// Set on an ice spider's first Skill call, so only that first call is certain to play Skill04.
	/// </summary>
	bool isSpawn = false;

	#region enum
	public enum type {
		green,
		pink,
		black,
		ice,
		littleIce,
	}
	#endregion
	
	#region 初始化
	public override void Init(){
		base.Init ();
	}

	public override void OnStart() {
		base.OnStart ();
		ani.state.SetAnimation(0, "MoveIn", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

	public override void HurtHp(HitProptery hit) {
		base.HurtHp(hit);
		if(hp > 0) {
			AudioManager.OnAudioPlay("SpiderHurt", 1f, 0.6f, false, 0f);
		} 
		else {
			AudioManager.OnAudioPlay("SpiderHurt", 1f, 0.3f, false, 0f);
		}
	}

	public override void MoveToPlayerCallBack ()
	{
		AudioManager.OnAudioPlay("SpiderHurt", 1f, 0.75f, false, 0f);
		// effect01 starts only when the move ends while Skill03 is playing.
		if(ani.state.ToString() == "Skill03") {
			effect01.Play();
		}
	}

	public override void Dead() {
		base.Dead();
		if(effect01) effect01.Stop();
	}
	#endregion

	#region 攻击
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		string eventKey = e.ToString ();
		if (eventKey == "MoveToTarget")
		{
			if(_type == type.black) {
				if(state.ToString() == "Skill02") {
					MoveToCenter(0.3f);
				}
				else {
					MoveToPlayer(0.3f);
				}
			} 
			else{
				MoveToPlayer(0.3f);
			}
		}
		if (eventKey == "MoveBack") {
			MoveBack(0.3f);
		}
		if(eventKey == "Attack") {
			if(state.ToString() == "Attack") {
				SetSp(false);
				// Ice spiders deal ice hits and also freeze the first entry of attackTargets, so
				// that list needs at least one entry when this event fires.
				if(_type == type.ice) EnemyAttack(GetDanmage(1f, HitEffectType.ice));
				else EnemyAttack(GetDanmage(1f, HitEffectType.slash));
				if(_type == type.ice) attackTargets[0].GetComponent<Players>().Frozen();
			} else {
				if(state.ToString() == "Skill01") {
					EnemyAttack(GetDanmage(1f, HitEffectType.slash));
				}
				if(state.ToString() == "Skill02") {
					// Targets are fetched again with GetAttackPlayer(true) and checked for
					// emptiness. Damage, with 2f passed to GetDanmage, lands only in the callback,
					// once the potion ball has travelled from effect01 to the first target.
					attackTargets= GetAttackPlayer(true);
					if(attackTargets.Count > 0){
						AudioManager.OnAudioPlay("PotionActivate", 1f, 1f, false, 0f);
						Players player = attackTargets[0].GetComponent<Players>();
						StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.PotionBall, effect01.transform.position, player.targetPos(), () => {
							EnemyAttack(GetDanmage(2f, HitEffectType.potion));

					}));	}
				}
				if(state.ToString() == "Skill03") {
					EnemyAttack(GetDanmage(3f, HitEffectType.bigIce));
					attackTargets[0].GetComponent<Players>().Frozen();
				}
			}
		}
		if(eventKey == "IceCome") {
			AudioManager.OnAudioPlay("IceFrozen", 1f, 1.75f, false, 0f);
		}
		// Ice and littleIce spiders ignore Poison events.
		if(eventKey == "Poison" && _type != type.littleIce  && _type != type.ice) {
			EnemyAttack(GetDanmage(1f, HitEffectType.potion));
		}
		if(eventKey == "SkillGlow") {
			if(state.ToString() == "Skill02" ) {
				effect01.Play();
			} 
			effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
			ClearSp();
		}
		if (eventKey == "Spawn") {
			// Adds three smallSpider instances through the enemy manager.
			enemyManager.SpawnEnemyInAction(smallSpider, 3);
		}
	}

	public override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		string animationName = state.ToString();
		if(animationName == "Attack" || animationName == "Skill01" || animationName == "Skill02"
			|| animationName == "Skill03" || animationName == "Skill04") {
			AttackFinished();
		}
	}

	public override void Attack()
	{
		base.Attack ();
		ani.state.SetAnimation(0, "Attack", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

	public override void Skill(){
		base.Skill ();
		switch(_type) {
		case type.green:
			ani.state.SetAnimation(0, "Skill01", false);
			break;
		case type.pink:
			ani.state.SetAnimation(0, "Skill01", false);
			break;
		case type.black:
			ani.state.SetAnimation(0, "Skill02", false);
			break;
		case type.ice:
			if(!isSpawn) {
				ani.state.SetAnimation(0, "Skill04", false);
				isSpawn = true;
			} else {
				// Random.Range(0, 100) yields 0 to 99, so values 0 to 69 pick Skill03, 70 of 100
				// draws; the rest pick Skill04.
				bool s = Random.Range(0, 100) < 70 ? true : false;
				if(s) {
					ani.state.SetAnimation(0, "Skill03", false);
				} else {
					ani.state.SetAnimation(0, "Skill04", false);
				}
			}
			break;
		}
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
	#endregion
}
