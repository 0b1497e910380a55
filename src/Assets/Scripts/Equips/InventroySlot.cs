/*
 * Pointer callbacks for one inventory cell. Down records this cell as the selected one in
 * InvertroyManager and greys it, Enter and Exit record the cell under the pointer, Drag shows the
 * floating item tip, and Up asks the manager to swap the two cells before clearing the selection.
 */
using UnityEngine;
using UnityEngine.UI;

//背包格子：拖动物品（和PlayerEquipSlot一样由EventTrigger调用）
public class InventroySlot : MonoBehaviour
{
    public Image star;
    Image image;
    ItemTip itemTip;

    void Awake()
    {
        image = GetComponent<Image>();
        itemTip = GameObject.Find("ItemTip").GetComponent<ItemTip>();
    }

    public void Down()
    {
        // A cell showing the "Slot" sprite holds no item, so pressing it starts no drag.
        if (image.sprite.name != "Slot")
        {
            InvertroyManager.SetSelectSlot(image, GetStar());
            image.color = Color.grey;
            MenuManager.OnTapEquip(true);
        }
    }

    public void Up()
    {
        MenuManager.OnTapEquip(false);
        // The swap runs before the selection is cleared, since it needs both the selected and the
        // target cell.
        InvertroyManager.SwitchItems();
        itemTip.Stop();
        image.color = Color.white;
        InvertroyManager.ClearSelectSlot();
    }

    public void Drag()
    {
        // Only the cell the drag started from shows the tip under the pointer.
        if (InvertroyManager.selectSlot == image)
        {
            itemTip.Play(image.sprite);
        }
        InvertroyManager.OnCloseItemInfo();
    }

    public void Enter()
    {
        InvertroyManager.SetTargetSlot(image);
    }

    public void Exit()
    {
        InvertroyManager.ClearTargetSlot();
    }

    public int GetStar()
    {
        // Star rating is saved under the cell object's name plus "Star".
        return PlayerPrefs.GetInt(gameObject.name + "Star");
    }
}
