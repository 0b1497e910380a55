/*
 * Skill page of the character screen: while enabled it tracks the shown character through
 * MenuManager._playerSwitch, SkillButton picks one of its skills, and UpgradeButton spends skill
 * stones to raise that skill one level. targetPlayer stays null until a switch event arrives, so
 * the buttons depend on one being raised first.
 */
using UnityEngine;

//角色界面的技能页：选择技能，用技能石升级
public class SkillUpgradeSwitch : MonoBehaviour
{
    public SkillInfoSwitch infoSwitch;

    Players targetPlayer;
    SkillType targetSkill;

    void OnEnable()
    {
        MenuManager._playerSwitch += Handle_playerSwitch;
    }

    void Handle_playerSwitch(Players player, CharacterLocalization localization)
    {
        targetPlayer = player;
    }

    void OnDisable()
    {
        MenuManager._playerSwitch -= Handle_playerSwitch;
    }

    //技能按钮：1、2、3
    public void SkillButton(int id)
    {
        // The button id is used directly as the SkillType value.
        targetSkill = (SkillType)id;
        infoSwitch.SetSkillInfos(targetPlayer.character, targetSkill);
        MenuManager.OnSkillUpgrade(targetPlayer.character, targetSkill);
    }

    //升级花费的技能石等于技能等级
    public void UpgradeButton()
    {
        // A fresh SkillData reads the current level and lock state from PlayerPrefs.
        SkillData data = new SkillData(targetPlayer.character, targetSkill);
        if (data.isLock)
        {
            return;
        }
        // Cost equals the current level: level 3 costs 3 stones.
        if (PlayerData.MySkillStone >= data.level)
        {
            PlayerData.SaveSkillStone(0, data.level);
            // SkillData reads level as 1 + stored value, so storing the current level raises it by
            // one: level 3 stores 3 and reads back as 4.
            PlayerPrefs.SetInt(targetPlayer.character.ToString() + targetSkill.ToString(), data.level);
            // Refreshes the panel after the write so it shows the new level.
            infoSwitch.SetSkillInfos(targetPlayer.character, targetSkill);
            HelpManager.OnPlayerSkillUpgradeClick();
        }
        else
        {
            SmallTipsManager.OnShowNotEnoughGroup(ResourceType.SkillStone, true);
        }
    }

    public void CloseButton()
    {
        MenuManager.OnSkillUpgradeFinished();
    }
}
