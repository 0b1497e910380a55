/*
 * Runs the level 1 potion tutorial: it locks the listed controls, points hand1, and makes the
 * enemy untouchable. Opening the potion bag switches to hand2 moving onto the player. Using the SP
 * potion loops hand2 from the player to moveToPos, using a skill hides the hand, swaps the text
 * and restores the enemy collider, and victory hides everything.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class PotionTip : MonoBehaviour
{
	private void Start()
	{
		if (SlashTools.cancelTutorial)
		{
			// When the tutorial is cancelled, the object stays active and subscribed, and each
			// handler checks the flag itself.
			return;
		}
		if (Manager.TargetLevel == 1)
		{
			base.StartCoroutine(this.GetPlayerAndEnemy());
			HelpManager.DisableButtons(this.buttons);
			this.group.SetActive(true);
			this.hand1.SetActive(true);
			this.hand1.transform.TipMoveLoop(-0.5f);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Looks up the first Player-tagged and Enemy-tagged objects only after the frame ends, so
	/// player and enemy stay null until then, and handlers that use them need that lookup to have
	/// run.
	/// </summary>
	private IEnumerator GetPlayerAndEnemy()
	{
		yield return new WaitForEndOfFrame();
		this.player = GameObject.FindGameObjectWithTag("Player");
		this.enemy = GameObject.FindGameObjectWithTag("Enemy");
		this.enemy.GetComponent<Collider2D>().enabled = false;
	}

	private void OnEnable()
	{
		Manager.Level._openPotionBag += this.Handle_openPotionBag;
		Manager.Level._showPotionTip += this.Handle_showPotionTip;
		Manager.Level._useSpPotion += this.Handle_useSpPotion;
		Manager.Skills._useSkill += this.Handle_useSkill;
		Manager.Level._victroy += this.Handle_victroy;
	}

	private void Handle_victroy(victroyType type)
	{
		if (!SlashTools.cancelTutorial)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Handle_useSkill()
	{
		if (!SlashTools.cancelTutorial)
		{
			this.hand2.SetActive(false);
			this.text1.SetActive(false);
			this.text2.SetActive(true);
			// Re-enables the collider that GetPlayerAndEnemy turned off, so the enemy becomes
			// touchable again once a skill is used.
			this.enemy.GetComponent<Collider2D>().enabled = true;
		}
	}

	private void Handle_useSpPotion()
	{
		if (!SlashTools.cancelTutorial)
		{
			// The running tween is killed before the jump, otherwise it would keep writing the old
			// path over the new position.
			HOTween.Kill(this.hand2.transform);
			this.hand2.transform.position = this.player.transform.position;
			HOTween.To(this.hand2.transform, 2f, new TweenParms().Prop("position", this.moveToPos.transform.position).Loops(-1, LoopType.Restart));
		}
	}

	private void Handle_showPotionTip()
	{
	}

	private void Handle_openPotionBag(bool isOpen)
	{
		if (!SlashTools.cancelTutorial && isOpen)
		{
			this.hand1.SetActive(false);
			this.hand2.SetActive(true);
			HOTween.Kill(this.hand2.transform);
			HOTween.To(this.hand2.transform, 2f, new TweenParms().Prop("position", this.player.transform.position).Loops(-1, LoopType.Restart));
		}
	}

	private void OnDisable()
	{
		Manager.Level._openPotionBag -= this.Handle_openPotionBag;
		Manager.Level._showPotionTip -= this.Handle_showPotionTip;
		Manager.Level._useSpPotion -= this.Handle_useSpPotion;
		Manager.Skills._useSkill -= this.Handle_useSkill;
		Manager.Level._victroy -= this.Handle_victroy;
	}

	public GameObject[] buttons;

	private GameObject enemy;

	private GameObject player;

	public GameObject group;

	public GameObject hand1;

	public GameObject hand2;

	public GameObject moveToPos;

	public GameObject text1;

	public GameObject text2;
}
