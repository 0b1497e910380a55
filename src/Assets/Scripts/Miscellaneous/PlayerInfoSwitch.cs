/*
 * Fills the character stats panel. A MenuManager._playerSwitch records the chosen Players as
 * targetPlayer and redraws, and _refreshData redraws for whichever Players it carries. Each stat
 * button looks up that character under playerConnect and spends a point through the matching Add
 * method. It then raises OnRefreshData so this panel and other listeners redraw, notifies the
 * guide through MenuManager.OnAddStats, and calls SpTipManager.SetSp(0, 1). RefreshData writes
 * every label, enables the add buttons only while stat points remain, and colours a stat green
 * when its extraProperty value is positive.
 */
using UnityEngine;
using UnityEngine.UI;

//当切换不同角色时，显示角色属性信息
public class PlayerInfoSwitch : MonoBehaviour
{
    public GameObject levelUpWarning;

    /// <summary>
    /// Set after the first _playerSwitch and never cleared, so CheckPlayerLevelUp runs once per
    /// component lifetime.
    /// </summary>
    bool isCheckLevelUp;

    Players targetPlayer;
    //名称
    public Text nameText;
    //等级
    public Text lvText;
    //力量
    public Text strText;
    //伤害
    public Text danmageText;
    //生命
    public Text hpText;
    //敏捷
    public Text agiText;
    //暴击
    public Text critText;
    //闪避
    public Text dodgeText;
    //伤害
    public Text danmage2Text;
    //魔法攻击力
    public Text magText;
    //魔法伤害
    public Text magicDanmageText;
    //耐力
    public Text staText;
    //经验
    public Text expText;
    //技能点
    public Text spText;
    //经验条
    public Image expSlider;
    /// <summary>
    /// Stat add buttons; each needs Image and Button components, which RefreshData greys out and
    /// disables when no points are left.
    /// </summary>
    public GameObject[] AddButtons;
    public Color properyNormalColor;
    public Color properyGreenColor;

    /// <summary>
    /// Parent whose children are named after each character's enum value; the stat buttons look
    /// players up here by that name.
    /// </summary>
    public Transform playerConnect;
    void Start()
    {
        
    }

    void OnEnable()
    {
        MenuManager._playerSwitch += Handle_playerSwitch;
        MenuManager._refreshData += Handle_refreshData;
        MenuManager._playerSet += Handle_playerSet;
    }

    void Handle_playerSet (bool isOpen)
    {
        
    }

    void Handle_refreshData(Players player)
    {
        RefreshData(player);
    }

    void Handle_playerSwitch(Players player, CharacterLocalization localization)
    {
        //记录角色
        targetPlayer = player;
        //刷新数据
        RefreshData(player);

        if (isCheckLevelUp == false)
        {
            CheckPlayerLevelUp();

            isCheckLevelUp = true;
        }
    }

    void OnDisable()
    {
        MenuManager._playerSwitch -= Handle_playerSwitch;
        MenuManager._refreshData -= Handle_refreshData;
        MenuManager._playerSet -= Handle_playerSet;
    }

    /// <summary>
    /// Needs a prior _playerSwitch, since targetPlayer supplies the character name. The point goes
    /// to the Players found under playerConnect, not to targetPlayer itself.
    /// </summary>
    public void StrButton()
    {
        GameObject playerGroup = playerConnect.FindChild(targetPlayer.character.ToString()).gameObject;
        Players player = playerGroup.GetComponent<Players>();

        player.player.AddStr();

        MenuManager.OnRefreshData(player);

        //音效
        AudioManager.OnAudioPlay("CharacterButton", 1.0f, 3.0f);

        //引导
        MenuManager.OnAddStats();

		SpTipManager.SetSp(0, 1);
    }

    public void AgiButton()
    {
        //音效
        AudioManager.OnAudioPlay("CharacterButton", 1.0f, 3.0f);

        GameObject playerGroup = playerConnect.FindChild(targetPlayer.character.ToString()).gameObject;
        Players player = playerGroup.GetComponent<Players>();

        player.player.AddAgi();

        MenuManager.OnRefreshData(player);

        //引导
        MenuManager.OnAddStats();

		SpTipManager.SetSp(0, 1);
    }

    public void MagButton()
    {
        //音效
        AudioManager.OnAudioPlay("CharacterButton", 1.0f, 3.0f);

        GameObject playerGroup = playerConnect.FindChild(targetPlayer.character.ToString()).gameObject;
        Players player = playerGroup.GetComponent<Players>();

        player.player.AddMag();

        MenuManager.OnRefreshData(player);

        //引导
        MenuManager.OnAddStats();

		SpTipManager.SetSp(0, 1);
    }

    public void StaButton()
    {
        //音效
        AudioManager.OnAudioPlay("CharacterButton", 1.0f, 3.0f);

        GameObject playerGroup = playerConnect.FindChild(targetPlayer.character.ToString()).gameObject;
        Players player = playerGroup.GetComponent<Players>();

        player.player.AddSta();

        MenuManager.OnRefreshData(player);

        //引导
        MenuManager.OnAddStats();

		SpTipManager.SetSp(0, 1);
    }

    void RefreshData(Players player)
    {
        lvText.text = player.player.lv.ToString();
        strText.text = player.player.strength.ToString();
        // Format "00" pads to at least two digits: 7 shows as "07", and 120 stays "120".
        hpText.text = player.player.hpMax.ToString("00");
		// Damage is shown as a range "x - y", so (5, 9) gives "5 - 9"; danmage2Text repeats the
		// same range.
		danmageText.text = player.player.danmage.x.ToString() + " - " + player.player.danmage.y.ToString();
        agiText.text = player.player.agility.ToString();
        // One decimal place: 12.34 shows as "12.3%".
        critText.text = player.player.critRate.ToString("0.0") + "%";
        dodgeText.text = player.player.dodgeRate.ToString("0.0") + "%";
		danmage2Text.text = player.player.danmage.x.ToString() + " - " + player.player.danmage.y.ToString();
        magText.text = player.player.magic.ToString();
		magicDanmageText.text = player.player.magicDanmage.x.ToString() + " - " + player.player.magicDanmage.y.ToString();
        expText.text = player.player.exp.ToString() + " / " + player.player.targetExp.ToString();
        expSlider.fillAmount = player.player.exp / player.player.targetExp;

        if (Application.systemLanguage == SystemLanguage.Chinese && SlashTools.cancelLocalization == false)
        {
            // SystemLanguage.Chinese.ToString() is "Chinese", so this loads Resources/Font/Chinese
            // before the Chinese label is set.
            spText.font = Resources.Load<Font>("Font/" + Application.systemLanguage.ToString());
            spText.text = "属性点: " + player.player.spPoints.ToString();
        }
        else
        {
            spText.text = "Stat Points: " + player.player.spPoints.ToString();
        }
        staText.text = player.player.stamina.ToString();

        //加点按钮
        foreach (GameObject button in AddButtons)
        {
            // Disabling the Button component stops clicks and half alpha greys the image; with
            // spPoints at 0, every add button is off.
            if (player.player.spPoints > 0)
            {
                button.GetComponent<Image>().color = Color.white;

                button.GetComponent<Button>().enabled = true;
            }
            else
            {
                button.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);

                button.GetComponent<Button>().enabled = false;
            }
        }

        //赋予属性值的特殊颜色
        if (player.player.extraProperty.danmage.x > 0)
        {
            // Damage and magic damage are checked on their x component only; each other stat turns
            // green when its extraProperty field is above 0.
            danmageText.color = properyGreenColor;
        }
        else
        {
            danmageText.color = properyNormalColor;
        }

        if (player.player.extraProperty.cirtRate > 0)
        {
            critText.color = properyGreenColor;
        }
        else
        {
            critText.color = properyNormalColor;
        }

        if (player.player.extraProperty.magicDanmage.x > 0)
        {
            magicDanmageText.color = properyGreenColor;
        }
        else
        {
            magicDanmageText.color = properyNormalColor;
        }
        
        if (player.player.extraProperty.hp > 0)
        {
            hpText.color = properyGreenColor;
        }
        else
        {
            hpText.color = properyNormalColor;
        }

        if (player.player.extraProperty.str > 0)
        {
            strText.color = properyGreenColor;
        }
        else
        {
            strText.color = properyNormalColor;
        }

        if (player.player.extraProperty.agi > 0)
        {
            agiText.color = properyGreenColor;
        }
        else
        {
            agiText.color = properyNormalColor;
        }

        if (player.player.extraProperty.mag > 0)
        {
            magText.color = properyGreenColor;
        }
        else
        {
            magText.color = properyNormalColor;
        }

        if (player.player.extraProperty.sta > 0)
        {
            staText.color = properyGreenColor;
        }
        else
        {
            staText.color = properyNormalColor;
        }
    }

    void CheckPlayerLevelUp()
    {
    }
}
