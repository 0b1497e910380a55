/*
 * Defines a stationary totem pet that strikes every enemy at once on each pet turn. The turn plays
 * Attack2 once and then loops Idle2. The Attack event deals lightning damage and spawns an effect
 * on each enemy. Only when Attack2 completes does control pass to the player's turn, so the player
 * waits for the whole animation to finish.
 */
using UnityEngine;
using Spine;

public class Totem_Lightning : Pets
{


		#region implemented abstract members of Pets

		public override void Start ()
		{
				base.Start ();
		}

		public override void HandleEvent (AnimationState state, int trackIndex, Spine.Event e)
		{
				if (e.ToString () == "Attack") {
						// Stores the enemies present when the event fires in attackTargets, and
						// the loop hits only those.
						attackTargets = GetAllEnemies ();

						foreach (GameObject _go in attackTargets) {
				
								HitProptery _h = new HitProptery (HitType.attack); 
								// Passes a fixed multiplier of 1, so the stored PetStar does not
								// scale the totem's damage as it does for other pets.
								_h.danmage = (int)Random.Range (GetDanmage (PetsManager.GetPetSlot (), 1f).x, GetDanmage (PetsManager.GetPetSlot (), 1f).y);
								_h.effectType = HitEffectType.lightning;

								// Each enemy gets its own damage roll and crit check, so one
								// strike can deal different amounts to different enemies.
								_h.isCrit = IsCrit ();
								if (_h.isCrit) {
										_h.danmage *= 2;
								}

								_go.GetComponent<Enemys> ().Hurt (_h);
				
								effects.SpawnEffect (EffectsType.LightningAttack, _go.transform.position);
						}
				}

				if (e.ToString () == "IsGround") {
						AudioManager.OnAudioPlay ("Wood", 0.25f, 1.2f, false, 0);
				}
		}

		public override void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount)
		{
				// Ends the totem's turn only on completion of Attack2; the looping Idle2 and the
				// entry animation leave the turn unchanged.
				if (state.ToString () == "Attack2") {
						Manager.Level.OnPlayerTrun ();
				}
		}

		public override void Handle_petTurn ()
		{
				base.Handle_petTurn ();

				// Attack2 plays once on track 0 and Idle2 is queued behind it with no delay, so
				// the totem falls back to idle on its own.
				ani.state.SetAnimation (0, "Attack2", false);
				ani.state.AddAnimation (0, "Idle2", true, 0f);
		}

		public override void ToBattle ()
		{
				base.ToBattle ();

				// Uses the same queueing as the attack, so the entry animation gives way to the
				// looping idle.
				ani.state.SetAnimation (0, "PetShow", false);
				ani.state.AddAnimation (0, "Idle2", true, 0f);
		}

		public override PetInfos petInfos_CN (PetSlotType _slotType, int star)
		{
				PetInfos petInfos = new PetInfos ();
				petInfos.petName = "闪电图腾";
				petInfos.petInfos = "在你的回合开始前对所有敌方造成" + GetDanmage (_slotType, star).x.ToString ("0") + "-" + GetDanmage (_slotType, star).y.ToString ("0") + "点伤害";
				if (PetsManager.GetSlotLevel (_slotType) >= levelMax) {
						petInfos.nextInfos = "------";
				} else {
						petInfos.nextInfos = "下一级：" + GetDanmage (_slotType, star, true).x.ToString ("0") + "-" + GetDanmage (_slotType, star, true).y.ToString ("0");
				}
				return petInfos;
		}

		public override PetInfos petInfos_EN (PetSlotType _slotType, int star)
		{
				PetInfos petInfos = new PetInfos ();
				petInfos.petName = "Lightning Totem";
				petInfos.petInfos = "Make " + GetDanmage (_slotType, star).x.ToString ("0") + "-" + GetDanmage (_slotType, star).y.ToString ("0") + " damage to all enemies";
				if (PetsManager.GetSlotLevel (_slotType) >= levelMax) {
						petInfos.nextInfos = "------";
				} else {
						petInfos.nextInfos = "Next Level:" + GetDanmage (_slotType, star, true).x.ToString ("0") + "-" + GetDanmage (_slotType, star, true).y.ToString ("0");
				}
				return petInfos;
		}

		#endregion
}
