/*
 * Defines a passive pet that raises experience gain instead of attacking. On wake it publishes its
 * property value for the current slot as the shared ExpMult, and on its turn it hands control
 * straight to the player.
 */
using UnityEngine;

public class SlimeBabe : Pets
{
		#region implemented abstract members of Pets


		public override void Awake ()
		{
				base.Awake ();
				// Runs after base.Awake; the value stays in ExpMult until something clears it, and
				// the star argument passed here is 0.
				PetsManager.ExpMult.SetExpMult (GetProperty (PetsManager.GetPetSlot (), 0f));
		}

		public override void Handle_petTurn ()
		{
				base.Handle_petTurn ();

				// Has no attack animation to wait on, so the player's turn begins as soon as the
				// pet's turn does.
				Manager.Level.OnPlayerTrun ();
		}

		public override void ToBattle ()
		{
				PlayAnimation ("PetShow");

				AudioManager.OnAudioPlay ("SlimeSpawn", 0.75f, 1.5f, false, 0);
		}

		public override PetInfos petInfos_CN (PetSlotType _slotType, int star)
		{
				PetInfos petInfos = new PetInfos ();
				petInfos.petName = "史莱姆幼崽";
				// Formats with "0", which rounds the percentage to a whole number.
				petInfos.petInfos = "获得额外" + GetProperty (_slotType, star).ToString ("0") + "%的经验值";
				if (PetsManager.GetSlotLevel (_slotType) >= levelMax) {
						petInfos.nextInfos = "------";
				} else {
						petInfos.nextInfos = "下一级：" + GetProperty (_slotType, star, true).ToString ("0") + "%";
				}
				return petInfos;
		}

		public override PetInfos petInfos_EN (PetSlotType _slotType, int star)
		{
				PetInfos petInfos = new PetInfos ();
				petInfos.petName = "Slime Cubs";
				petInfos.petInfos = "Get extra " + GetProperty (_slotType, star).ToString ("0") + "% exp";
				if (PetsManager.GetSlotLevel (_slotType) >= levelMax) {
						petInfos.nextInfos = "------";
				} else {
						petInfos.nextInfos = "Next Level:" + GetProperty (_slotType, star, true).ToString ("0") + "%";
				}
				return petInfos;
		}

		#endregion
}
