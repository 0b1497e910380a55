/*
 * Builds a snapshot of one character skill: its level and multiplier from PlayerPrefs, whether the
 * player's level unlocks it, and its localized name, description and icon name from the
 * character's prefab in Resources/Players. Everything is read once in the constructor, so after an
 * upgrade a new instance is needed to see the new level.
 */
using UnityEngine;

//角色技能的等级、倍率和显示信息
public class SkillData
{
    static readonly int[] unlockLevels = { 0, 1, 5, 10 };

    public string name;
    public string info;
    public int level;
    public string spriteName;
    public bool isLock;
    public float skill;

    public SkillData(Characters character, SkillType type)
    {
        // The saved value counts upgrades, so level is one more; level 3 gives skill 1 + 1.5 =
        // 2.5.
        level = 1 + PlayerPrefs.GetInt(character.ToString() + type.ToString());
        skill = 1 + level * 0.5f;
        int playerLevel = 1 + PlayerPrefs.GetInt(character.ToString() + PlayerKeyType.lv.ToString());
        // Indexed by the skill type value: a type with value 2 stays locked until the player level
        // reaches 5.
        isLock = playerLevel < unlockLevels[(int)type];

        //技能名称、说明和图标来自角色预设
        GameObject prefab = Resources.Load<GameObject>("Players/" + character.ToString());
        // skillSet is zero-based while skill types are used from 1, hence the minus one.
        SkillInfos infos = prefab.GetComponent<CharacterLocalization>().skillSet[(int)type - 1];
        infos.Init();
        name = infos.skillName;
        info = infos.SkillInfo;
        spriteName = infos.icon.name;
    }
}
