/*
 * Shows the detail panel for a chosen level. While the panel is enabled, a MenuManager._levelInfo
 * event pops it open from zero scale and stores the level in Manager's static fields. It then
 * fills in the name, cleared icon, reward and enemy thumbnails, level type icon, energy cost and
 * an energy tip. BackButton shrinks the panel away and reports the close to MenuManager.
 * FightButton starts loading the "Level" scene.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

//Level选择后显示的信息类，包含按键包括战斗、返回
public class LevelInfosManager : MonoBehaviour
{
    public Text levelName;
    public Text floorCountText;
    public Text energyText;
    public Image levelClearIcon;
    public GameObject clearedText;
    public GameObject unClearedText;
    public Image backGround;
    /// <summary>
    /// Each reward tip needs a child named "Star" holding an Image. Its object name is rewritten to
    /// the equipment sprite name or to "slot", and LevelRewardTipButton reads that name.
    /// </summary>
    public List<Image> rewardTips;
    public List<Image> enemyTips;
    RectTransform myTransform;
    public Image levelIcon;
    public GameObject energyTip;

    private void Awake()
    {
        //进入关卡前消失
        transform.localScale = Vector3.zero;
        DisableGroup();

        myTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
    /// disabled or destroyed panel.
    /// </summary>
    private void OnEnable()       
    {
        //响应LevelInfo委托
        MenuManager._levelInfo += Handle_levelInfo;
    }

    void Handle_levelInfo(LevelInfos info)
    {
        // Tweens the panel from its current scale to full size over 0.35 s; EaseOutBack overshoots
        // slightly before settling.
        HOTween.To(myTransform, 0.35f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));

        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.5f));

        //记录Level信息
        Manager.levelInfo = info;
        Manager.levelId = info.levelID;
        // Manager.levelInfo must already be set here, because the reward star sprites read
        // difficultyLevel from Manager.levelInfo rather than from info.
        LevelInfoDisplay(info);
    }

    private void OnDisable()
    {
        MenuManager._levelInfo -= Handle_levelInfo;
    }

    void LevelInfoDisplay(LevelInfos info)
    {
        //使用容器
        ShowGroup();

        //从levelInfos.prefabs获取具体公开变量
        levelName.text = info.levelName;

        if (info.IsClear() == true)
        {
            SlashTools.SetSprite(levelClearIcon, "LevelCleared");
        }
        else
        {
            SlashTools.SetSprite(levelClearIcon, "LevelUnCleared");
        }

        //通过预设data.reward中的预设名称来图片化关卡奖励
        //首先获取所有装备，存储在列表中
        List<Image> getEquips = new List<Image>();
        // Rewards without an Equips component are skipped, so getEquips is compacted. With three
        // rewards where the second has none, getEquips holds two images and only rewardTips[0] and
        // [1] get equipment.
        for (int i = 0; i < info.reward.Count; i++)
        {
            Equips thisEquip = info.reward[i].GetComponent<Equips>();
            if (thisEquip)
            {
                getEquips.Add(thisEquip.GetComponent<Image>());
            }
        }

        //关卡奖励显示
        for (int i = 0; i < rewardTips.Count; i++)
        {
            // Tips beyond the equipment count stay visible as an empty "slot" with star sprite
            // "0"; unlike enemy tips, they are not hidden.
            if (i < getEquips.Count)
            {
                rewardTips[i].gameObject.SetActive(true);
                rewardTips[i].sprite = getEquips[i].sprite;
                rewardTips[i].gameObject.name = getEquips[i].sprite.name;
                //显示星级
                SlashTools.SetSprite(rewardTips[i].transform.FindChild("Star").GetComponent<Image>(), Manager.levelInfo.difficultyLevel.ToString());
            }
            else
            {
                SlashTools.SetSprite(rewardTips[i], "slot");
                rewardTips[i].gameObject.name = "slot";
                SlashTools.SetSprite(rewardTips[i].transform.FindChild("Star").GetComponent<Image>(), "0");
            }
        }

        //关卡内容显示
        for (int i = 0; i < enemyTips.Count; i++)
        {
            // Extra enemy tips are hidden, so with two enemies and five tips only tips 0 and 1
            // show.
            if (i < info.enemys.Count)
            {
                //显示
                enemyTips[i].gameObject.SetActive(true);

                //赋予图片

                enemyTips[i].sprite = info.enemys[i];
                enemyTips[i].gameObject.name = info.enemys[i].name;
            }
            else
            {
                //不显示

                enemyTips[i].gameObject.SetActive(false);
            }
        }

        //关卡类型显示
        SlashTools.SetSprite(levelIcon, "Level" + info.levelType.ToString() + "Big");

        //关卡能量显示
        if (info.levelType == LevelInfos.LevelType.Cave || info.levelType == LevelInfos.LevelType.Boss)
        {
            // Cave and Boss levels show a cost of 6 energy; every other level type shows 3.
            energyText.text = "- 6";
        }
        else
        {
            energyText.text = "- 3";
        }

        //如果没有购买能量加速，玩家等级在5级时开始显示能量加速提示
        if (PlayerData.HasPurchaseAutoAttackFaster() == false)
        {
            // Without the purchase, the tip appears only from Manager.TargetLevel 5 upward: at 4
            // it is hidden, at 5 it shows. After the purchase it is always hidden.
            if(Manager.TargetLevel >= 5)
            {
                energyTip.SetActive(true);
            }
            else
            {
                energyTip.SetActive(false);
            }
        }
        else
        {
            energyTip.SetActive(false);
        }
    }

    /// <summary>
    /// Shrinks the panel to zero over 0.25 s and calls DisableGroup when the tween step ends. It
    /// then switches the backGround with value 0, tells MenuManager the info panel closed and plays
    /// the button sound.
    /// </summary>
    public void BackButton()
    {
        //隐藏
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInBack).OnStepComplete(DisableGroup));

        //BackGround
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.0f));
        //MapSelector激活移动
        MenuManager.OnLevelInfoClose();

        //Sound
        AudioManager.OnAudioPlay("Button01", 1.0f, 1.0f, false);
    }

    /// <summary>
    /// Requests loading of the "Level" scene through LoadingManager, then notifies MenuManager of
    /// the battle button click.
    /// </summary>
    public void FightButton()
    {
            //进入战斗
			if(PlayerData.HasPurchaseAutoAttackFaster() == true)
			{
				LoadingManager.LoadingLevel("Level");
				MenuManager.OnToBattleButtonClick();
			}
			else
			{
				LoadingManager.LoadingLevel("Level");
				MenuManager.OnToBattleButtonClick();
			}
    }

     void ShowGroup()
    {
    }

    void DisableGroup()
    {
    }
}
