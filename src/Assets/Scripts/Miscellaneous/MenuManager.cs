/*
 * Static event hub for the menu scene: screens raise events through the On methods and panels
 * subscribe to the matching fields. Each On method raises its event only when something is
 * subscribed, and handlers run synchronously in subscription order, so an exception in one stops
 * the later ones. Because the events are static, subscribers keep their objects referenced until
 * they unsubscribe; the shown components pair += in OnEnable with -= in OnDisable.
 */
using UnityEngine;

//菜单场景的事件
public static class MenuManager
{
    public delegate void SettingsHandler(bool isOpen);
    public static event SettingsHandler _settings;
    public static void OnSettings(bool isOpen)
    {
        if (_settings != null) _settings(isOpen);
    }

    public delegate void PlayerSelectorHandler(bool isOpen);
    public static event PlayerSelectorHandler _playerSelector;
    public static void OnPlayerSelector(bool isOpen)
    {
        if (_playerSelector != null) _playerSelector(isOpen);
    }

    public delegate void PlayerSetHandler(bool isOpen);
    public static event PlayerSetHandler _playerSet;
    public static void OnPlayerSet(bool isOpen)
    {
        if (_playerSet != null) _playerSet(isOpen);
    }

    public delegate void LevelInfoHandler(LevelInfos info);
    public static event LevelInfoHandler _levelInfo;
    public static void OnLevelInfo(LevelInfos info)
    {
        if (_levelInfo != null) _levelInfo(info);
    }

    public delegate void LevelInfoCloseHandler();
    public static event LevelInfoCloseHandler _levelInfoClose;
    public static void OnLevelInfoClose()
    {
        if (_levelInfoClose != null) _levelInfoClose();
    }

    /// <summary>
    /// SkillUpgradeSwitch listens here to learn which character the skill page is showing.
    /// </summary>
    public delegate void PlayerSwitchHandler(Players player, CharacterLocalization localization);
    public static event PlayerSwitchHandler _playerSwitch;
    public static void OnPlayerSwitch(Players player, CharacterLocalization localization)
    {
        if (_playerSwitch != null) _playerSwitch(player, localization);
    }

    /// <summary>
    /// StageManager destroys its map markers when this is raised with false.
    /// </summary>
    public delegate void DifficultyHandler(bool isOpen);
    public static event DifficultyHandler _difficulty;
    public static void OnDifficulty(bool isOpen)
    {
        if (_difficulty != null) _difficulty(isOpen);
    }

    public delegate void RefreshDataHandler(Players player);
    public static event RefreshDataHandler _refreshData;
    public static void OnRefreshData(Players player)
    {
        if (_refreshData != null) _refreshData(player);
    }

    public delegate void RefreshCountHandler();
    public static event RefreshCountHandler _refreshCount;
    public static void OnRefreshCount()
    {
        if (_refreshCount != null) _refreshCount();
    }

    public delegate void StoreHandler(bool isOpen, bool isShowKey);
    public static event StoreHandler _store;
    public static void OnStore(bool isOpen, bool isShowKey)
    {
        if (_store != null) _store(isOpen, isShowKey);
    }

    public delegate void OpenPackageHandler(int id);
    public static event OpenPackageHandler _openPackage;
    public static void OnOpenPackage(int id)
    {
        if (_openPackage != null) _openPackage(id);
    }

    public delegate void ExtraGroupHandler(bool isOpen);
    public static event ExtraGroupHandler _extraGroup;
    public static void OnExtraGroup(bool isOpen)
    {
        if (_extraGroup != null) _extraGroup(isOpen);
    }

    public delegate void PurchaseNewBiePackageHandler();
    public static event PurchaseNewBiePackageHandler _purchaseNewBiePackage;
    public static void OnPurchaseNewBiePackage()
    {
        if (_purchaseNewBiePackage != null) _purchaseNewBiePackage();
    }

    /// <summary>
    /// Raised by SkillUpgradeSwitch.SkillButton once the skill info panel is updated.
    /// </summary>
    public delegate void SkillUpgradeHandler(Characters _characters, SkillType _skillType);
    public static event SkillUpgradeHandler _skillUpgrade;
    public static void OnSkillUpgrade(Characters _characters, SkillType _skillType)
    {
        if (_skillUpgrade != null) _skillUpgrade(_characters, _skillType);
    }

    /// <summary>
    /// Raised by the skill page's close button.
    /// </summary>
    public delegate void SkillUpgradeFinishedHandler();
    public static event SkillUpgradeFinishedHandler _skillUpgradeFinished;
    public static void OnSkillUpgradeFinished()
    {
        if (_skillUpgradeFinished != null) _skillUpgradeFinished();
    }

    public delegate void ShowUpgradeHandler(bool isOpen);
    public static event ShowUpgradeHandler _showUpgrade;
    public static void OnShowUpgrade(bool isOpen)
    {
        if (_showUpgrade != null) _showUpgrade(isOpen);
    }

    public delegate void SetPlayerToBattleHandler();
    public static event SetPlayerToBattleHandler _setPlayerToBattle;
    public static void OnSetPlayerToBattle()
    {
        if (_setPlayerToBattle != null) _setPlayerToBattle();
    }

    /// <summary>
    /// UnlockPlayerButton raises this before checking the price, so it fires even when coins are
    /// short.
    /// </summary>
    public delegate void UnlockPlayerHandler(Players player);
    public static event UnlockPlayerHandler _unlockPlayer;
    public static void OnUnlockPlayer(Players player)
    {
        if (_unlockPlayer != null) _unlockPlayer(player);
    }

    /// <summary>
    /// Raised only after coins are taken and the character is unlocked.
    /// </summary>
    public delegate void UnlockPlayerFinishedHandler(Players player);
    public static event UnlockPlayerFinishedHandler _unlockPlayerFinished;
    public static void OnUnlockPlayerFinished(Players player)
    {
        if (_unlockPlayerFinished != null) _unlockPlayerFinished(player);
    }

    public delegate void ToBattleButtonHandler();
    public static event ToBattleButtonHandler _toBattleButton;
    public static void OnToBattleButtonClick()
    {
        if (_toBattleButton != null) _toBattleButton();
    }

    /// <summary>
    /// InventroySlot raises this with true when an item is pressed and with false on release.
    /// </summary>
    public delegate void TapEquipHandler(bool isDown);
    public static event TapEquipHandler _tapEquip;
    public static void OnTapEquip(bool isDown)
    {
        if (_tapEquip != null) _tapEquip(isDown);
    }

    public delegate void SellEquipHandler(int price, Vector3 pos);
    public static event SellEquipHandler _sellEquip;
    public static void OnSellEquip(int price, Vector3 pos)
    {
        if (_sellEquip != null) _sellEquip(price, pos);
    }

    public delegate void OpenChestHandler(Vector3 pos);
    public static event OpenChestHandler _openChest;
    public static void OnOpenChest(Vector3 pos)
    {
        if (_openChest != null) _openChest(pos);
    }

    public delegate void PlayerSetUpHandler(string characterName);
    public static event PlayerSetUpHandler _playerSetUp;
    public static void OnPlayerSetUp(string characterName)
    {
        if (_playerSetUp != null) _playerSetUp(characterName);
    }

    public delegate void PlayerInfoButtonClickHandler();
    public static event PlayerInfoButtonClickHandler _playerInfoButtonClick;
    public static void OnPlayerInfoButtonClick()
    {
        if (_playerInfoButtonClick != null) _playerInfoButtonClick();
    }

    public delegate void AddStatsHandler();
    public static event AddStatsHandler _addStats;
    public static void OnAddStats()
    {
        if (_addStats != null) _addStats();
    }
}
