/*
 * While the equip tutorial is unfinished, locks the scrollbar and, after a short delay, slides
 * this hand from the start slot to the weapon slot in an endless restarting loop. The first equip
 * tap-down stops the tween and hides the hand.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class EquipTipHand : MonoBehaviour
{
    public GameObject startSlot;
    public GameObject weaponSlot;
    public GameObject hand;
    public GameObject scrollBar;

    void Start()
    {
        if (HelpManager.HasFinishedEquip == 0 && !SlashTools.cancelTutorial)
        {
            // The method is invoked by the name "TipHand".
            Invoke("TipHand", 0.01f);
            hand.SetActive(true);
            // The slot positions are read once in TipHand, so locking the scrollbar keeps the hand
            // pointing at the right slots.
            scrollBar.GetComponent<Scrollbar>().enabled = false;
        }
    }

    void OnEnable()
    {
        MenuManager._tapEquip += Handle_tapEquip;
    }

    void Handle_tapEquip(bool isDown)
    {
        if (isDown && !SlashTools.cancelTutorial)
        {
            // Kill first so the endless tween stops along with the object.
            HOTween.Kill(transform);
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        MenuManager._tapEquip -= Handle_tapEquip;
    }

    void TipHand()
    {
        if (!SlashTools.cancelTutorial)
        {
            transform.position = startSlot.transform.position;
        
            HOTween.To(transform, 2f, new TweenParms()
                .Prop("position", weaponSlot.transform.position)
                .Loops(-1, LoopType.Restart));
        }
    }
}
