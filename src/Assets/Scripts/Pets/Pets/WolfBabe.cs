/*
 * Defines a melee wolf pet that attacks one target on each pet turn. Its Attack animation fires
 * Spine events in order: it moves to the target, strikes, returns and plays a howl sound. Damage
 * is rolled from the current slot's range, scaled by the star multiplier and doubled on a crit.
 * The info methods turn the same range into Chinese and English text.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween.Core;

public class WolfBabe : Pets
{
		public HitEffectType effectType;

		#region implemented abstract members of Pets

		public override void HandleEvent (AnimationState state, int trackIndex, Spine.Event e)
		{
				// Each if tests one event name independently, so an event triggers only the action
				// named for it.
				if (e.ToString () == "MoveToTarget") {
						MoveToTarget (0.3f);
				}
				if (e.ToString () == "MoveBack") {
						MoveBack (0.3f);
				}

				if (e.ToString () == "Attack") {

						HitProptery _h = new HitProptery (HitType.attack); 
						// The float roll between x and y is truncated to an int, so a roll of 20.6
						// in a 20–25 range deals 20.
						_h.danmage = (int)Random.Range (GetDanmage (PetsManager.GetPetSlot (), PetsManager.GetStarMult ()).x, GetDanmage (PetsManager.GetPetSlot (), PetsManager.GetStarMult ()).y);
						_h.effectType = effectType;

						_h.isCrit = IsCrit ();
						if (_h.isCrit) {
								// The doubling applies to the truncated value, so 20 becomes 40 on
								// a crit.
								_h.danmage *= 2;
						}

						// Requires attackTarget to carry an Enemys component when the event fires.
						attackTarget.GetComponent<Enemys> ().Hurt (_h);
				}

				if (e.ToString () == "HouJiao") {
						AudioManager.OnAudioPlay ("WolfAttackReady", 0.9f, 1.2f, false, 0);
				}
		}

		public override void ToBattle ()
		{
				PlayAnimation ("Skill03");
				AudioManager.OnAudioPlay ("WolfSkill03", 1f, 1.35f, false, 0);
		}

		public override void Handle_petTurn ()
		{
				PlayAnimation ("Attack");
		}

		public override PetInfos petInfos_CN (PetSlotType _slotType, int _star)
		{
				PetInfos petInfos = new PetInfos ();
				petInfos.petName = "灰狼幼崽";
				petInfos.petInfos = "在你的回合开始前对随机敌方造成" + GetDanmage (_slotType, _star).x.ToString ("0") + "-" + GetDanmage (_slotType, _star).y.ToString ("0") + "点伤害";
				// No next level exists at or above levelMax, so dashes are shown in place of a
				// range.
				if (PetsManager.GetSlotLevel (_slotType) >= levelMax) {
						petInfos.nextInfos = "------";
				} else {
						petInfos.nextInfos = "下一级：" + GetDanmage (_slotType, _star, true).x.ToString ("0") + "-" + GetDanmage (_slotType, _star, true).y.ToString ("0");
				}
				return petInfos;
		}

		public override PetInfos petInfos_EN (PetSlotType _slotType, int _star)
		{
				PetInfos petInfos = new PetInfos ();
				petInfos.petName = "Wolf Cub";
				petInfos.petInfos = "Make " + GetDanmage (_slotType, _star).x.ToString ("0") + "-" + GetDanmage (_slotType, _star).y.ToString ("0") + " damage to random enemy";
				if (PetsManager.GetSlotLevel (_slotType) >= levelMax) {
						petInfos.nextInfos = "------";
				} else {
						petInfos.nextInfos = "Next Level:" + GetDanmage (_slotType, _star, true).x.ToString ("0") + "-" + GetDanmage (_slotType, _star, true).y.ToString ("0");
				}
				return petInfos;
		}

		#endregion
}
