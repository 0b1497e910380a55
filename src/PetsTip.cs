/*
 * Runs the first-time pet tutorial while enabled. If the free pet is still unclaimed, it shows the
 * first tip and disables closing. Closing the egg shows a pointer and locks the random and upgrade
 * buttons; sending a pet to battle unlocks everything and records the tip as done. The handlers
 * are attached in OnEnable and detached in OnDisable so that they never stack.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetsTip : MonoBehaviour
{
		public Button closeButton;
		public Button randomPetButton;
		public Button upgradeButton;

		public GameObject tip1;
		public GameObject tipHand2;

		void OnEnable ()
		{

				if (!PetsManager.GetFreePet ()) {
						tip1.SetActive (true);
						closeButton.enabled = false;
				}

				PetsManager._showEgg += Handle_showEgg;
				PetsManager._petToBattle += Handle_petToBattle;
		}

		void Handle_petToBattle ()
		{
				if (!PetsManager.HasFinishedPetTip ()) {
						tipHand2.SetActive (false);
						randomPetButton.enabled = true;
						upgradeButton.enabled = true;
						closeButton.enabled = true;
						PetsManager.FinishedPetTip ();
				}
		}

		void Handle_showEgg (bool isOpen)
		{
				if (isOpen) {
						tip1.SetActive (false);
				} else {
						if (!PetsManager.HasFinishedPetTip ()) {
								tipHand2.SetActive (true);
								randomPetButton.enabled = false;
								upgradeButton.enabled = false;
						}
				}
		}

		void OnDisable ()
		{
				PetsManager._showEgg -= Handle_showEgg;
				PetsManager._petToBattle -= Handle_petToBattle;
		}
}
