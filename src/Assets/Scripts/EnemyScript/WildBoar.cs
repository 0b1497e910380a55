/*
 * Drives a wild boar enemy whose Skill02 triggers a berserker state. HandleStart sees Skill02
 * begin, plays its glow and sound and calls BerserkerStart(1). The overridden berserker start and
 * stop callbacks light and clear the eye and berserker glows around the base behavior. Attacks and
 * skills queue a looping Idle, events apply damage and sounds, and HandleEnd calls AttackFinished
 * after Attack, Skill01 or Skill02.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class WildBoar : Enemys {

	public WildBoar.type _type;
	public ParticleSystem skillGlow, berserkerGlow, eyeGlow;

	#region enum
	public enum type
	{
		Yellow,
		Glay,
		King,
	}

	/// <summary>
	/// Member names double as audio clip names, passed through ToString in AudioPlay.
	/// </summary>
	public enum AudioType
	{
		WildAttackReady,
		WildBoardAttack,
		WildBoardHurt,
		wildBoardSkill01,
		WildBoardSkill02,
	}
	#endregion

	#region 
	public override void OnStart() {
		base.OnStart ();
		ani.state.SetAnimation(0, "MoveIn", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
	#endregion

	#region 攻击动画
	public override void HandleStart (Spine.AnimationState state, int trackIndex)
	{
		if(state.ToString() == "Skill02") {
			skillGlow.Play();
			BerserkerStart(1);
			AudioPlay(AudioType.WildBoardSkill02);
		}
	}

	/// <summary>
	/// The glows start before the base callback runs, and BerserkerStop stops them before its base
	/// call.
	/// </summary>
	public override void BerserkerStartCallBack ()
	{
		eyeGlow.Play();
		berserkerGlow.Play();
		base.BerserkerStartCallBack ();
	}

	public override void BerserkerStop ()
	{
		berserkerGlow.Stop();
		eyeGlow.Stop();
		base.BerserkerStop ();
	}

	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString() == "MoveToTarget") {
			MoveToPlayer(0.3f);
		}
		if(e.ToString() == "MoveBack") {
			MoveBack(0.3f);
		}
		if(e.ToString() == "Attack") {
			EnemyAttack(GetDanmage(1f, HitEffectType.slash));
			AudioPlay(AudioType.WildBoardAttack);
			SetSp(false);
		}
		if(e.ToString() == "SkillGlow") {
			skillGlow.Play();
			SkillGlowAudioPlay();
		}
		if(e.ToString() == "Skill01Attack") {
			// Skill01 clears SP at its hit event rather than at SkillGlow.
			ClearSp();
			EnemyAttack(GetDanmage(3f, HitEffectType.hit));
			AudioPlay(AudioType.wildBoardSkill01);
		}
		if (e.ToString() == "IsGround") {
			AudioManager.OnAudioPlay("BodyDrop", 1f, 0.65f, false);
		}
	}

	public override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		if(state.ToString() == "Attack" || state.ToString() == "Skill01" || state.ToString() == "Skill02") {
			AttackFinished();
		}
	}

	public override void Attack()
	{
		NormalAttack ();
	}

	public override void Skill(){
		if(_type == type.King) {
			// Values 51 to 99 of Random.Range(0, 100) pick Skill01, 49 of 100 draws, and 0 to 50
			// pick Skill02. Glay always uses Skill02, and Yellow starts no skill animation here.
			bool r = Random.Range(0, 100) > 50 ? true : false;
			if(r) Skill01();
			else Skill02();
		}
		if(_type == type.Glay) {
			Skill02();
		}
	}

	public override void HurtHp(HitProptery hit) {
		base.HurtHp(hit);
		AudioPlay(AudioType.WildBoardHurt);
	}

	public override void MoveToPlayerCallBack ()
	{
		AudioPlay(AudioType.WildAttackReady);
	}

	#region 动画操作
	/// <summary>
	/// Each helper sets one non-looping animation on track 0 and queues a looping Idle after it.
	/// </summary>
	private void NormalAttack()
	{
		ani.state.SetAnimation(0, "Attack", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

	private void Skill01() {
		ani.state.SetAnimation(0, "Skill01", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}

	private void Skill02() {
		ani.state.SetAnimation(0, "Skill02", false);
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
	#endregion

	private void AudioPlay(AudioType type) {
		string name = type.ToString();
		switch(type) {
		case AudioType.WildAttackReady:
			AudioManager.OnAudioPlay(name, 0.55f, 0.85f, false);
			break;
		case AudioType.WildBoardAttack:
			AudioManager.OnAudioPlay(name, 0.8f, 1.2f, false);
			break;
		case AudioType.WildBoardHurt:
			AudioManager.OnAudioPlay(name, 0.85f, 0.85f, false);
			break;
		case AudioType.wildBoardSkill01:
			// wildBoardSkill01 plays the WildBoardAttack clip rather than a clip of its own name.
			AudioManager.OnAudioPlay("WildBoardAttack", 0.8f, 1f, false);
			break;
		case AudioType.WildBoardSkill02:
			AudioManager.OnAudioPlay(name, 1f, 0.85f, false);
			break;
		}
	}
	#endregion
}
