/*
 * Shows the group and loops this object vertically on each mouse-up tip event, on target levels up
 * to 4, unless the tutorial is cancelled.
 */
using UnityEngine;

public class StartGameTip : MonoBehaviour
{
	private void OnEnable()
	{
		HelpManager._disableTip += this.Handle_disableTip;
	}

	private void Handle_disableTip(MouseType type)
	{
		if (type == MouseType.mouseUp && Manager.TargetLevel <= 4 && !SlashTools.cancelTutorial)
		{
			this.group.SetActive(true);
			base.transform.TipMoveLoop(-0.5f);
		}
	}

	private void OnDisable()
	{
		HelpManager._disableTip -= this.Handle_disableTip;
	}

	public GameObject group;
}
