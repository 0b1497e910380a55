/*
 * Shows a confirmation panel for deleting a pet. PetSlot.DeleteButton raises the delete event with
 * isDelete false, which opens this panel for that slot. OkButton then deletes the slot's pet and
 * raises the event again with true, so the slot destroys its preview. While the panel is open, the
 * Pets object that holds the slot previews is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetDeleteGroup : MonoBehaviour
{
    public Image backGround;
    public GameObject group;
    private PetSlotType slotType;
    private GameObject pets;

    void Awake()
    {
        pets = GameObject.Find("Pets");
    }

    void OnEnable()
    {
        PetsManager._petDelete += Handle_petDelete;
    }

    void Handle_petDelete(PetSlotType _type , bool isDelete)
    {
        if (!isDelete)
        {
            slotType = _type;
            group.SetActive(true);
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
            pets.SetActive(false);
        }
    }

    void OnDisable()
    {
        PetsManager._petDelete -= Handle_petDelete;
    }

    public void CloseButton()
    {
        group.SetActive(false);
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0));
        AudioManager.OnAudioPlay("Button01", 1f, 1f);
        pets.SetActive(true);
    }

    public void OkButton()
    {
        // Deletion runs before the true event and the data refresh, so the slots rebuild from the
        // updated state.
        PetsManager.DeletePet(slotType);
        PetsManager.OnPetDelete(slotType, true);
        CloseButton();
        PetsManager.OnRefreshData();
        AudioManager.OnAudioPlay("Button01", 1f, 1f);
    }
}
