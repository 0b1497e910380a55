/*
 * On level 4, once a player has been unlocked, opening the player selector shows the hand, loops
 * this object toward the to transform every 2 seconds and soon disables the warrior's collider.
 * Sending a player to battle hides the object, which also unsubscribes it.
 */
using Holoville.HOTween;
using UnityEngine;

public class PlayerToBattleTip : MonoBehaviour
{
	private void OnEnable()
	{
		MenuManager._playerSelector += this.Handle_playerSelector;
		MenuManager._setPlayerToBattle += this.Handle_setPlayerToBattle;
	}

	private void Handle_setPlayerToBattle()
	{
		base.gameObject.SetActive(false);
	}

	private void Handle_playerSelector(bool isOpen)
	{
		if (isOpen && Manager.TargetLevel == 4 && HelpManager.HasUnlockPlayer == 1)
		{
			this.hand.SetActive(true);
			// The old tween is killed first, so reopening the selector doesn't stack loops;
			// Restart snaps the object back to its start on each cycle.
			HOTween.Kill(base.transform);
			HOTween.To(base.transform, 2f, new TweenParms().Prop("position", this.to.position).Loops(-1, LoopType.Restart));
			base.Invoke("DisableWarrior", 0.02f);
		}
	}

	private void OnDisable()
	{
		MenuManager._playerSelector -= this.Handle_playerSelector;
		MenuManager._setPlayerToBattle -= this.Handle_setPlayerToBattle;
	}

	private void DisableWarrior()
	{
		if (this.warrior)
		{
			this.warrior.GetComponent<Collider2D>().enabled = false;
		}
	}

	public GameObject hand;

	public Transform to;

	public GameObject warrior;
}
