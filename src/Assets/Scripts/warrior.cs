/*
 * The warrior character on top of Players. Attack and each skill run as a coroutine that moves the
 * character, queues Spine animations, waits set times, returns it to startPos and calls
 * ActionFinished. The coroutines mostly time movement and animation, while damage, sounds and
 * particles happen in a Spine event handler registered in OnStart and keyed on event names. So
 * attackTargets must be filled before the animation raises its "Attack" or "Skill01" events.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;


public class warrior : Players {

	public Whirlwind whirlwindEffect;

	public ParticleSystem skill01Effect;
	public ParticleSystem skill03Effect;
	public ParticleSystem WindEffect;

	public override void OnStart ()
	{
		base.OnStart ();

		// The handler tells events apart only by string, so renaming an event in the Spine data
		// without changing it here quietly drops that effect.
		ani.state.Event+= delegate(Spine.AnimationState state, int trackIndex, Spine.Event e) {

			if(e.ToString()=="Attack")
			{
				// SetSp(false, 0) runs only when the state's string form is "Attack", not for
				// skill animations.
				if(state.ToString()=="Attack")
				{
					SetSp(false,0);
				}


				for (int i = 0; i < attackTargets.Count; i++) {
					var hitPro = player.Hit;
					// During Skill03 each hit uses the skill's damage in place of the normal hit,
					// so the same "Attack" event serves both.
					if(state.ToString()=="Skill03")
					{
						hitPro = player.SkillHit(skillType);
					}

					// Null entries in attackTargets are skipped here.
					if(attackTargets[i])
						attackTargets[i].GetComponent<Enemys>().Hurt(hitPro);
				}
				
				
				AudioManager.OnAudioPlay("Slash",1,0.8f);
				
				if(state.ToString()=="Attack")
				{
					AudioManager.OnAudioPlay("HumanAttack01",0.8f,1.6f);
				}
				
			}
			
			if(e.ToString()=="Skill01")
			{
				skill01Effect.Stop();

				ClearSp();

				// One hit property, marked as a small ground hit, is built once and shared by
				// every target.
				var hitPro = player.SkillHit(skillType);
				hitPro.effectType = HitEffectType.groundHitSmall;
				for (int i = 0; i < attackTargets.Count; i++) {
					attackTargets[i].GetComponent<Enemys>().Hurt(hitPro);
				}
				
				
				AudioManager.OnAudioPlay("Slash",1,0.7f);
				AudioManager.OnAudioPlay("HumanAttack01",0.8f,1.3f);
				
				CameraManager.CameraNoise();
			}
			
			if(e.ToString()=="StartRotate")
			{
				// The shake around a point 0.2 units above the current position lasts 1.8 seconds,
				// and the spin particles play until "StopRotate".
				HOTween.Shake(transform,1.8f,new TweenParms().Prop("position",transform.position+new Vector3(0f,0.2f,0f)),0.1f,0.12f);
				skill03Effect.Play();
			}
			if(e.ToString()=="StopRotate")
			{
				skill03Effect.Stop();
			}
			if(e.ToString()=="SkillGlow")
			{
				effects.SpawnEffect(EffectsType.SkillGlow,BottomPos(),false,null);
			}
			
			if(e.ToString()=="Skill01PowerUp")
			{
				skill01Effect.Play();
				
				AudioManager.OnAudioPlay("StarShine",1,1);
			}
			
			if(e.ToString()=="IsGround")
			{
				AudioManager.OnAudioPlay("BodyDrop",1,1);
			}
			
		};
	}

	public override void Skill (SkillType skillType)
	{
		base.Skill (skillType);
		switch(skillType)
		{
			case SkillType.Skill01:StartCoroutine(Skill01());break;//火花一闪
			case SkillType.Skill02:StartCoroutine(Skill02());break;//摄魂诀
			case SkillType.Skill03:StartCoroutine(Skill03());break;//风舞九天
		}
	}

	public override void Attack ()
	{
		// The coroutine starts before base.Attack runs.
		StartCoroutine(NormalAttack());
		base.Attack ();
	}

	public override void AddBuff ()
	{
		base.AddBuff ();

		StartCoroutine(AddBuffSetUp());
	}

	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);

		if(hit.type==HitType.attack)
		{
			// The third argument is 1.2 while the warrior is still alive and 1 when this hit
			// brought hp to 0 or below; hits that are not attacks play nothing.
			if(player.hp>0)
			{
				AudioManager.OnAudioPlay("WarriorHurt",1,1.2f);
			}
			else{
				AudioManager.OnAudioPlay("WarriorHurt",1,1f);
			}
		}
	}

	IEnumerator AddBuffSetUp()
	{
		// Same animation and shield as Skill02, but without choosing buff targets, clearing SP or
		// checking auto-fight.
		ani.state.SetAnimation(0,"AddBuff",false);
		ani.state.AddAnimation(0,"Idle",true,0);
		addBuffEffect.Play();
		yield return new WaitForSeconds(0.25f);
		
		AddBuffs(BuffType.shield);
		
		ActionFinished();
	}

	IEnumerator NormalAttack()
	{
		// This expects attackTargets to be set and non-empty; the warrior moves to the lower-left
		// corner of the first target's collider.
		HOTween.To (transform, 0.5f, new TweenParms ().Prop ("position",attackTargets [0].GetComponent<Collider2D> ().bounds.min).Ease(EaseType.EaseOutSine));
		ani.state.SetAnimation (0, "MoveToTarget", false);
		
		ani.state.AddAnimation (0, "Attack", false,0);
		
		// 1.35 seconds covers the move in and the attack animation, whose "Attack" event deals the
		// damage.
		yield return new WaitForSeconds (1.35f);

		// Auto-fight is checked before the move back, unlike Skill01, which checks it afterwards.
		CheckNextAutoFight ();
		
		ani.state.SetAnimation (0, "MoveBack", false);
		HOTween.To (transform, 0.25f, new TweenParms ().Prop ("position", startPos).Ease(EaseType.EaseOutSine));
		
		yield return new WaitForSeconds (0.25f);
		
		
		
		ActionFinished();
		SwitchAniState(PlayerAniType.Idle);
	}

	IEnumerator Skill01()
	{
		// GetEnemys(true) picks the targets; if it returns none, the coroutine ends without
		// moving, clearing SP or calling ActionFinished.
		attackTargets=GetEnemys(true);

		if (attackTargets.Count > 0) {
			HOTween.To(transform,0.5f,new TweenParms().Prop("position",attackTargets[0].GetComponent<Collider2D>().bounds.min).Ease(EaseType.EaseOutSine));

			ani.state.SetAnimation(0,"MoveToTarget",false);
			
			ani.state.AddAnimation(0,"Skill01",false,0);
			
			// The two waits add up to 2.1 seconds for the move and the Skill01 animation, during
			// which its events stop the charge particles, clear SP and deal damage.
			yield return new WaitForSeconds(0.5f);
			
			//攻击效果
			
			yield return new WaitForSeconds(1.6f);

			ani.state.SetAnimation(0,"MoveBack",false);
			HOTween.To(transform,0.25f,new TweenParms().Prop("position",startPos).Ease(EaseType.EaseOutSine));

			yield return new WaitForSeconds(0.25f);			

			CheckNextAutoFight ();
			ActionFinished();
			SwitchAniState(PlayerAniType.Idle);
		}
	}
	
	IEnumerator Skill02()
	{
		// buffTargets is set before AddBuffs runs 0.25 seconds later.
		buffTargets = GetPlayers ();

		ani.state.SetAnimation(0,"AddBuff",false);
		ani.state.AddAnimation(0,"Idle",true,0);
		addBuffEffect.Play();
		yield return new WaitForSeconds(0.25f);

		AddBuffs(BuffType.shield);

		ClearSp ();

		CheckNextAutoFight ();
		ActionFinished();


	}

	IEnumerator Skill03()
	{
		// pos is the world point of the screen's top-right corner, and targetX = pos.x - pos.x/2,
		// which is half of it. For example, pos.x 8 gives 4. Only x changes.
		var pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height));
		float targetX=pos.x- pos.x/2;
		HOTween.To (transform, 0.5f, new TweenParms ().Prop ("position",new Vector3(targetX,transform.position.y,transform.position.z)).Ease(EaseType.EaseOutSine));
		ani.state.SetAnimation (0, "MoveToTarget", false);
		ani.state.AddAnimation (0, "Skill03", false,0);

		// GetEnemys(false) is used here, unlike Skill01's true; the "Attack" events of the Skill03
		// animation then hit these targets with skill damage.
		attackTargets = GetEnemys (false);

		// SP is cleared right away, before the 2.5 second animation wait.
		ClearSp ();

		yield return new WaitForSeconds (2.5f);

		CheckNextAutoFight ();
		
		ani.state.SetAnimation (0, "MoveBack", false);
		HOTween.To (transform, 0.25f, new TweenParms ().Prop ("position", startPos).Ease(EaseType.EaseOutSine));
		
		yield return new WaitForSeconds (0.25f);

		SwitchAniState (PlayerAniType.Idle);

		ActionFinished ();
	}

	void SwitchAniState(PlayerAniType type)
	{
		// Only Attack and Idle are mapped; any other type leaves the animation unchanged.
		switch(type)
		{
			case PlayerAniType.Attack:ani.state.SetAnimation(0,"Attack",false);break;//平砍
			case PlayerAniType.Idle:ani.state.SetAnimation(0,"Idle",true);break;
		}
	}
}
