/*
 * Static events for opening the equipment shop with a list of items and a shop name, and for
 * closing it. Each On method raises its event only when a handler is subscribed.
 */
using System.Collections.Generic;

//装备商店的事件
public static class EquipShopManager
{
    public delegate void OpenEquipShopHandler(List<EquipSellInfo> equipList, string shopName);
    public static event OpenEquipShopHandler _openEquipShop;
    public static void OnOpenEquipShop(List<EquipSellInfo> equipList, string shopName)
    {
        if (_openEquipShop != null) _openEquipShop(equipList, shopName);
    }

    public delegate void CloseEquipShopHandler();
    public static event CloseEquipShopHandler _closeEquipShop;
    public static void OnCloseEquipShop()
    {
        if (_closeEquipShop != null) _closeEquipShop();
    }
}

[System.Serializable]
public class EquipSellInfo
{
}
