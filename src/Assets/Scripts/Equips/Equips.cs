/*
 * Equipment item component: it sets its sell price from its colour tier, adds itself to the
 * inventory when it starts in the Level scene, and equips or unequips itself on each PlayerEquips
 * whose Players character matches. Slot names come from InvertroyManager's drag state, so
 * EquipItem and RemoveItem have to run while a drag is in progress.
 */
using UnityEngine;
using System.Collections.Generic;

//装备（Resources/Equips 下的预设）
public class Equips : MonoBehaviour
{
    public EquipType equipType;
    public List<Characters> classType;
    public EquipColorType colorType;
    public string SpineName;
    public ExtraProperty propertys;
    [HideInInspector]
    public int sell;

    //宝箱里得到的装备放进背包
    void Start()
    {
        // Only in the Level scene, e.g. an item shown from a chest, does starting put the item's
        // object name into the inventory.
        if (Application.loadedLevelName == "Level")
        {
            InvertroyManager.PickItem(gameObject.name);
        }
    }

    //卖出价格按品质
    public void Init()
    {
        // Colour tier ordinal plus one, times 100: tier 2 sells for 300.
        sell = ((int)colorType + 1) * 100;
    }

    //装备到角色身上，槽位为拖入的槽；第一次装备完成装备教程
    public void EquipItem(Characters character)
    {
        foreach (PlayerEquips equips in PlayerEquipsOf(character))
        {
            // targetSlot is the cell the pointer entered (InventroySlot.Enter), so it must be set
            // when this runs.
            equips.SetEquip(this, InvertroyManager.targetSlot.gameObject.name);
        }
        // First equip ever: records the tutorial step and raises its tip once.
        if (HelpManager.HasFinishedEquip == 0)
        {
            HelpManager.HasFinishedEquip = 1;
            HelpManager.OnFinishedEquipTip();
        }
    }

    //从角色身上取下，槽位为拖出的槽
    public void RemoveItem(Characters character)
    {
        foreach (PlayerEquips equips in PlayerEquipsOf(character))
        {
            // selectSlot is the cell the drag started from (InventroySlot.Down).
            equips.RemoveEquip(this, InvertroyManager.selectSlot.gameObject.name);
        }
    }

    static List<PlayerEquips> PlayerEquipsOf(Characters character)
    {
        List<PlayerEquips> list = new List<PlayerEquips>();
        // Searches every loaded PlayerEquips on each call; an empty list makes equip and remove do
        // nothing.
        foreach (PlayerEquips equips in FindObjectsOfType<PlayerEquips>())
        {
            if (equips.GetComponent<Players>().character == character)
            {
                list.Add(equips);
            }
        }
        return list;
    }
}
