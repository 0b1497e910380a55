/*
 * Keeps the tutorial-progress flags in PlayerPrefs, relays tutorial events to whichever tip
 * scripts are subscribed, and provides the control lockdown and looping pointer tweens those tips
 * share. A tip usually calls DisableButtons on its whole control list, re-enables the one control
 * it points at, and animates a hand with TipMoveLoop. Every flag reads as 0 or false until it is
 * first set, and it persists between sessions.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public static class HelpManager
{
	public static bool isCharacterInfoTip;

	public static event HelpManager.DisableTip _disableTip;

	public static event HelpManager.PlayerSkillButtonClick _playerSkillButtonClick;

	public static event HelpManager.PlayerSkillUpgradeClick _playerSkillUpgradeClick;

	public static event HelpManager.FinishedEquipTip _finishedEquipTip;

	/// <summary>
	/// A missing key reads as 0, so this stays false until FinishAutoAttackTip has run once.
	/// </summary>
	public static bool HasFinishedAutoAttackTip()
	{
		return PlayerPrefs.GetInt("HasFinishedAutoAttackTip") != 0;
	}

	public static void FinishAutoAttackTip()
	{
		PlayerPrefs.SetInt("HasFinishedAutoAttackTip", 1);
	}

	public static bool HasFinishedSkillStoneTip()
	{
		return PlayerPrefs.GetInt("HasFinishedSkillStoneTip") != 0;
	}

	public static void FinishedSkillStoneTip()
	{
		PlayerPrefs.SetInt("HasFinishedSkillStoneTip", 1);
	}

	/// <summary>
	/// Reads 0 until first assigned. The setter ignores the assigned value and always stores 1, so
	/// assigning 0 does not clear the flag; the two properties below behave the same way.
	/// </summary>
	public static int HasFinishedEquip
	{
		get
		{
			return PlayerPrefs.GetInt("HasFinishedEquip");
		}
		set
		{
			PlayerPrefs.SetInt("HasFinishedEquip", 1);
		}
	}

	public static int HasFinishedLevelUp
	{
		get
		{
			return PlayerPrefs.GetInt("HasFinishedLevelUp");
		}
		set
		{
			PlayerPrefs.SetInt("HasFinishedLevelUp", 1);
		}
	}

	public static int HasUnlockPlayer
	{
		get
		{
			return PlayerPrefs.GetInt("HasUnlockPlayer");
		}
		set
		{
			PlayerPrefs.SetInt("HasUnlockPlayer", 1);
		}
	}

	/// <summary>
	/// Each raiser calls every subscribed handler and does nothing when no handler is subscribed,
	/// because the event field is null then.
	/// </summary>
	public static void OnDisableTip(MouseType type)
	{
		if (HelpManager._disableTip != null)
		{
			HelpManager._disableTip(type);
		}
	}

	public static void OnPlayerSkillButtonClick()
	{
		if (HelpManager._playerSkillButtonClick != null)
		{
			HelpManager._playerSkillButtonClick();
		}
	}

	public static void OnPlayerSkillUpgradeClick()
	{
		if (HelpManager._playerSkillUpgradeClick != null)
		{
			HelpManager._playerSkillUpgradeClick();
		}
	}

	public static void OnFinishedEquipTip()
	{
		if (HelpManager._finishedEquipTip != null)
		{
			HelpManager._finishedEquipTip();
		}
	}

	/// <summary>
	/// Turns off each Button, Collider2D, Toggle, ScrollRect and 3D Collider found on each listed
	/// object, while the objects stay active and visible. Nothing here turns them back on; tips
	/// re-enable single controls by indexing the same array.
	/// </summary>
	public static void DisableButtons(GameObject[] buttons)
	{
		foreach (GameObject gameObject in buttons)
		{
			Button button = gameObject.GetComponent<Button>();
			if (button)
			{
				button.enabled = false;
			}
			Collider2D collider2D = gameObject.GetComponent<Collider2D>();
			if (collider2D)
			{
				collider2D.enabled = false;
			}
			Toggle toggle = gameObject.GetComponent<Toggle>();
			if (toggle)
			{
				toggle.enabled = false;
			}
			ScrollRect scrollRect = gameObject.GetComponent<ScrollRect>();
			if (scrollRect)
			{
				scrollRect.enabled = false;
			}
			Collider collider = gameObject.GetComponent<Collider>();
			if (collider)
			{
				collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// Extension method that loops a pointer forever, easing for one second each way between the
	/// world position at call time and that position shifted by distance on y. A transform that is
	/// already tweening is left untouched, so repeated calls don't stack; kill the old tween first
	/// to restart it. Example: at y 2 with distance -0.5, it moves between 2 and 1.5.
	/// </summary>
	public static void TipMoveLoop(this Transform target, float distance)
	{
		if (!HOTween.IsTweening(target))
		{
			HOTween.To(target.transform, 1f, new TweenParms().Prop("position", target.transform.position + new Vector3(0f, distance, 0f)).Loops(-1, LoopType.Yoyo));
		}
	}

	/// <summary>
	/// Same loop as TipMoveLoop, but the offset is along x.
	/// </summary>
	public static void TipMoveLoop_Left(this Transform target, float distance)
	{
		if (!HOTween.IsTweening(target))
		{
			HOTween.To(target.transform, 1f, new TweenParms().Prop("position", target.transform.position + new Vector3(distance, 0f, 0f)).Loops(-1, LoopType.Yoyo));
		}
	}

	public delegate void DisableTip(MouseType type);

	public delegate void FinishedEquipTip();

	public delegate void PlayerSkillButtonClick();

	public delegate void PlayerSkillUpgradeClick();
}
