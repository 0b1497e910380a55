/*
 * Boss slime that throws fireballs and summons slimes. Attack charges fireEffect and plays Attack;
 * its event sends a fireball at attackTargets[0], and the impact callback invokes AttackFinished
 * 0.5 s later. Skill always uses Skill02 first, then picks Skill01 or Skill02 at random. Skill02
 * finishes through HandleEnd, while Skill01 finishes through its fireball callback.
 */
using UnityEngine;

using Spine;

public class SlimeKing : Enemys {

	public enum AudioType{
		Hurt,
		FireBallAttack,
		FiirUp,
		Spawn
	}

	public ParticleSystem fireEffect;
	public ParticleSystem skillGlow;

	public ParticleSystem fireEffect_Big;

	/// <summary>
	/// Set on the first Skill call, which always runs Skill02.
	/// </summary>
	bool hasUseSkill01;

	public GameObject slime1;
	public GameObject slime2;

	public override void Init ()
	{
		base.Init ();
	}

	public override void OnStart ()
	{
		base.OnStart ();
		ani.state.SetAnimation (0,"MoveIn",false);
		ani.state.AddAnimation (0,"Idle",true,0);
	}

	#region spine

	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e){
		//一般攻击
		if (e.ToString()== "Attack"){
			fireEffect.Stop();
			// attackTargets must hold at least one entry when this event fires.
			Players target = attackTargets[0].GetComponent<Players>();
			StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Small_L,fireEffect.transform.position, target.targetPos(),()=>{
				EnemyAttack(GetDanmage(1,HitEffectType.fire));
				// Invoke looks the method up by its string name, so AttackFinished must keep that
				// name.
				Invoke("AttackFinished",0.5f);
				AudioPlay(AudioType.FireBallAttack);
				SetSp(false);
			},true));
		}
		if(e.ToString() == "SpawnSlimes"){
			AudioPlay(AudioType.Spawn);
			skillGlow.Play();
			SkillGlowAudioPlay();
			ClearSp();
			// Even chance of spawning five slime1 or two slime2.
			bool i = Random.Range(0,100) < 50?true:false;
			if(i){
				enemyManager.SpawnEnemyInAction(slime1,5);
			}else{
				enemyManager.SpawnEnemyInAction(slime2,2);
			}
		}
		//旋转火球攻击
		if(e.ToString() == "Skill01Attack"){
			ClearSp();
			fireEffect_Big.Stop();
			Players target = attackTargets[0].GetComponent<Players>();
			StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Big_Enemy,fireEffect.transform.position, target.targetPos(),()=>{
				// Multiplier 10, against 1 for the normal fireball.
				EnemyAttack(GetDanmage(10,HitEffectType.fire));
				AudioPlay(AudioType.FireBallAttack);
				Invoke("AttackFinished",0.5f);
			},true));
		}
	}
	
	public override void HandleEnd(Spine.AnimationState state, int trackIndex){
		string stateName = state.ToString();
		if(stateName == "Skill02"){
			AttackFinished();
		}
	}
	#endregion
	
	public override void Attack ()
	{
		NormalAttack();
	}

	public override void Skill ()
	{
		if(!hasUseSkill01){
			Skill02();
			hasUseSkill01 = true;
		}else{
			bool i = Random.Range(0,100) < 50?true:false;
			if(i){
				Skill01();
			}else{
				Skill02();
			}
		}
	}

	/// <summary>
	/// Overrides Hurt rather than HurtHp, so the sound plays on every hit regardless of remaining
	/// hp.
	/// </summary>
	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		AudioPlay(AudioType.Hurt);
	}
	
	void NormalAttack(){
		AudioPlay(AudioType.FiirUp);
		fireEffect.Play();
		ani.state.SetAnimation(0,"Attack",false);
		ani.state.AddAnimation(0,"Idle",true,0);
	}

	void Skill01 (){
		skillGlow.Play();
		fireEffect_Big.Play();
		AudioPlay(AudioType.FiirUp);
		SkillGlowAudioPlay();
		ani.state.SetAnimation(0,"Skill01",false);
		ani.state.AddAnimation(0,"Idle",true,0);
	}

	void Skill02(){
		ani.state.SetAnimation(0,"Skill02",false);
		ani.state.AddAnimation(0,"Idle",true,0);
	}

	/// <summary>
	/// Maps each AudioType to a sound name and its play parameters in one place.
	/// </summary>
	void AudioPlay(AudioType type){
		switch (type) {
			//受伤
			case AudioType.Hurt:
				AudioManager.OnAudioPlay ("SlimeHurt",1,0.7f);
				break;
			//火球攻击
			case AudioType.FireBallAttack:
				AudioManager.OnAudioPlay ("FireBall");
				break;
			//蓄力声
			case AudioType.FiirUp:
				AudioManager.OnAudioPlay ("FireUp",0.6f,1,true,1.5f);
				break;
			//召唤史莱姆
			case AudioType.Spawn:
				AudioManager.OnAudioPlay ("SlimeSpawn");
				break;
		}
	}
}
