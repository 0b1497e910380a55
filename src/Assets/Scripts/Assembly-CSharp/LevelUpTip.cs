/*
 * Runs the level-up tutorial when the target level is 2, the level-up flag is unset and the
 * tutorial isn't cancelled. Otherwise the object deactivates itself, and OnDisable then removes
 * its handlers. The tutorial locks every listed control and then walks a pointing hand through
 * hands 0 to 4 as MenuManager events arrive, each step enabling only the next control. The flag is
 * stored at the stats step, and the final step on selector close depends on it.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpTip : MonoBehaviour
{
	private void Start()
	{
		if (Manager.TargetLevel == 2 && HelpManager.HasFinishedLevelUp == 0 && !SlashTools.cancelTutorial)
		{
			// Invoke finds the method by its name string, so renaming DisableButtons would
			// silently stop the lockdown.
			base.Invoke("DisableButtons", 0.01f);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Buttons 4 and 17 are the only controls left usable. The indices are positions in the
	/// inspector-assigned array, so reordering that array changes which controls stay live.
	/// </summary>
	private void DisableButtons()
	{
		HelpManager.DisableButtons(this.buttons);
		this.group.SetActive(true);
		this.hands[0].SetActive(true);
		this.hands[0].transform.TipMoveLoop(-0.5f);
		this.buttons[4].GetComponent<Button>().enabled = true;
		this.buttons[17].GetComponent<Button>().enabled = true;
	}

	private void OnEnable()
	{
		MenuManager._playerSet += this.Handle_playerSet;
		MenuManager._playerInfoButtonClick += this.Handle_playerInfoButtonClick;
		MenuManager._addStats += this.Handle_addStats;
		MenuManager._playerSelector += this.Handle_playerSelector;
		MenuManager._levelInfo += this.Handle_levelInfo;
	}

	private void Handle_levelInfo(LevelInfos info)
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[4].SetActive(false);
		}
	}

	private void Handle_playerSelector(bool isOpen)
	{
		if (!SlashTools.cancelTutorial)
		{
			if (isOpen)
			{
				this.group.SetActive(false);
				base.StartCoroutine(this.DisablePlayer());
			}
			else if (HelpManager.HasFinishedLevelUp == 1)
			{
				this.hands[3].SetActive(false);
				this.hands[4].SetActive(true);
				this.hands[4].transform.TipMoveLoop(-0.5f);
				this.buttons[2].GetComponent<Button>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Yields until the end of the frame, so the collider is switched off after the rest of that
	/// frame's updates; buttons[15] must carry a Collider2D.
	/// </summary>
	private IEnumerator DisablePlayer()
	{
		yield return new WaitForEndOfFrame();
		this.buttons[15].GetComponent<Collider2D>().enabled = false;
	}

	private void Handle_addStats()
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[2].SetActive(false);
			this.hands[3].SetActive(true);
			this.hands[3].transform.TipMoveLoop_Left(0.5f);
			this.buttons[9].GetComponent<Button>().enabled = true;
			this.buttons[10].GetComponent<Button>().enabled = true;
			this.buttons[17].GetComponent<Button>().enabled = false;
			this.buttons[4].GetComponent<Button>().enabled = false;
			// Stores the flag the first time stats are added, so later visits skip this tutorial
			// in Start.
			if (HelpManager.HasFinishedLevelUp == 0)
			{
				HelpManager.HasFinishedLevelUp = 1;
			}
		}
	}

	private void Handle_playerInfoButtonClick()
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hands[1].SetActive(false);
			this.hands[2].SetActive(true);
			this.hands[2].transform.TipMoveLoop(-0.5f);
			// Button 6, enabled when the panel opened, is locked again once it has been used.
			this.buttons[6].GetComponent<Button>().enabled = false;
		}
	}

	private void Handle_playerSet(bool isOpen)
	{
		if (isOpen && !SlashTools.cancelTutorial)
		{
			this.hands[0].SetActive(false);
			this.hands[1].SetActive(true);
			this.hands[1].transform.TipMoveLoop(-0.5f);
			this.buttons[6].GetComponent<Button>().enabled = true;
		}
	}

	private void OnDisable()
	{
		MenuManager._playerSet -= this.Handle_playerSet;
		MenuManager._playerInfoButtonClick -= this.Handle_playerInfoButtonClick;
		MenuManager._addStats -= this.Handle_addStats;
		MenuManager._playerSelector -= this.Handle_playerSelector;
		MenuManager._levelInfo -= this.Handle_levelInfo;
	}

	public GameObject[] buttons;

	public GameObject[] hands;

	public GameObject group;
}
