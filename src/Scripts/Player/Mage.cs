/*
 * Drives a spellcaster whose Spine events launch projectiles and whose coroutines deal damage when
 * each projectile arrives. HandleEvent routes the "Attack" event by the animation that is playing:
 * a small fireball for Attack, a fireball from above for each Skill01 event, ice for Skill02 and a
 * big fireball for Skill03. Each coroutine tweens its projectile to the first target, waits for
 * the tween to end, destroys it and hurts every target. AddBuff plays Heal, whose Start event
 * heals the first buff target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine;

public class Mage : Players {

    Transform weaponEffects;

    ParticleSystem normalAttackEffect;
    ParticleSystem skill01Effect;
    ParticleSystem skill02Effect;
    ParticleSystem skill03Effect;
    ParticleSystem healEffect;

    public GameObject smallFireBall;
    public GameObject bigFireBall;
    public GameObject iceMagic;

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
		if(e.ToString() == "SkillGlow"){
			effects.SpawnEffect(EffectsType.SkillGlow,BottomPos(),false);
		}

        if (e.ToString() == "Attack")
        {
            if (state.ToString() == "Attack")
            {
                StartCoroutine(SpawnSmallFireBall());
                normalAttackEffect.Stop();
            }

            if (state.ToString() == "Skill01")
            {
                // Skill01 can fire several Attack events, each starting its own fireball; the
                // action is ended in HandleEnd instead of in the coroutine.
                StartCoroutine(SpawnSkill01FireBall(e.String));

            }

            if (state.ToString() == "Skill02")
            {
				AudioManager.OnAudioPlay("IceAttack",1,1,false,0);	
                skill02Effect.Stop();
				skill02Effect.gameObject.SetActive(false);
                StartCoroutine(SpawnSkill02Ice());
            }

            if (state.ToString() == "Skill03")
            {
                StartCoroutine(SpawnSkill03FireBall());
                skill03Effect.Stop();
            }
        }

		if(e.ToString() == "IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",1,1,false,0);
		}

		// Heal is keyed on the event's String: "Start" applies the healing hit to buffTargets[0]
		// and "Finish" ends the action.
		if (state.ToString () == "Heal") {
			if(e.String == "Start"){
				HitProptery  hit = player.HealthHit();
				buffTargets[0].GetComponent<Players>().SetHp(hit);
				healEffect.Play();
			}

			if(e.String == "Finish"){
				ActionFinished();
			}
		}

        // Base handling runs after the mage's own branches.
        base.HandleEvent(state, trackIndex, e);
    }

    public override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        // Skill01 is closed here because its fireball coroutine never calls ActionFinished.
        if (state.ToString() == "Skill01")
        {
            normalAttackEffect.Stop();
            skill01Effect.Stop();
            CheckNextAutoFight();
            ActionFinished();
			ClearSp();
        }
		if (state.ToString () == "Heal") {
			ActionFinished();
		}
    }

	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		// Only attack-type hits play WarriorHurt, with a third argument of 1.5 while hp is above
		// zero and 1 otherwise.
		if(hit.type == HitType.attack){
			if(player.hp > 0){
				AudioManager.OnAudioPlay("WarriorHurt",1,1.5f,false,0);
			}else{
				AudioManager.OnAudioPlay("WarriorHurt",1,1f,false,0);
			}
		}
	}

    public override void Init()
    {
        // Four effects are found under WeaponEffects and one under Effects; a missing child makes
        // FindChild return null and the chained GetComponent throw.
        weaponEffects = transform.FindChild("WeaponEffects");

        normalAttackEffect = weaponEffects.FindChild("NormalAttackEffect").GetComponent<ParticleSystem>();
        skill01Effect = transform.FindChild("Effects").FindChild("Skill01Effect").GetComponent<ParticleSystem>();
        skill03Effect = transform.FindChild("WeaponEffects").FindChild("Skill03Effect").GetComponent<ParticleSystem>();
        skill02Effect = transform.FindChild("WeaponEffects").FindChild("Skill02Effect").GetComponent<ParticleSystem>();
		healEffect = transform.FindChild("WeaponEffects").FindChild("HealEffect").GetComponent<ParticleSystem>();

        base.Init();
    }

	public override void AddBuff ()
	{

		base.AddBuff ();
		Heal ();
	}
	
	public override void Attack ()
	{
		base.Attack ();
		NormalAttack ();
	}

    public override void Skill(SkillType skillType)
    {
        base.Skill(skillType);
        switch (skillType)
        {
            case SkillType.Skill01:
                Skill01();
                break;
            case SkillType.Skill02:
                Skill02();
                break;
            case SkillType.Skill03:
                Skill03();
                break;

        }
    }

	void Heal(){
		ani.state.SetAnimation(0, "Heal", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

    void NormalAttack()
    {
		// The Attack event stops this effect when the fireball launches.
		normalAttackEffect.Play ();
				AudioManager.OnAudioPlay("FireUp",0.6f, 1,true,1);	
		ani.state.SetAnimation(0, "Attack", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);

    }

    void Skill01()
    {
				// The FireUp sound plays even with no enemy found; only the effects and animation
				// need a target.
				AudioManager.OnAudioPlay("FireUp",0.5f, 1,true,3);	
		if (GetEnemys (true).Count > 0) {
			normalAttackEffect.Play ();
			skill01Effect.Play ();
			ani.state.SetAnimation (0, "Skill01", false);
			ani.state.AddAnimation (0, "Idle", true, 0f);	
		}
    }


    void Skill02()
    {
		// Activated here and deactivated again by the Skill02 Attack event.
		skill02Effect.gameObject.SetActive (true);
		skill02Effect.Play();

		ani.state.SetAnimation(0, "Skill02", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);

    }


    void Skill03()
    {
        skill03Effect.Play();
			AudioManager.OnAudioPlay("FireUp",0.5f, 1,true,2.5f);	

        ani.state.SetAnimation(0, "Skill03", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);

    }

    IEnumerator SpawnSmallFireBall()
    {
        GameObject newFireBall = Instantiate(smallFireBall, weaponEffects.position, Quaternion.identity) as GameObject;
        // The tween goes to the enemy's CenterPos while LookAt uses its collider centre; the loop
        // then waits out the 0.3 s tween.
        HOTween.To(newFireBall.transform, 0.3f, new TweenParms().Prop("position",
            attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
        newFireBall.transform.LookAt(attackTargets[0].GetComponent<Collider2D>().bounds.center);
        while (HOTween.IsTweening(newFireBall.transform))
        {
            yield return null;
        }
        Destroy(newFireBall.gameObject);
        // Every target gets a fresh MagicHit with fire effect, though only the first was aimed at.
        for (int i = 0; i < attackTargets.Count; i++)
        {

            HitProptery hit = player.MagicHit();
            hit.effectType = HitEffectType.fire;
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }

        // A normal attack updates sp with SetSp(false,0); the skill coroutines clear it instead.
        SetSp(false,0);
        yield return new WaitForSeconds(0.5f);
        CheckNextAutoFight();
        ActionFinished();
    }

    IEnumerator SpawnSkill01FireBall(string name)
    {
        attackTargets = GetEnemys(true);
        if (attackTargets.Count > 0)
        {
            // Spawns 5 units above the weapon effects, so the fireball drops onto the target.
            GameObject newFireBall = Instantiate(smallFireBall, weaponEffects.position + new Vector3(0, 5, 0), Quaternion.identity) as GameObject;
            HOTween.To(newFireBall.transform, 0.3f, new TweenParms().Prop("position",
                attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
            newFireBall.transform.LookAt(attackTargets[0].GetComponent<Collider2D>().bounds.center);
            while (HOTween.IsTweening(newFireBall.transform))
            {
                yield return null;
            }

            Destroy(newFireBall.gameObject);
            for (int i = 0; i < attackTargets.Count; i++)
            {

                HitProptery hit = player.SkillHit(SkillType.Skill01);
                hit.effectType = HitEffectType.fire;
                attackTargets[i].GetComponent<Enemys>().Hurt(hit);
            }
        }
    }

    IEnumerator SpawnSkill02Ice()
    {
        // Targets are refreshed from GetEnemys(true) when the event fires, replacing any earlier
        // list.
        attackTargets = GetEnemys(true);       
        GameObject newFireBall = Instantiate(iceMagic, weaponEffects.position, Quaternion.identity) as GameObject;
        HOTween.To(newFireBall.transform, 0.35f, new TweenParms().Prop("position",
            attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
        newFireBall.transform.LookAt(attackTargets[0].GetComponent<Collider2D>().bounds.center);
        while (HOTween.IsTweening(newFireBall.transform))
        {
            yield return null;
        }
		// sp is cleared on arrival, before damage is dealt.
		ClearSp ();
        Destroy(newFireBall.gameObject);
        for (int i = 0; i < attackTargets.Count; i++)
        {
            HitProptery hit = player.SkillHit(SkillType.Skill02);
            hit.effectType = HitEffectType.ice;
           
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
        // Pauses 0.5 s after the damage before the auto-fight check and ActionFinished.
        yield return new WaitForSeconds(0.5f);
        CheckNextAutoFight();
        ActionFinished();

    }

    IEnumerator SpawnSkill03FireBall()
    {
        attackTargets = GetEnemys(true);
        GameObject newFireBall = Instantiate(bigFireBall, weaponEffects.position, Quaternion.identity) as GameObject;
        // The big fireball travels for 0.5 s, against 0.3 s for the small fireball and 0.35 s for
        // the ice.
        HOTween.To(newFireBall.transform, 0.5f, new TweenParms().Prop("position",
            attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
        newFireBall.transform.LookAt(attackTargets[0].GetComponent<Collider2D>().bounds.center);

        while (HOTween.IsTweening(newFireBall.transform))
        {
            yield return null;
        }
		ClearSp ();
        Destroy(newFireBall.gameObject);
        for (int i = 0; i < attackTargets.Count; i++)
        {
            HitProptery hit = player.SkillHit(SkillType.Skill03);
            hit.effectType = HitEffectType.fire;
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
        yield return new WaitForSeconds(0.5f);
        CheckNextAutoFight();
        ActionFinished();
    }
}
