/*
 * Drives one pet slot in the pet menu. RefreshData reads the slot's pet, level and star from
 * PetsManager, spawns a preview under the Pets object once, and fills the texts. CheckLock masks
 * empty slots, and CheckBattleButton hides Battle and Delete on the slot already in battle. All
 * three run on Start and on every refresh event. The buttons change PetsManager state and then
 * raise events, so other slots, the selection marker and the delete panel react.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetSlot : MonoBehaviour
{
    public PetSlotType slotType;
    public PetsType petType;
    public GameObject myPet;
    public Text text_petName;
    public Text text_petInfo;
    public Text text_nextLevel;
    public Text text_level;
    public Text text_skillStone;
    public Color[] colors;
    public GameObject battleButton;
    public GameObject lockMask;
    public GameObject deleteButton;
    private GameObject pets;

    void Start()
    {
        RefreshData();
        CheckLock();
        CheckBattleButton();
    }

    void OnEnable()
    {
        PetsManager._petToBattle += Handle_petToBattle;
        PetsManager._refreshData += Handle_refreshData;
        PetsManager._petDelete += Handle_petDelete;
    }

    void Handle_petDelete(PetSlotType _type , bool isDelete)
    {
        if (isDelete)
        {
            if (myPet && slotType == _type)
            {
                Destroy(myPet);
            }
        }
    }

    void Handle_refreshData()
    {
        RefreshData();
        CheckLock();
        CheckBattleButton();
    }

    void Handle_petToBattle()
    {
        CheckBattleButton();
    }

    void OnDisable()
    {
        PetsManager._petToBattle -= Handle_petToBattle;
        PetsManager._refreshData -= Handle_refreshData;
        PetsManager._petDelete -= Handle_petDelete;
    }

    private void RefreshData()
    {
        petType = PetsManager.GetSlotPet(slotType);
        if (petType != PetsType.None)
        {
            // The preview is built once and reused. A deletion destroys it through
            // Handle_petDelete, so the next refresh rebuilds it.
            if (myPet == null)
            {
                GameObject g = Resources.Load<GameObject>("Pets/" + petType.ToString());
                GameObject gv = (GameObject)Instantiate(g);
                gv.transform.SetParent(GameObject.Find("Pets").transform);
                gv.transform.position = transform.position + new Vector3(0, 0.8f, 0);
                myPet = gv;
            }
            PetInfos infos = myPet.GetComponent<Pets>().petInfos(slotType, PetsManager.GetSlotStar(slotType));
            text_petName.text = infos.petName;
            // The pet's colorType indexes colors, so the array needs an entry for each value used.
            text_petName.color = colors[(int)myPet.GetComponent<Pets>().colorType];
            text_petInfo.text = infos.petInfos;
            text_nextLevel.text = infos.nextInfos;
            if (PetsManager.GetSlotLevel(slotType) >= myPet.GetComponent<Pets>().levelMax)
            {
                text_level.text = "LV.Max";
            }
            else
            {
                text_level.text = "LV." + PetsManager.GetSlotLevel(slotType).ToString("00");
            }
            // The upgrade cost in skill stones is level plus star minus one, so level 5 at 3 stars
            // costs 7. UpgradeButton uses the same formula.
            text_skillStone.text = "x" + (PetsManager.GetSlotLevel(slotType) + (PetsManager.GetSlotStar(slotType) - 1)).ToString();
            // Hides the upgrade controls from level 30 on.
            if (PetsManager.GetSlotLevel(slotType) >= 30)
            {
                transform.FindChild("UpgradeGroup").gameObject.SetActive(false);
                transform.FindChild("LevelMaxText").gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("UpgradeGroup").gameObject.SetActive(true);
                transform.FindChild("LevelMaxText").gameObject.SetActive(false);
            }
            // Sets the preview's star sprite to the slot's star.
            myPet.GetComponent<Pets>().SetPetStar((PetStarType)PetsManager.GetSlotStar(slotType));
        }
    }

    private void CheckBattleButton()
    {
        if (slotType == PetsManager.GetPetSlot())
        {
            battleButton.SetActive(false);
            deleteButton.SetActive(false);
        }
        else
        {
            battleButton.SetActive(true);
            deleteButton.SetActive(true);
        }
    }

    private void CheckLock()
    {
        // Reads the petType cached by RefreshData, so it must run after it, as Start and
        // Handle_refreshData do.
        if (petType == PetsType.None)
        {
            lockMask.SetActive(true);
        }
        else
        {
            lockMask.SetActive(false);
        }
    }

    public void UpgradeButton()
    {
        int cost = PetsManager.GetSlotLevel(slotType) + (PetsManager.GetSlotStar(slotType) - 1);
        if (PlayerData.MySkillStone >= cost)
        {
            // The level rises before RefreshData, so the texts and the next cost show the new
            // level.
            PetsManager.SlotLevelUp(slotType);
            PlayerData.SaveSkillStone(0, cost);
            RefreshData();
            PetLevelUpEffectPlay();
            AudioManager.OnAudioPlay("PetLevelUp", 1f, 2f);
            myPet.GetComponent<Pets>().ToBattle();
        }
        else
        {
            SmallTipsManager.OnShowNotEnoughGroup(ResourceType.SkillStone, true);
        }
    }

    public void BattleButton()
    {
        // All three values are stored before OnPetToBattle, because its listeners, this class and
        // PetSelectLine, read them when it fires.
        PetsManager.SetPetSlot(slotType);
        PetsManager.SetPetStar(PetsManager.GetSlotStar(slotType));
        PetsManager.SetTargetPet(petType);
        PetsManager.OnPetToBattle();
        myPet.GetComponent<Pets>().ToBattle();
        AudioManager.OnAudioPlay("Button01" , 1f, 0.75f);
    }

    public void DeleteButton()
    {
        // Only opens the confirmation; PetDeleteGroup performs the deletion.
        PetsManager.OnPetDelete(slotType, false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f);
    }

    private void PetLevelUpEffectPlay()
    {
        GameObject g = GameObject.Find("PetLevelUpEffect");
        // Moves the shared effect to the pet in x and y, keeping the effect's own z.
        g.transform.position = new Vector3(myPet.transform.position.x, myPet.transform.position.y, g.transform.position.z);
        g.GetComponent<ParticleSystem>().Play();
    }
}
