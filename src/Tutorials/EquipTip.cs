/*
 * Drives the level-1 equipment tutorial while HasFinishedEquip is 0. After a short delay it
 * disables the listed buttons, re-enables only buttons[1], hides the sell button and shows hand1.
 * Opening the player set hides hand1. When the equip step finishes, hand2 points left and some
 * buttons are re-enabled. Opening the player selector hides the group, and closing it shows hand3,
 * which the level-info event hides. Buttons are addressed by fixed index, so the array needs that
 * order and at least 12 entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipTip : MonoBehaviour
{
    public GameObject[] buttons;
    public GameObject group;
    public GameObject hand1;
    public GameObject hand2;
    public GameObject hand3;
    public GameObject sellButton;

    void Start()
    {
        if (Manager.TargetLevel == 1 && HelpManager.HasFinishedEquip == 0 && !SlashTools.cancelTutorial)
        {
            // Invoke takes the method by name, so renaming DisableButtons would silently stop this
            // call.
            Invoke("DisableButtons", 0.01f);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void DisableButtons()
    {
        HelpManager.DisableButtons(buttons);
        group.SetActive(true);
        hand1.SetActive(true);
        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
        buttons[1].GetComponent<Button>().enabled = true;
        sellButton.SetActive(false);
    }

    void OnEnable()
    {
        MenuManager._playerSelector += Handle_playerSelector;
        MenuManager._playerSet += Handle_playerSet;
        HelpManager._finishedEquipTip += Handle_finishedEquipTip;
        MenuManager._levelInfo += Handle_levelInfo;
    }

    void Handle_levelInfo(LevelInfos info)
    {
        hand3.SetActive(false);
    }

    void Handle_finishedEquipTip()
    {
        if (!SlashTools.cancelTutorial)
        {
            hand2.SetActive(true);
            HelpManager.TipMoveLoop_Left(hand2.transform, 0.5f);
            buttons[7].GetComponent<Button>().enabled = true;
            buttons[8].GetComponent<Button>().enabled = true;
            // buttons[9] stays off until the player selector opens.
            buttons[9].GetComponent<Button>().enabled = false;
            buttons[11].GetComponent<Button>().enabled = true;
        }
    }

    void Handle_playerSet(bool isOpen)
    {
        if (isOpen && !SlashTools.cancelTutorial)
        {
            hand1.SetActive(false);
        }
    }

    void Handle_playerSelector(bool isOpen)
    {
        if (!SlashTools.cancelTutorial)
        {
            if (isOpen)
            {
                group.SetActive(false);
                // buttons[4] is switched off through its Collider2D, not a Button, so that entry
                // needs a collider.
                buttons[4].GetComponent<Collider2D>().enabled = false;
                buttons[9].GetComponent<Button>().enabled = true;
            }
            else
            {
                hand2.SetActive(false);
                hand3.SetActive(true);
                HelpManager.TipMoveLoop(hand3.transform, -0.5f);
                buttons[1].GetComponent<Button>().enabled = false;
            }
        }
    }

    void OnDisable()
    {
        MenuManager._playerSelector -= Handle_playerSelector;
        MenuManager._playerSet -= Handle_playerSet;
        HelpManager._finishedEquipTip -= Handle_finishedEquipTip;
        MenuManager._levelInfo -= Handle_levelInfo;
    }


}
