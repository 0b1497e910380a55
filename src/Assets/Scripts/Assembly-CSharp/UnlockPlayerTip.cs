/*
 * Runs the level 4 player-unlock tutorial when the unlock flag is unset and the tutorial isn't
 * cancelled, and deactivates the object otherwise, which unsubscribes it. It locks the listed
 * controls and then moves a pointing hand through hands 0 to 5 as menu and scroll events arrive:
 * open player set, scroll right, unlock, unlock finished, then send to battle and close the
 * selector. The unlock flag is stored when the unlock finishes, and from then on the selector
 * handlers take their second branch. The hands and buttons arrays are indexed by position, so
 * their inspector order must match these steps.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class UnlockPlayerTip : MonoBehaviour
{
	private void Start()
	{
		if (Manager.TargetLevel == 4 && HelpManager.HasUnlockPlayer == 0 && !SlashTools.cancelTutorial)
		{
			// A separate PlayerPrefs flag makes the PlayerData.SaveCoins(2000, 0) call happen at
			// most once, even if the tutorial restarts.
			if (PlayerPrefs.GetInt("GetUnlockPlayerCoins") == 0)
			{
				PlayerData.SaveCoins(2000, 0);
				PlayerPrefs.SetInt("GetUnlockPlayerCoins", 1);
			}
			base.Invoke("DisableButtons", 0.01f);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void DisableButtons()
	{
		HelpManager.DisableButtons(this.buttons);
		this.group.SetActive(true);
		this.hands[0].SetActive(true);
		this.hands[0].transform.TipMoveLoop(-0.5f);
		// Buttons 6 and 20 are the only controls left usable at the first step.
		this.buttons[6].GetComponent<Button>().enabled = true;
		this.buttons[20].GetComponent<Button>().enabled = true;
	}

	private void OnEnable()
	{
		MenuManager._playerSelector += this.Handle_playerSelector;
		MenuManager._playerSet += this.Handle_playerSet;
		ScrollViewManager._moveRight += this.Handle_moveRight;
		MenuManager._unlockPlayer += this.Handle_unlockPlayer;
		MenuManager._unlockPlayerFinished += this.Handle_unlockPlayerFinished;
		MenuManager._setPlayerToBattle += this.Handle_setPlayerToBattle;
		MenuManager._levelInfo += this.Handle_levelInfo;
	}

	private void Handle_levelInfo(LevelInfos info)
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[5].SetActive(false);
		}
	}

	private void Handle_setPlayerToBattle()
	{
		if (!SlashTools.cancelTutorial)
		{
			// TipMoveLoop_Left skips a transform that is already tweening, so the old loop is
			// killed first to restart hand 4 from its current position.
			HOTween.Kill(this.hands[4].transform);
			this.hands[4].SetActive(true);
			this.hands[4].transform.TipMoveLoop_Left(0.5f);
			this.buttons[13].GetComponent<Button>().enabled = true;
		}
	}

	private void Handle_unlockPlayerFinished(Players player)
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[3].SetActive(false);
			this.hands[4].SetActive(true);
			this.hands[4].transform.TipMoveLoop_Left(0.5f);
			this.buttons[12].GetComponent<Button>().enabled = true;
			// Storing the flag switches Handle_playerSelector to its post-unlock branch and makes
			// later visits skip this tutorial.
			if (HelpManager.HasUnlockPlayer == 0)
			{
				HelpManager.HasUnlockPlayer = 1;
			}
		}
	}

	private void Handle_unlockPlayer(Players player)
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[2].SetActive(false);
			this.hands[3].SetActive(true);
			this.hands[3].transform.TipMoveLoop(0.5f);
		}
	}

	private void Handle_moveRight()
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[1].SetActive(false);
			this.hands[2].SetActive(true);
			this.hands[2].transform.TipMoveLoop(0.5f);
			// Button 18, enabled when the panel opened, is locked again once the scroll has
			// happened.
			this.buttons[18].GetComponent<Button>().enabled = false;
		}
	}

	private void Handle_playerSet(bool isOpen)
	{
		if (!SlashTools.cancelTutorial && isOpen)
		{
			this.buttons[18].GetComponent<Button>().enabled = true;
			this.hands[0].SetActive(false);
			this.hands[1].SetActive(true);
			this.hands[1].transform.TipMoveLoop(-0.5f);
		}
	}

	private void Handle_playerSelector(bool isOpen)
	{
		if (!SlashTools.cancelTutorial)
		{
			if (isOpen)
			{
				// Before the unlock, opening the selector hides the tutorial group and disables
				// the collider at buttons[15] after the frame ends. After the unlock, it hides
				// hand 4 and locks button 20.
				if (HelpManager.HasUnlockPlayer == 0)
				{
					this.group.SetActive(false);
					base.StartCoroutine(this.DisablePlayer());
				}
				else
				{
					this.hands[4].SetActive(false);
					this.buttons[20].GetComponent<Button>().enabled = false;
				}
			}
			else if (HelpManager.HasUnlockPlayer == 1)
			{
				// After the unlock, closing the selector moves the pointer to hand 5, unlocks
				// button 4 and relocks button 6.
				this.buttons[4].GetComponent<Button>().enabled = true;
				this.buttons[6].GetComponent<Button>().enabled = false;
				this.hands[4].SetActive(false);
				this.hands[5].SetActive(true);
				this.hands[5].transform.TipMoveLoop(-0.5f);
			}
		}
	}

	/// <summary>
	/// Yields until the end of the frame so the disable comes after the rest of that frame's
	/// updates; buttons[15] must carry a Collider2D.
	/// </summary>
	private IEnumerator DisablePlayer()
	{
		yield return new WaitForEndOfFrame();
		this.buttons[15].GetComponent<Collider2D>().enabled = false;
	}

	private void OnDisable()
	{
		MenuManager._playerSelector -= this.Handle_playerSelector;
		MenuManager._playerSet -= this.Handle_playerSet;
		ScrollViewManager._moveRight -= this.Handle_moveRight;
		MenuManager._unlockPlayer -= this.Handle_unlockPlayer;
		MenuManager._unlockPlayerFinished -= this.Handle_unlockPlayerFinished;
		MenuManager._setPlayerToBattle -= this.Handle_setPlayerToBattle;
		MenuManager._levelInfo -= this.Handle_levelInfo;
	}

	public GameObject[] buttons;

	public GameObject group;

	public GameObject[] hands;
}
