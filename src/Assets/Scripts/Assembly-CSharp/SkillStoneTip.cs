/*
 * Runs the level 3 skill-stone tutorial when its flag is unset and the tutorial isn't cancelled,
 * and deactivates the object otherwise, which unsubscribes every handler; that is why the handlers
 * don't check the cancel flag. It shows tipHand1 at once and locks the controls 0.01 seconds
 * later. Each event then hides one hand and shows the next, from tipHand1 through tipHand6,
 * enabling the control that step needs.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class SkillStoneTip : MonoBehaviour
{
	private void Start()
	{
		if (Manager.TargetLevel == 3 && !HelpManager.HasFinishedSkillStoneTip() && !SlashTools.cancelTutorial)
		{
			this.group.SetActive(true);
			this.tipHand1.SetActive(true);
			base.Invoke("DisableButtons", 0.01f);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		MenuManager._playerSelector += this.Handle_playerSelector;
		MenuManager._playerSet += this.Handle_playerSet;
		HelpManager._playerSkillButtonClick += this.Handle_playerSkillButtonClick;
		MenuManager._skillUpgrade += this.Handle_skillUpgrade;
		HelpManager._playerSkillUpgradeClick += this.Handle_playerSkillUpgradeClick;
		MenuManager._skillUpgradeFinished += this.Handle_skillUpgradeFinished;
		MenuManager._levelInfo += this.Handle_levelInfo;
	}

	private void Handle_levelInfo(LevelInfos info)
	{
		this.tipHand6.SetActive(false);
	}

	private void Handle_skillUpgradeFinished()
	{
		// Raising these closing events also reaches this script's own handlers, which ignore
		// false, so the tutorial state doesn't move backward.
		MenuManager.OnPlayerSet(false);
		MenuManager.OnPlayerSelector(false);
		this.tipHand5.SetActive(false);
		this.campButton.enabled = false;
		this.buttons[3].GetComponent<Button>().enabled = true;
		this.tipHand6.SetActive(true);
	}

	private void Handle_playerSkillUpgradeClick()
	{
		// Enables button 17 and disables button 18 again, which Handle_skillUpgrade had enabled,
		// so only the next target stays usable.
		this.buttons[17].GetComponent<Button>().enabled = true;
		this.tipHand4.SetActive(false);
		this.tipHand5.SetActive(true);
		this.buttons[18].GetComponent<Button>().enabled = false;
		// The flag is stored here, before the upgrade finishes, so later visits skip the tip even
		// if the last steps never ran.
		HelpManager.FinishedSkillStoneTip();
	}

	private void Handle_skillUpgrade(Characters _characters, SkillType _skillType)
	{
		this.buttons[18].GetComponent<Button>().enabled = true;
		this.tipHand3.SetActive(false);
		this.tipHand4.SetActive(true);
	}

	private void Handle_playerSkillButtonClick()
	{
		this.tipHand2.SetActive(false);
		this.tipHand3.SetActive(true);
	}

	private void Handle_playerSet(bool isOpen)
	{
		if (isOpen)
		{
			this.tipHand1.SetActive(false);
			this.tipHand2.SetActive(true);
		}
	}

	private void Handle_playerSelector(bool isOpen)
	{
		if (isOpen)
		{
			this.group.SetActive(false);
			// Deferred by 0.01 seconds through Invoke, by method name.
			base.Invoke("DisablePlayer", 0.01f);
		}
	}

	private void OnDisable()
	{
		MenuManager._playerSelector -= this.Handle_playerSelector;
		MenuManager._playerSet -= this.Handle_playerSet;
		HelpManager._playerSkillButtonClick -= this.Handle_playerSkillButtonClick;
		MenuManager._skillUpgrade -= this.Handle_skillUpgrade;
		HelpManager._playerSkillUpgradeClick -= this.Handle_playerSkillUpgradeClick;
		MenuManager._skillUpgradeFinished -= this.Handle_skillUpgradeFinished;
		MenuManager._levelInfo -= this.Handle_levelInfo;
	}

	private void DisableButtons()
	{
		HelpManager.DisableButtons(this.buttons);
	}

	/// <summary>
	/// Every Player-tagged object found must have a Collider2D, otherwise setting enabled fails on
	/// the missing component.
	/// </summary>
	private void DisablePlayer()
	{
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			player.GetComponent<Collider2D>().enabled = false;
		}
	}

	public GameObject[] buttons;

	public Button campButton;

	public GameObject group;

	public GameObject tipHand1;

	public GameObject tipHand2;

	public GameObject tipHand3;

	public GameObject tipHand4;

	public GameObject tipHand5;

	public GameObject tipHand6;
}
