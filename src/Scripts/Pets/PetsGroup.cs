/*
 * Controls the pet menu panel and the egg purchase. The open-group event shows or hides the group
 * with a background fade and triggers a slot refresh, and the show-egg event opens the egg view.
 * The store and not-enough events toggle the Pets preview object only while the group is visible.
 * GetPetButton chooses the free or paid path from PetsManager.GetFreePet, and OnEnable shows the
 * matching button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetsGroup : MonoBehaviour
{
    public GameObject getPet;
    public Image backGround;
    public Image shopBackGround;
    private GameObject pets;
    public GameObject freeGet;
    public GameObject paidGet;
    public GameObject group;
    public PetsGroup()
        : base()
    {

    }
    void Awake()
    {
        pets = GameObject.Find("Pets");
    }

    void OnEnable()
    {
        PetsManager._showEgg += Handle_showEgg;
        PetsManager._openPetGroup += Handle_openPetGroup;
        SmallTipsManager._showNotEnough += Handle_showNotEnough;
        MenuManager._store += Handle_store;
        // Once PetEgg has recorded the free pet, GetFreePet is true and the paid button replaces
        // the free one.
        if (PetsManager.GetFreePet())
        {
            paidGet.SetActive(true);
            freeGet.SetActive(false);
        }
        else
        {
            paidGet.SetActive(false);
            freeGet.SetActive(true);
        }
    }

    void Handle_store(bool isOpen, bool isShowKey)
    {
        // Restores the previews after the store closes, but only while the pet group is the panel
        // showing.
        if (!isOpen && group.activeSelf)
        {
            pets.SetActive(true);
        }
    }

    void Handle_showNotEnough(ResourceType _type , bool isOpen)
    {
        if (isOpen)
        {
            if (group.activeSelf)
            {
                pets.SetActive(false);
            }
        }
        else
        {
            // On closing, the previews come back only for ResourceType.None.
            if (_type == ResourceType.None && group.activeSelf)
            {
                pets.SetActive(true);
            }
        }
        
    }

    void Handle_openPetGroup(bool isOpen)
    {
        if (isOpen)
        {
            group.SetActive(true);
            StartCoroutine(SlashTools.BackGroundSwitch(shopBackGround, 0.75f));
             // The group is activated first, so any PetSlot under it has subscribed in OnEnable
             // before the refresh event fires.
             PetsManager.OnRefreshData();
        }
        else
        {
            group.SetActive(false);
            StartCoroutine(SlashTools.BackGroundSwitch(shopBackGround, 0));
            PetSlot[] tempSlots =  GetComponentsInChildren<PetSlot>();
        }
    }

    void Handle_showEgg(bool isOpen)
    {
        if (isOpen)
        {
            getPet.SetActive(true);
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.9f));
        }
        else
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0));
        }
    }

    void OnDisable()
    {
        PetsManager._showEgg -= Handle_showEgg;
        PetsManager._openPetGroup -= Handle_openPetGroup;
        SmallTipsManager._showNotEnough -= Handle_showNotEnough;
        MenuManager._store -= Handle_store;
    }

    public void GetPetButton()
    {
        if (PetsManager.GetFreePet())
        {
            // The paid path needs an empty slot and 5 keys. On success the egg opens and 5 is
            // passed to PlayerData.SaveKeys.
            if (PetsManager.GetEmptySlot() == PetSlotType.None)
            {
                SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughPetSlot);
            }
            else
            {
                if (PlayerData.MyKeys >= 5)
                {
                    PetsManager.OnShowEgg(true);
                    PlayerData.SaveKeys(0, 5);
                    AudioManager.OnAudioPlay("TargetSelect", 1f, 1f);
                }
                else
                {
                    SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Keys, true);
                }
            }
        }
        else
        {
            // The free path opens the egg at no cost and switches to the paid button at once.
            // PetEgg records the claim only when the pet is taken.
            PetsManager.OnShowEgg(true);
            freeGet.SetActive(false);
            paidGet.SetActive(true);
            AudioManager.OnAudioPlay("TargetSelect", 1f, 1f);
        }
    }

    public void OpenButton()
    {
        PetsManager.OnOpenPetGroup(true);
    }

    public void CloseButton()
    {
        // This event also makes every Pets instance destroy itself and makes PetCreator respawn
        // the chosen pet.
        PetsManager.OnOpenPetGroup(false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f);
    }
}
