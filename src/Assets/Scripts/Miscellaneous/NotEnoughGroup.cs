/*
 * Popup telling the player a resource is short. SmallTipsManager._showNotEnough opens it with only
 * the matching icon and name shown and the background set to 0.9, or closes it with the background
 * set to 0. OkButton opens the store, passing true as the second flag only when the shortage was
 * Keys, and asks SmallTipsManager to close the popup. CloseButton only asks for the close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughGroup : MonoBehaviour
{
    public GameObject group;
    public Image backGround;
    public Text nameText;
    /// <summary>
    /// resources and nameTexts are indexed by the ResourceType value, so both lists need the same
    /// count and the enum's order.
    /// </summary>
    public List<GameObject> resources;
    public List<GameObject> nameTexts;
    private ResourceType resourceType;

    void OnEnable()
    {
        SmallTipsManager._showNotEnough += Handle_showNotEnough;
    }

    void Handle_showNotEnough(ResourceType _type, bool isOpen)
    {
        // Stored even on a close event, so OkButton reads the type from the most recent event.
        resourceType = _type;

        if (isOpen)
        {
            //显示并初始化物品
            for (int i = 0; i < resources.Count; i++)
            {
                // Only the entry at the enum's integer value is shown. A value of 2 shows
                // resources[2] and nameTexts[2], and a value at or beyond the count shows none.
                if (i == (int)_type)
                {
                    resources[i].SetActive(true);
                    nameTexts[i].SetActive(true);
                }
                else
                {
                    resources[i].SetActive(false);
                    nameTexts[i].SetActive(false);
                }
            }

            group.SetActive(true);
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.9f));
        }
        else
        {
            group.SetActive(false);
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.0f));
        }
    }

    void OnDisable()
    {
        SmallTipsManager._showNotEnough -= Handle_showNotEnough;
    }

    public void OkButton()
    {
        if (resourceType == ResourceType.Keys)
        {
            MenuManager.OnStore(true, true);
        }
        else
        {
            MenuManager.OnStore(true, false);
        }
        

        SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Keys, false);

        AudioManager.OnAudioPlay("Button01", 1.0f, 1.0f);
    }

    public void CloseButton()
    {
        SmallTipsManager.OnShowNotEnoughGroup(ResourceType.None, false);

        AudioManager.OnAudioPlay("Button01", 1.0f, 1.0f);
    }
}
