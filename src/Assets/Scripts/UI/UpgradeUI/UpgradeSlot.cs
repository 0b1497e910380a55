/*
 * Marks an upgrade slot as valid or invalid. When InvertroyManager raises _select, the slot turns
 * red if the selected item's star sprite is "6", or if slots are already filled and the selection
 * differs in name or star from the target. Enter registers only non-red slots as the target, and
 * _finished turns the slot white again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UpgradeSlot : MonoBehaviour 
{

    private Image mySprite;

	void Awake()
    {
        mySprite = GetComponent<Image>();
    }

    public void Enter()
    {
        if (mySprite.color != Color.red)
            InvertroyManager.SetTargetSlot(GetComponent<Image>());
    }

    public void Exit()
    {
        InvertroyManager.ClearTargetSlot();
    }

    void OnEnable()
    {
        InvertroyManager._select += Handle_select;
        InvertroyManager._finished += Handle_finished;
    }

    void OnDisable()
    {
        InvertroyManager._select -= Handle_select;
        InvertroyManager._finished -= Handle_finished;
    }

    void Handle_finished()
    {
        mySprite.color = Color.white;
    }

    void Handle_select()
    {
        InventroySlot invenSlot = InvertroyManager.selectSlot.GetComponent<InventroySlot>();
        if (invenSlot)
            if (invenSlot.star.sprite.name == "6")
            {
                mySprite.color = Color.red;
            }
        if (InvertroyManager.upgradeSlots.Count > 0)
        {
            // Once one gear is placed, further gears must match both its prefab name and its star
            // level.
            if (InvertroyManager.selectSlot.sprite.name != InvertroyManager.targetName || InvertroyManager.selectSlot.GetComponent<InventroySlot>().star.sprite.name != InvertroyManager.targetStar.ToString())
            {
                mySprite.color = Color.red;
            }
        }
    }


}
