/*
 * Toggles which currency displays are visible as menus open and close: the coins group, a
 * standalone coins display and a skill stone display. Each handler sets active states straight
 * from its event and stores nothing, so the most recent event decides what is shown. Subscriptions
 * exist only while this object is enabled.
 */
using UnityEngine;

public class CoinsGroupSwitch : MonoBehaviour {
    public GameObject coinsGroup;
    public GameObject coins;
    public GameObject skillStones;

    void OnEnable()
    {
        MenuManager._playerSet += Handle_playerSet;
        PotionManager._openPotionShop += Handle_openPotionShop;
        MenuManager._skillUpgrade += Handle_skillUpgrade;
        MenuManager._skillUpgradeFinished += Handle_skillUpgradeFinished;
        EquipShopManager._openEquipShop += Handle_openEquipShop;
        EquipShopManager._closeEquipShop += Handle_closeEquipShop;
        MenuManager._showUpgrade += Handle_showUpgrade;
        PotionManager._openPotionUpgrade += Handle_openPotionUpgrade;
    }

    /// <summary>
    /// Both branches come down to: on open, coinsGroup hidden and coins shown; on close, both
    /// hidden. Handle_showUpgrade differs, because it shows coinsGroup again on close.
    /// </summary>
    void Handle_openPotionUpgrade(bool isOpen)
    {
        if (isOpen)
        {           
            coinsGroup.SetActive(!isOpen);
            coins.SetActive(isOpen);
        }
        else
        {
            coinsGroup.SetActive(isOpen);
            coins.SetActive(isOpen);
        }
    }

    void Handle_showUpgrade(bool isOpen)
    {
        coinsGroup.SetActive(!isOpen);
        coins.SetActive(isOpen);
    }

    /// <summary>
    /// Closing the equipment shop restores the group and hides the standalone coins.
    /// </summary>
    void Handle_closeEquipShop()
    {
        coinsGroup.SetActive(true);
        coins.SetActive(false);
    }

    void Handle_openEquipShop(System.Collections.Generic.List<EquipSellInfo> equipList, string shopName)
    {
        coinsGroup.SetActive(false);
        coins.SetActive(true);
    }

    void Handle_skillUpgradeFinished()
    {
        coins.SetActive(true);
        skillStones.SetActive(false);
    }

    /// <summary>
    /// During a skill upgrade the stones display replaces coins; Handle_skillUpgradeFinished swaps
    /// them back.
    /// </summary>
    void Handle_skillUpgrade(Characters _characters, SkillType _skillType)
    {
        coins.SetActive(false);
        skillStones.SetActive(true);       
    }

    /// <summary>
    /// Only the group changes here. `coins` and `skillStones` keep whatever state earlier events
    /// left them in.
    /// </summary>
    void Handle_openPotionShop(bool open)
    {
       coinsGroup.SetActive(!open);
    }

    void Handle_playerSet(bool isOpen)
    {
        coinsGroup.SetActive(!isOpen);
        coins.SetActive(isOpen);
    }

    /// <summary>
    /// Each subscription made in OnEnable is removed here.
    /// </summary>
    void OnDisable()
    {
        MenuManager._playerSet -= Handle_playerSet;
        PotionManager._openPotionShop -= Handle_openPotionShop;
        MenuManager._skillUpgrade -= Handle_skillUpgrade;
        MenuManager._skillUpgradeFinished -= Handle_skillUpgradeFinished;
        EquipShopManager._openEquipShop -= Handle_openEquipShop;
        EquipShopManager._closeEquipShop -= Handle_closeEquipShop;
        MenuManager._showUpgrade -= Handle_showUpgrade;
        PotionManager._openPotionUpgrade -= Handle_openPotionUpgrade;
    }
}
