/*
 * Runs the gear upgrade panel. OnEnable subscribes to InvertroyManager and MenuManager events:
 * _canUpgrade shows the price and upgrade button, _showResetButton shows the reset button and stat
 * preview, and _showUpgrade slides the panel and inventory in or out. UpgradeButton spends keys
 * when the target's star is 5 or more, and coins otherwise. UpgradeAnimation then merges the slots
 * on screen, and FinishedButton restores them and calls InvertroyManager.UpgradeGear.
 * Handle_canUpgrade sets upgradePrice and UpgradeButton reads it; UpgradeAnimation fills
 * slotStartPoses, and FinishedButton and CloseButton read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine.UI;

public class UpgradeGroup : MonoBehaviour 
{
    public GameObject upgradeButton;
    public GameObject resetButton;
    public GameObject finishedButton;
    public GameObject closeButton;
    public GameObject threeGearsText;
    public GameObject upgradeTipText;
    public GameObject finishedTipText;
    public Text priceText;
    /// <summary>
    /// World position captured in Start; the closing tween in Handle_showUpgrade moves the panel
    /// back here.
    /// </summary>
    private Vector3 startPos;
    public List<GameObject> upgradeSlots;
    /// <summary>
    /// UpgradeAnimation appends the world positions of the first three slots to this list, and the
    /// restore loops read it by slot index.
    /// </summary>
    public List<Vector3> slotStartPoses;
    public ParticleSystem effect;
    public GameObject inventroyGroup;
    private Vector3 inventroyStartPos;
    public Image backGround;
    public Image backGround02;
    /// <summary>
    /// Cost of the pending upgrade, in keys when InvertroyManager.targetStar is 5 or more and in
    /// coins otherwise; Handle_canUpgrade sets it.
    /// </summary>
    private int upgradePrice;

    public GameObject upgradeInfoGroup;
    public Text upgradeInfos;
    public Text upgradeNameText;
    public GameObject gearInfoGroup;
    public Text gearInfos;
    public Text gearNameText;
    /// <summary>
    /// Indexed in GetGearInfos by colour type, None through Red mapping to 0 through 5, so it needs
    /// at least six entries.
    /// </summary>
    public Color[] nameColors;
    public GameObject howToUpgrade;
    public GameObject coinIcon;
    public GameObject keyIcon;

    void Awake()
    {
        // Buttons and info panels stay hidden until InvertroyManager events report a selection
        // that can be upgraded or reset.
        upgradeButton.SetActive(false);
        resetButton.SetActive(false);
        upgradeInfoGroup.SetActive(false);
        gearInfoGroup.SetActive(false);
    }

    void Start()
    {
        startPos = transform.position;
        inventroyStartPos = inventroyGroup.transform.position;
    }

    #region Upgrade functions

    /// <summary>
    /// Empties the manager's upgrade slots and returns the panel to its "three gears" prompt state.
    /// </summary>
    public void ResetButton()
    {
        InvertroyManager.ResetUpgradeSlots();
        resetButton.SetActive(false);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
        upgradeInfoGroup.SetActive(false);
        gearInfoGroup.SetActive(false);
        threeGearsText.SetActive(true);
        upgradeTipText.SetActive(false);
        finishedTipText.SetActive(false);
    }

    /// <summary>
    /// Uses the same targetStar &gt;= 5 test as Handle_canUpgrade, so the currency checked matches
    /// the units stored in upgradePrice. If the player has too little, only the not-enough tip is
    /// shown and the panel is left unchanged.
    /// </summary>
    public void UpgradeButton()
    {
        if (InvertroyManager.targetStar >= 5)
        {
            if (upgradePrice <= PlayerData.MyKeys)
            {
                upgradeButton.SetActive(false);
                resetButton.SetActive(false);
                StartCoroutine(UpgradeAnimation());
                AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
                // Passes upgradePrice to PlayerData.SaveKeys; the coin branch does the same with
                // SaveCoins.
                PlayerData.SaveKeys(0, upgradePrice);
                upgradeInfoGroup.SetActive(false);
                gearInfoGroup.SetActive(false);
            }
            else
            {
                SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Keys, true);
            }
        }
        else
        {
            if (upgradePrice <= PlayerData.MyCoins)
            {
                upgradeButton.SetActive(false);
                resetButton.SetActive(false);
                StartCoroutine(UpgradeAnimation());
                AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
                PlayerData.SaveCoins(0, upgradePrice);
                upgradeInfoGroup.SetActive(false);
                gearInfoGroup.SetActive(false);
            }
            else
            {
                SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
            }
        }
    }

    public void OpenButton()
    {
        // The panel itself moves in Handle_showUpgrade, which is subscribed to
        // MenuManager._showUpgrade.
        MenuManager.OnShowUpgrade(true);
    }

    public void CloseButton()
    {
        AudioManager.OnAudioPlay("BagClose", 1, 1, false, 0);
        MenuManager.OnShowUpgrade(false);
        // Positions are restored only once UpgradeAnimation has recorded some. Every slot's frame
        // sprite is reset to "Upgrade" and its star sprite to "0".
        for (int i = 0; i < upgradeSlots.Count; i++)
        {
            if (slotStartPoses.Count > 0)
            {
                upgradeSlots[i].transform.position = slotStartPoses[i];
            }
            SlashTools.SetSprite(upgradeSlots[i].GetComponent<Image>(), "Upgrade");
            SlashTools.SetSprite(upgradeSlots[i].transform.FindChild("Star").GetComponent<Image>(), "0");
        }
        resetButton.SetActive(false);
        upgradeButton.SetActive(false);
        finishedButton.SetActive(false);
        upgradeInfoGroup.SetActive(false);
        gearInfoGroup.SetActive(false);
        // Emptying the manager's list means the next time the panel opens, it starts with no gears
        // placed.
        InvertroyManager.upgradeSlots.Clear();
        threeGearsText.SetActive(true);
        upgradeTipText.SetActive(false);
        finishedTipText.SetActive(false);
    }

    public void HowToCloseButton()
    {
        howToUpgrade.SetActive(false);
        StartCoroutine(SlashTools.BackGroundSwitch(backGround02, 0));
    }

    public void HowToButton()
    {
        howToUpgrade.SetActive(true);
        StartCoroutine(SlashTools.BackGroundSwitch(backGround02, 0.75f));
    }

    void OnEnable()
    {
        // Each subscription here is matched by an unsubscribe in OnDisable, so a disabled panel
        // stops reacting to inventory events.
        InvertroyManager._canUpgrade += Handle_canUpgrade;
        InvertroyManager._resetUpgrade += Handle_resetUpgrade;
        InvertroyManager._showResetButton += Handle_showResetButton;
        MenuManager._showUpgrade += Handle_showUpgrade;
    }

    /// <summary>
    /// Opening tweens both the panel and the inventory group to local position zero over 0.2
    /// seconds. Closing tweens them back to the world positions captured in Start.
    /// PlayerPrefs.GetInt returns 0 for a missing key, so the how-to page appears on the first open
    /// only, after which the key is set to 1.
    /// </summary>
    void Handle_showUpgrade(bool isOpen)
    {
        if (isOpen)
        {
            inventroyGroup.SetActive(true);
            HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutSine));
            HOTween.To(inventroyGroup.transform, 0.2f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutSine));
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
            if (PlayerPrefs.GetInt("HowToUpgrade") == 0)
            {
                howToUpgrade.SetActive(true);
                StartCoroutine(SlashTools.BackGroundSwitch(backGround02, 0.75f));
                PlayerPrefs.SetInt("HowToUpgrade", 1);
            }
        }
        else
        {
            HOTween.To(transform, 0.2f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseInSine));
            // The inventory group is deactivated in the completion callback, so it stays visible
            // while it slides out.
            HOTween.To(inventroyGroup.transform, 0.2f, new TweenParms().Prop("position", inventroyStartPos).Ease(EaseType.EaseInSine)
                .OnStepComplete(DisableInventroyGroup));
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0));
        }
    }

    void Handle_showResetButton()
    {
        resetButton.SetActive(true);
        upgradeInfoGroup.SetActive(true);
        gearInfoGroup.SetActive(true);
        // Fills the current-star and next-star stat texts for the selected gear.
        GetGearInfos();
    }

    void Handle_resetUpgrade()
    {
        upgradeButton.SetActive(false);
    }

    /// <summary>
    /// At star 5 and above the price is shown and charged in keys, at one hundredth of the coin
    /// price using integer division; for example, 1250 becomes "x12" and upgradePrice 12. Below
    /// star 5, the coin price is used as given.
    /// </summary>
    void Handle_canUpgrade(int price)
    {
        if (InvertroyManager.targetStar >= 5)
        {
            coinIcon.SetActive(false);
            keyIcon.SetActive(true);
            priceText.text = "x" + (price / 100).ToString("0");
            upgradePrice = price / 100;
        }
        else
        {
            coinIcon.SetActive(true);
            keyIcon.SetActive(false);
            priceText.text = "x" + price.ToString();
            upgradePrice = price;
        }
        upgradeButton.SetActive(true);
        threeGearsText.SetActive(false);
        upgradeTipText.SetActive(true);
        finishedTipText.SetActive(false);
    }

    void OnDisable()
    {
        InvertroyManager._canUpgrade -= Handle_canUpgrade;
        InvertroyManager._resetUpgrade -= Handle_resetUpgrade;
        InvertroyManager._showResetButton -= Handle_showResetButton;
        MenuManager._showUpgrade -= Handle_showUpgrade;
    }

    /// <summary>
    /// Needs at least three entries in upgradeSlots. Slot 0 pops from scale 1.5 back to 1 while
    /// every other slot slides onto slot 0 over 0.35 seconds. After 0.3 seconds the effect plays
    /// and slot 0's star sprite shows targetStar + 1 (star 2 shows "3").
    /// </summary>
    IEnumerator UpgradeAnimation()
    {
        for (int i = 0; i < 3; i++)
        {
            // Appends to the list rather than replacing it; the restore loops index from the
            // start.
            slotStartPoses.Add(upgradeSlots[i].transform.position);
        }
        upgradeSlots[0].transform.localScale = Vector3.one * 1.5f;
        HOTween.To(upgradeSlots[0].transform, 0.35f,new TweenParms().Prop("localScale",Vector3.one)
            .Ease(EaseType.EaseInBack));
        for (int i = 0; i < upgradeSlots.Count; i++)
        {
            if (i > 0)
                HOTween.To(upgradeSlots[i].transform, 0.35f, new TweenParms().Prop("position", upgradeSlots[0].transform.position)
                .Ease(EaseType.EaseInBack));
        }
        
        yield return new WaitForSeconds(0.3f);
        AudioManager.OnAudioPlay("ChestOpen", 1, 1, false, 0);
        effect.Play();
        SlashTools.SetSprite(upgradeSlots[0].transform.FindChild("Star").GetComponent<Image>(), (InvertroyManager.targetStar + 1).ToString());
        finishedButton.SetActive(true);
        // Close is hidden so the player has to press Finished, which is the only path here that
        // calls InvertroyManager.UpgradeGear.
        closeButton.SetActive(false);
        threeGearsText.SetActive(false);
        upgradeTipText.SetActive(false);
        finishedTipText.SetActive(true);
    }

    public void FinishedButton()
    {
        // Indexes slotStartPoses for every slot, relying on UpgradeAnimation having already
        // recorded the positions.
        for (int i = 0; i < upgradeSlots.Count; i++)
        {
            upgradeSlots[i].transform.position = slotStartPoses[i];
            SlashTools.SetSprite(upgradeSlots[i].GetComponent<Image>(), "Upgrade");
            SlashTools.SetSprite(upgradeSlots[i].transform.FindChild("Star").GetComponent<Image>(), "0");
        }
        finishedButton.SetActive(false);
        closeButton.SetActive(true);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
        // The upgrade is applied only after the visuals are reset and the currency was spent
        // earlier in UpgradeButton.
        InvertroyManager.UpgradeGear();
        threeGearsText.SetActive(true);
        upgradeTipText.SetActive(false);
        finishedTipText.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Tween callback for the closing slide in Handle_showUpgrade.
    /// </summary>
    void DisableInventroyGroup()
    { 
        inventroyGroup.SetActive(false); 
    }

    /// <summary>
    /// Loads the target gear prefab from "Equips/" + targetName, initialises it, and builds two
    /// parallel texts: addstar with values at the current star and nextstar at star + 1. The growth
    /// per star is modValue (2, or 3 for Yellow and Red), added to both ends of a damage range; HP
    /// grows 5 × modValue per star and EXP grows 5 per star. For example, Blue damage 10–14 at star
    /// 2 shows "14 - 18" now and "16 - 20" next. These increments match those applied in
    /// PlayerEquips.RefreshPropertys.
    /// </summary>
    private void GetGearInfos()
    {
        GameObject tmpItem = Resources.Load<GameObject>("Equips/" + InvertroyManager.targetName);
        Equips equip = tmpItem.GetComponent<Equips>();
        equip.Init();
        string nextstar = string.Empty;
        string addstar = string.Empty;
        int currentScore = InvertroyManager.targetStar;
        int nextScore = currentScore + 1;
        int modValue = 2;
        if (equip.colorType == EquipColorType.Yellow || equip.colorType == EquipColorType.Red)
        {
            modValue += 1;
        }
        if (equip.propertys.danmage.x > 0)
        {
            addstar = addstar + (equip.propertys.danmage.x + currentScore * modValue).ToString() + " - " + (equip.propertys.danmage.y + currentScore * modValue).ToString();
            nextstar = nextstar + (equip.propertys.danmage.x + nextScore * modValue).ToString() + " - " + (equip.propertys.danmage.y + nextScore * modValue).ToString();
        }
        if (equip.propertys.magicDanmage.x > 0)
        {
            // A separator is added only when an earlier stat was written. Strength, agility,
            // intellect, stamina and EXP always prepend "\n" instead.
            if (nextstar != string.Empty)
            {
                nextstar += "\n";
                addstar += "\n";
            }
            addstar = addstar + (equip.propertys.magicDanmage.x + currentScore * modValue).ToString() + " - " + (equip.propertys.magicDanmage.y + currentScore * modValue).ToString();
            nextstar = nextstar + (equip.propertys.magicDanmage.x+ nextScore * modValue).ToString() + " - " + (equip.propertys.magicDanmage.y + nextScore * modValue).ToString();
        }
        if (equip.propertys.hp > 0)
        {
            string tmpText = "HP";
            // The label is Chinese only when the system language is Chinese; every other language
            // gets the English label.
            if (Application.systemLanguage == SystemLanguage.Chinese)
                tmpText = "生命值";
            if (nextstar != string.Empty)
            {
                nextstar += "\n";
                addstar += "\n";
            }
            // For example, Yellow gear with 100 HP at star 1 shows "+115HP", and "+130HP" for the
            // next star.
            addstar = addstar + "+" + (equip.propertys.hp + currentScore * 5 * modValue).ToString() + tmpText;
            nextstar = nextstar + "+" + (equip.propertys.hp + nextScore * 5 * modValue).ToString() + tmpText;
        }
        if (equip.propertys.str > 0)
        {
            string tmpText = "Strength";
            if (Application.systemLanguage == SystemLanguage.Chinese)
                tmpText = "力量";
            addstar = addstar + "\n+" + (equip.propertys.str + currentScore * modValue).ToString() + tmpText;
            nextstar = nextstar + "\n+" + (equip.propertys.str + nextScore * modValue).ToString() + tmpText;
        }
        if (equip.propertys.agi > 0)
        {
            string tmpText = "Agility";
            if (Application.systemLanguage == SystemLanguage.Chinese)
                tmpText = "敏捷";
            addstar = addstar + "\n+" + (equip.propertys.agi + currentScore * modValue).ToString() + tmpText;
            nextstar = nextstar + "\n+" + (equip.propertys.agi + nextScore * modValue).ToString() + tmpText;
        }
        if (equip.propertys.mag > 0)
        {
            string tmpText = "Intellect";
            if (Application.systemLanguage == SystemLanguage.Chinese)
                tmpText = "智力";
            addstar = addstar + "\n+" + (equip.propertys.mag + currentScore * modValue).ToString() + tmpText;
            nextstar = nextstar + "\n+" + (equip.propertys.mag + nextScore * modValue).ToString() + tmpText;
        }
        if (equip.propertys.sta > 0)
        {
            string tmpText = "Stamina";
            if (Application.systemLanguage == SystemLanguage.Chinese)
                tmpText = "耐力";
            addstar = addstar + "\n+" + (equip.propertys.sta + currentScore * modValue).ToString() + tmpText;
            nextstar = nextstar + "\n+" + (equip.propertys.sta + nextScore * modValue).ToString() + tmpText;
        }
        if (equip.propertys.expMult > 0)
        {
            string tmpText = "EXP";
            if (Application.systemLanguage == SystemLanguage.Chinese)
                tmpText = "%经验值";
            addstar = addstar + "\n+" + (equip.propertys.expMult + currentScore * 5).ToString() + tmpText;
            nextstar = nextstar + "\n+" + (equip.propertys.expMult + nextScore * 5).ToString() + tmpText;
        }
        // Removes the leading newline left when a "\n"-prefixed stat is the first one written.
        upgradeInfos.text = nextstar.TrimStart('\n');
        gearInfos.text = addstar.TrimStart('\n');

        // Both name texts share the colour for the gear's colour type; upgradeNameText's wording
        // is not changed here.
        if (equip.colorType == EquipColorType.None)
            gearNameText.color = nameColors[0];
        if (equip.colorType == EquipColorType.Green)
            gearNameText.color = nameColors[1];
        if (equip.colorType == EquipColorType.Blue)
            gearNameText.color = nameColors[2];
        if (equip.colorType == EquipColorType.Pink)
            gearNameText.color = nameColors[3];
        if (equip.colorType == EquipColorType.Yellow)
            gearNameText.color = nameColors[4];
        if (equip.colorType == EquipColorType.Red)
            gearNameText.color = nameColors[5];
        upgradeNameText.color = gearNameText.color;
        // The "+N" suffix appears only once the gear has at least one star.
        if (currentScore > 0)
            gearNameText.text = equip.name + " +" + currentScore.ToString();
        else
            gearNameText.text = equip.name;

    }

}
