/*
 * Drives an archer hero whose Spine animation events, not the skill calls themselves, launch
 * arrows and deal damage. Attack, Skill01 and Skill03 only start animations. Their "Attack" or
 * "Skill03" events start SpawnArrow, which flies one arrow to the first target, hurts every target
 * with a hit chosen by the animation name, updates sp, and ends the action when the event carries
 * id 1 or the animation is Skill03. Skill02 moves the archer to a fixed spot and back on timers
 * while its "Skill02" event fires one arrow per enemy.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using System.Collections.Generic;


public class Archer : Players {

	public Transform arrowSpawnPos;
	public Transform arrow;

	public ParticleSystem powerUpGlow;

	public ParticleSystem skill01Effect;
	public ParticleSystem starGlow;
	public ParticleSystem fiveStarGlow;

	public override void OnStart ()
	{
		base.OnStart ();
	}

    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
		base.HandleEvent (state, trackIndex, e);
		// The event's Int payload is passed on as id: SpawnArrow treats 1 as the end of the action
		// and 2 as the point to stop skill01Effect.
		if (e.ToString () == "Attack" && attackTargets.Count > 0) {
			StartCoroutine(SpawnArrow(e.Int, state.ToString()));	
		}
		if(e.ToString() == "Skill02"){
			StartCoroutine(Skill02Arrow());
		}
		if(e.ToString() == "Skill03" ){
			if(attackTargets.Count > 0){
				StartCoroutine(SpawnArrow(e.Int, state.ToString()));
			}
			// The glow switched on by the PowerUp event is hidden here even when there is no
			// target to shoot.
			powerUpGlow.gameObject.SetActive(false);
		}
		if(e.ToString() == "PowerUp"){
			powerUpGlow.gameObject.SetActive(true);
			powerUpGlow.Play();
		}
		if (e.ToString() == "IsGround") {
			AudioManager.OnAudioPlay("BodyDrop",1,1,false,0);
		}
    }

    public override void Attack()
    {
		ani.state.SetAnimation(0, "Attack", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);

		starGlow.Play();
		StartCoroutine(StarShineSoundPlay(0.4f));

		base.Attack();
    }

	/// <summary>
	/// Waits delay seconds before playing StarShine; Attack and Skill01 pass 0.4 s and Skill02
	/// passes 0.6 s.
	/// </summary>
	IEnumerator StarShineSoundPlay(float delay){
		yield return new WaitForSeconds(delay);
		AudioManager.OnAudioPlay("StarShine",0.75f,1.5f,false,0);
	}

    public override void Skill(SkillType skillType)
    {
		base.Skill (skillType);
		switch (skillType) {
		case SkillType.Skill01:
			Skill01();
			break;
		case SkillType.Skill02:
			StartCoroutine(Skill02());
			break;
		case SkillType.Skill03:
			Skill03();
			break;
		}
    }

	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		// Only attack-type hits play the hurt sound, with a third argument of 1.2 while hp is
		// above zero and 1 once it is zero or below.
		if (hit.type == HitType.attack) {
			if(player.hp > 0){
				AudioManager.OnAudioPlay("FemaleHurt",1f,1.2f,false,0);
			}else{
				AudioManager.OnAudioPlay("FemaleHurt",1f,1f,false,0);
			}
		}
	}

    private void Skill01()
    {
        // Targets are fetched first, so with no enemies the skill plays nothing, not even its
        // animation.
        attackTargets = GetEnemys(true);
        if (attackTargets.Count > 0)
        {
            ani.state.SetAnimation(0, "Skill01", false);
            ani.state.AddAnimation(0, "Idle", true, 0f);

			skill01Effect.Play();
			starGlow.Play();
			StartCoroutine(StarShineSoundPlay(0.4f));

			effects.SpawnEffect(EffectsType.SkillGlow, BottomPos(), false);

        }
    }

    //多箭
    IEnumerator Skill02()
    {
		fiveStarGlow.Play();
		StartCoroutine(StarShineSoundPlay(0.6f));
        ani.state.SetAnimation(0, "MoveToTarget", false);
        ani.state.AddAnimation(0, "Skill02", false, 0f);
        // Moves to a fixed point 2.4 units below the world origin rather than to a target; the
        // 1.667 s wait holds the archer there while the Skill02 animation fires its event.
        HOTween.To(transform, 0.5f, new TweenParms().Prop("position", Vector3.zero - new Vector3(0, 2.4f, 0)).Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(1.667f);
        ani.state.SetAnimation(0, "MoveBack", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);
        HOTween.To(transform, 0.5f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseInSine));
        yield return new WaitForSeconds(0.5f);
        // This coroutine, not Skill02Arrow, ends the action, 0.5 s after the return tween starts.
        CheckNextAutoFight();
        ActionFinished();
    }

    IEnumerator Skill02Arrow()
    {
		ClearSp ();
		// Uses GetEnemys(false), unlike the true passed by Skill01 and Skill03, and replaces
		// attackTargets with that list.
		attackTargets = GetEnemys (false);
		for (int i = 0; i < attackTargets.Count; i++) {
			Transform  newArrow = Instantiate(arrow,arrowSpawnPos.position,Quaternion.identity) as Transform;

			ParticleSystem shoot = newArrow.FindChild("Glow").GetComponent<ParticleSystem>();
			shoot.Play ();

			newArrow.LookAt(attackTargets[i].transform.position);
			Vector3 targetPos = attackTargets[i].GetComponent<Collider2D>().bounds.center;
			HOTween.To(newArrow,0.25f,new TweenParms().Prop("position",targetPos).Ease(EaseType.Linear));
			// Each arrow is destroyed at 0.3 s, just after its 0.25 s flight; damage below waits
			// the same 0.3 s.
			Destroy(newArrow.gameObject,0.3f);
		}
		yield return new WaitForSeconds (0.3f);
        for (int i = 0; i < attackTargets.Count; i++)
        {
            HitProptery hit = player.SkillHit (skillType);
            hit.effectType = HitEffectType.hit;
            
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
    }

    private void Skill03()
    {
        attackTargets = GetEnemys(true);
		effects.SpawnEffect(EffectsType.SkillGlow,BottomPos(),false);
        ani.state.SetAnimation(0, "Skill03", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);
		AudioManager.OnAudioPlay("FireUp",0.6f, 1,true,2);
    }

    IEnumerator SpawnArrow(int id,string name)
    {
		Transform newArrow = Instantiate(arrow,arrowSpawnPos.position,Quaternion.identity) as Transform;
		// The arrow aims only at attackTargets[0], yet the loop below hurts every entry of the
		// list.
		newArrow.LookAt (attackTargets[0].transform.position);
		Vector3 targetPos = attackTargets[0].GetComponent<Collider2D>().bounds.center;
		HOTween.To(newArrow,0.25f,new TweenParms().Prop("position",targetPos).Ease(EaseType.EaseOutQuad));
		if (name == "Skill01") {
			ParticleSystem shoot = newArrow.FindChild("Glow").GetComponent<ParticleSystem>();
			shoot.Play();
		}
		
		if (name == "Skill03") {
			ParticleSystem shoot = newArrow.FindChild("PowerUpGlow").GetComponent<ParticleSystem>();
			shoot.Play();
		}
		
		// Polls each frame until this arrow's flight tween stops, so damage lands on arrival.
		while (HOTween.IsTweening(newArrow)) {
			yield return null;
		}

		for (int i = 0; i < attackTargets.Count; i++) {
			HitProptery hit = new HitProptery(HitType.attack);

			if(name == "Skill01"){
				hit = player.SkillHit(SkillType.Skill01);
				hit.effectType = HitEffectType.hit;
			}else if(name == "Skill03"){
				hit = player.SkillHit(SkillType.Skill03);
				hit.effectType = HitEffectType.fire;
			}else {
				hit = player.Hit; 
				hit.effectType = HitEffectType.hit;
			}

			Enemys enemy = attackTargets[i].GetComponent<Enemys>();
			enemy.Hurt( hit );

			AudioManager.OnAudioPlay("Slash",1,2,false,0);
		}

		// A normal attack calls SetSp(false,0); either skill clears sp instead.
		if (name == "Attack") {
			SetSp(false,0);
		}else {
			ClearSp ();
		}
		Destroy (newArrow.gameObject);

		yield return new WaitForSeconds (0.5f);
		if (id == 2) {
			skill01Effect.Stop();
		}
		// For example, an Attack event with Int 1 ends the action here, while Int 0 leaves it open
		// for a later event; Skill03 always ends it.
		if (id == 1 || name == "Skill03") {
			CheckNextAutoFight ();
			ActionFinished ();
		}
    }
}
