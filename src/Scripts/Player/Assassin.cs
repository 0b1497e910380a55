/*
 * Drives a melee hero that tweens itself to and from its target on Spine animation events and
 * deals damage on the Attack, Skill02Attack and Skill03Attack events. Skill01 sets potionTimes to
 * 3, and each player turn counts it down. While potionTimes is zero or more, every Attack or
 * Skill02Attack hit is followed 0.5 s later by a potion hit on the same targets. HandleEnd closes
 * the action when Attack or any skill animation finishes.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using System.Collections.Generic;


public class Assassin : Players {

	public ParticleSystem potionEffect;
	public int potionTimes;
		
	public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "MoveToTarget")
        {
			// Moves to the minimum corner of the first target's collider bounds in 0.35 s and
			// plays the attack sound when the tween completes a step.
			HOTween.To(transform, 0.35f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Collider2D>().bounds.min
                ).Ease(EaseType.EaseOutSine).OnStepComplete(ZombieAttackSound));
        }
        if (e.ToString() == "MoveBack")
        {
            HOTween.To(transform, 0.3f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseOutSine));
        }
        if (e.ToString() == "Attack")
        {
            AttackTargetEnemy();
            // Zero still counts as active: after Skill01 sets 3, turns bring it to 2, 1 and 0 with
            // potion hits still added, and only -1 stops them.
            if (potionTimes >= 0)
            {
                StartCoroutine(PotionAttack());
			}
			AudioManager.OnAudioPlay("Slash",1,1,false,0);
			SetSp(false,0);	
        }

		if(e.ToString() == "IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",1,1,false,0);
		}

		if (e.ToString () == "SkillGlow") {
			ClearSp();
			// For Skill03 the assassin is made opaque, flipped, and placed at the target's bounds
			// max x plus half its own collider width, at the target's min y and min z.
			if(state.ToString() == "Skill03" ){
				ani.skeleton.A = 1f;
				ani.skeleton.FlipX = true;
				transform.position = new Vector3(attackTargets[0].GetComponent<Collider2D>().bounds.max.x,
				                                 attackTargets[0].GetComponent<Collider2D>().bounds.min.y,
				                                 attackTargets[0].GetComponent<Collider2D>().bounds.min.z) 
					+ new Vector3(GetComponent<Collider2D>().bounds.size.x * 0.5f,0,0);
			}

			effects.SpawnEffect(EffectsType.SkillGlow,BottomPos(),false);
			ZombieAttackSound();
		}

		if (e.ToString () == "Skill01") {
			potionEffect.Play();
			potionTimes = 3;
			AudioManager.OnAudioPlay("PotionActivate",1,1,false,0);	
			ClearSp();
		}
		if (e.ToString () == "Skill02Attack") {
			HitProptery hit = player.SkillHit (SkillType.Skill02);
			AudioManager.OnAudioPlay("Slash",1,1,false,0);	
			for (int i = 0; i < attackTargets.Count; i++) {
				attackTargets [i].GetComponent<Enemys> ().Hurt (hit);
				// Integer Random.Range excludes its upper bound, so at skill level 2 each target
				// drops 1 to 3 coins.
				SkillData data = new SkillData(character,SkillType.Skill02);
				int level = data.level;
				attackTargets[i].GetComponent<Enemys>().AssassinDropCoins(Random.Range(1,level + 2));
			}
			if (potionTimes >= 0) {
				StartCoroutine(PotionAttack());	
			}
		}
		if(e.ToString() == "OpToZero"){
			// Fades skeleton alpha to 0 over 0.35 s; OpToOne restores alpha, flip and startPos at
			// once.
			HOTween.To(ani.skeleton,0.35f,"A",0);
			AudioManager.OnAudioPlay("Destory",0.28f,1,false,0);	
		}

		if (e.ToString() == "Skill03Attack") {
			// The kill chance is agility divided by 3, capped at 50. Agility 90 gives 30, so a
			// roll from 0 to 100 at or below 30 kills; agility 180 gives 60, capped to 50.
			float percent = player.agility/3;
			if(percent >= 50){
				percent = 50;
			}
			float random = Random.Range(0.0f,100.0f);
			if(random <= percent){
				HitProptery hit = player.Hit;
				hit.isKill = true;
				hit.effectType = HitEffectType.kill;
				for(int i = 0;i < attackTargets.Count;i ++){
					attackTargets[i].GetComponent<Enemys>().Hurt(hit);
				}
				AudioManager.OnAudioPlay("Slash",1,0.56f,false,0);	
				

			}else{
				HitProptery hit = player.SkillHit (SkillType.Skill03);
				for(int i = 0;i < attackTargets.Count;i ++){
					attackTargets[i].GetComponent<Enemys>().Hurt(hit);
				}
			
			}
		}
		if(e.ToString() == "OpToOne"){
			ani.skeleton.FlipX = false;
			ani.skeleton.A = 1;
			transform.position = startPos;
		}
    }

    public override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
		if (state.ToString() == "Attack" || state.ToString() == "Skill01" || state.ToString() == "Skill02") 
		{
			ActionFinished();
			CheckNextAutoFight();
		}

		if (state.ToString () == "Skill03") {
			ActionFinished();
			CheckNextAutoFight();
		}
    }

	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		if(hit.type == HitType.attack){
			if(player.hp > 0){
				AudioManager.OnAudioPlay("ZombieHurt",1,1,false,0);
			}else{
				AudioManager.OnAudioPlay("ZombieHurt",1,0.65f,false,0);
			}
		}

	}

	/// <summary>
	/// Each player turn uses one potion charge; the glow stops once the count drops below zero.
	/// </summary>
	public override void Handle_playerTrun ()
	{
		base.Handle_playerTrun ();
		potionTimes --;
		if (potionTimes < 0) {
			potionEffect.Stop();
		}
	}

	public override void Attack ()
	{
		base.Attack ();
		NormalAttack ();
	}

	public override void Skill (SkillType skillType)
	{
		base.Skill (skillType);
		switch (skillType){
		    case	SkillType.Skill01:
			// With no charges left the skill recasts. While charges remain, auto-fight swaps in a
			// normal attack, and manual play recasts, which resets the charges to 3 through the
			// Skill01 event.
			if(potionTimes <= 0){
			ani.state.SetAnimation(0, "Skill01", false);
			effects.SpawnEffect(EffectsType.SkillGlow,BottomPos(),false);
			}else{
				if(playerManager.isAutoFight){
					Attack();
				}else{
				ani.state.SetAnimation(0, "Skill01", false);
				effects.SpawnEffect(EffectsType.SkillGlow,BottomPos(),false);
				}
			}
				break;
			case SkillType.Skill02:
				attackTargets = GetEnemys(true);
				ani.state.SetAnimation(0,"Skill02",false);
				break;
			case SkillType.Skill03:
			ani.state.SetAnimation(0,"Skill03",false);
			attackTargets = GetEnemys(true);
				break;
		
		}
		
		// Queues Idle after whichever animation the switch set.
		ResetState();
	}

	void NormalAttack(){
		ani.state.SetAnimation(0, "Attack", false);
		ResetState();
	}

    IEnumerator PotionAttack()
    {
        yield return new WaitForSeconds(0.5f);
        HitProptery hit = player.SkillHit(SkillType.Skill01);
        hit.effectType = HitEffectType.potion;
        for (int i = 0; i < attackTargets.Count; i++)
        {
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
    }

	void ZombieAttackSound(){
		AudioManager.OnAudioPlay("ZombieAttack",0.7f,2,false,0);
	}

	void ResetState(){
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
}
