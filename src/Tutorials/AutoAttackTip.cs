/*
 * Runs the auto-attack tutorial on Android in level 5 of the "Level" scene, when it is neither
 * finished nor cancelled. It shows the tip, blocks touches on player characters and disables the
 * settings and potion buttons. When the level reports auto fight switched on, it restores player
 * colliders and the settings button, locks the auto toggle, hides the tip and records it as
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoAttackTip : MonoBehaviour
{
    public GameObject group;
    public GameObject tipHand;
    public Button settingButton;
    public Button posionButton;
    public Toggle autoAttackButton;

    void Start()
    {
        if (Manager.levelId == 5 && !SlashTools.cancelTutorial && !HelpManager.HasFinishedAutoAttackTip() && Application.loadedLevelName == "Level" && Application.platform == RuntimePlatform.Android)
        {
            group.SetActive(true);
            tipHand.SetActive(true);
            SwitchPlayerCollider(false);
            settingButton.enabled = false;
            posionButton.enabled = false;
        }
        else
        {
            // OnEnable already ran before Start, so deactivating here triggers OnDisable, which
            // removes the auto-fight subscription.
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        Manager.Level._autoFight += Handle_autoFight;
    }

    void Handle_autoFight(bool isAuto)
    {
        if (isAuto && !SlashTools.cancelTutorial && !HelpManager.HasFinishedAutoAttackTip())
        {
            autoAttackButton.enabled = false;
            SwitchPlayerCollider(true);
            settingButton.enabled = true;
            group.SetActive(false);
            tipHand.SetActive(false);
            HelpManager.FinishAutoAttackTip();
        }
    }

    void OnDisable()
    {
        Manager.Level._autoFight -= Handle_autoFight;
    }

    void SwitchPlayerCollider(bool isEnable)
    {
        // Toggles the Collider2D of every Player-tagged object, so each one must have one.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in gameObjects)
        {
            player.GetComponent<Collider2D>().enabled = isEnable;
        }
    }

}
