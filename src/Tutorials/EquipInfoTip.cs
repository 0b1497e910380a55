/*
 * When the menu shows info for a level with id up to 4, and TargetLevel is also up to 4, it
 * disables the listed buttons, reveals the Group child and starts a bobbing loop. The first
 * mouse-down reported by HelpManager stops the loop and hides the tip.
 */
using UnityEngine;
using Holoville.HOTween;

public class EquipInfoTip : MonoBehaviour
{
    public GameObject[] buttons;

    void OnEnable()
    {
        MenuManager._levelInfo += Handle_levelInfo;
        HelpManager._disableTip += Handle_disableTip;
    }

    void Handle_disableTip(MouseType type)
    {
        if (type == MouseType.mouseDown)
        {
            HOTween.Kill(transform);
            gameObject.SetActive(false);
        }
    }

    void Handle_levelInfo(LevelInfos info)
    {
        if (info.levelID <= 4 && Manager.TargetLevel <= 4 && !SlashTools.cancelTutorial)
        {
            HelpManager.DisableButtons(buttons);
            transform.FindChild("Group").gameObject.SetActive(true);
            Hold();
        }
    }

    void OnDisable()
    {
        MenuManager._levelInfo -= Handle_levelInfo;
        HelpManager._disableTip -= Handle_disableTip;
    }

    /// <summary>
    /// Same down-and-up chain as the other tips. Each step starts from the current position, and
    /// the loop runs until HOTween.Kill.
    /// </summary>
    void Hold()
    {
        HOTween.To(transform, 1, new TweenParms().Prop("position", transform.position - new Vector3(0, 0.5f, 0)).OnStepComplete(Up));
    }

    void Up()
    {
        HOTween.To(transform, 0.35f, new TweenParms().Prop("position", transform.position + new Vector3(0, 0.5f, 0)).Delay(0.5f).OnStepComplete(Hold));
    }
}
