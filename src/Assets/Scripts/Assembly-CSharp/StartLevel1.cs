/*
 * In the Menu scene, when the target level equals levelID, locks the listed controls, shows this
 * Image and loops it as a pointer. Receiving level info for that same level hides it. When the
 * tutorial is cancelled, Start leaves the object unchanged.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class StartLevel1 : MonoBehaviour
{
	private void Start()
	{
		if (!SlashTools.cancelTutorial)
		{
			if (Manager.TargetLevel == this.levelID && Application.loadedLevelName == "Menu" && !SlashTools.cancelTutorial)
			{
				HelpManager.DisableButtons(this.buttons);
				base.GetComponent<Image>().enabled = true;
				// Yoyos each second between the current position and a point 0.5 lower and 1 back
				// along z.
				HOTween.To(base.transform, 1f, new TweenParms().Prop("position", base.transform.position - new Vector3(0f, 0.5f, 1f)).Loops(-1, LoopType.Yoyo));
			}
			else
			{
				base.gameObject.SetActive(false);
			}
		}
	}

	private void OnEnable()
	{
		MenuManager._levelInfo += this.Handle_levelInfo;
	}

	private void Handle_levelInfo(LevelInfos info)
	{
		if (info.levelID == this.levelID && !SlashTools.cancelTutorial)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		MenuManager._levelInfo -= this.Handle_levelInfo;
	}

	public GameObject[] buttons;

	public int levelID;
}
