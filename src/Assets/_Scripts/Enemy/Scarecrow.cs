/*
 * Passive enemy: Attack ends at once through AttackFinished, and the only reactions are sounds on
 * landing and on taking damage (pitch 0.8 alive, 0.5 at zero hp).
 */
using UnityEngine;
using Spine;

public class Scarecrow : Enemys {
	
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if(e.ToString() == "IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",0.75f,1.5f);
		}
	}

	public override void Attack ()
	{
		base.Attack ();
		AttackFinished();
	}

	public override void HurtHp (HitProptery hit)
	{
		base.HurtHp (hit);
		if(hp > 0){
			AudioManager.OnAudioPlay("ScarecrowHurt",1,0.8f);
		}else{
			AudioManager.OnAudioPlay("ScarecrowHurt",1,0.5f);
		}
	}
}
