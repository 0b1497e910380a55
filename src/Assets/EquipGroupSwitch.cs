/*
 * Hides equipment slot images when a scroll starts. After a switch to an unlocked player, it spins
 * and scales the hidden slots back in. Slots are the child images gathered in Awake, excluding
 * those named "Coins" or "Sell".
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Holoville.HOTween;

public class EquipGroupSwitch : MonoBehaviour {
    public List<Image> slots;

    void Awake()
    {
        // GetComponentsInChildren also returns an Image on this object itself, and Add appends to
        // any slots already assigned in the inspector.
        Image[] tmp = GetComponentsInChildren<Image>();
        foreach(var x in tmp)
        {
            if(x.name != "Coins" && x.name != "Sell")
            {
                slots.Add(x);
            }
        }
    }

    void OnEnable()
    {
        ScrollViewManager._scrollStart += Handle_scrollStart;
        ScrollViewManager._scrollFinished += Handle_scrollFinished;
        MenuManager._playerSwitch += Handle_playerSwitch;
    }

    void Handle_playerSwitch(Players player, CharacterLocalization localization)
    {
        if (player.player.IsUnlock())
        {
            for (int i = 0; i < slots.Count; i++)
            {
                // Only slots with x scale exactly 0, as Handle_scrollStart leaves them, are
                // animated. Each starts at 180° and tweens to 0° and scale one over 0.15s.
                if (slots[i].transform.localScale.x == 0)
                {
                    slots[i].transform.eulerAngles = new Vector3(0, 0, 180);
                    HOTween.To(slots[i].transform, 0.15f, new TweenParms().Prop("eulerAngles", Vector3.zero).Prop("localScale", Vector3.one).Ease(EaseType.Linear));
                }
            }
        }    
    }

    void Handle_scrollFinished(ScrollInfos infos)
    {
        
    }

    void Handle_scrollStart()
    {
        foreach(var x in slots)
        {
            x.transform.localScale = Vector3.zero;
            // Killing the tween stops a half-finished spin-in from growing the slot again after it
            // was zeroed.
            HOTween.Kill(x.transform);
        }
    }

    void OnDisable()
    {
        ScrollViewManager._scrollStart -= Handle_scrollStart;
        ScrollViewManager._scrollFinished -= Handle_scrollFinished;
        MenuManager._playerSwitch -= Handle_playerSwitch;
    }
}
