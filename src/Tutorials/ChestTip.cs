/*
 * In level 1 only, shows a pointing hand when the chest display finishes. Once the victory buttons
 * have appeared, it swaps to a second hand. Both hands bob through HelpManager.TipMoveLoop with an
 * offset of -0.5, and the events are subscribed only while the object is enabled.
 */
using UnityEngine;

public class ChestTip : MonoBehaviour
{
    public GameObject group;
    public GameObject hand1;
    public GameObject hand2;

    void OnEnable()
    {
        Manager.Level._showChestFinished += Handle_showChestFinished;
        Manager.Level._showVictroyButtonFinished += Handle_showVictroyButtonFinished;
    }

    void Handle_showVictroyButtonFinished()
    {
        if (Manager.TargetLevel == 1 && !SlashTools.cancelTutorial)
        {
            hand1.SetActive(false);
            hand2.SetActive(true);
            HelpManager.TipMoveLoop(hand2.transform, -0.5f);
        }
    }

    void Handle_showChestFinished()
    {
        if (Manager.TargetLevel == 1 && !SlashTools.cancelTutorial)
        {
            group.SetActive(true);
            hand1.SetActive(true);
            HelpManager.TipMoveLoop(hand1.transform, -0.5f);
        }

    }

    void OnDisable()
    {
        Manager.Level._showChestFinished -= Handle_showChestFinished;
        Manager.Level._showVictroyButtonFinished -= Handle_showVictroyButtonFinished;
    }
}
