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
        level = 1 + PlayerPrefs.GetInt(character.ToString() + type.ToString());
        skill = 1 + level * 0.5f;
        int playerLevel = 1 + PlayerPrefs.GetInt(character.ToString() + PlayerKeyType.lv.ToString());
        isLock = playerLevel < unlockLevels[(int)type];
        name = type.ToString();
        info = string.Empty;
        spriteName = character.ToString() + type.ToString();

        GameObject prefab = Resources.Load<GameObject>("Players/" + character.ToString());
        if (prefab && type != SkillType.none)
        {
            CharacterLocalization localization = prefab.GetComponent<CharacterLocalization>();
            if (localization && localization.skillSet.Count >= (int)type)
            {
                SkillInfos infos = localization.skillSet[(int)type - 1];
                infos.Init();
                name = infos.skillName;
                info = infos.SkillInfo;
                if (infos.icon)
                {
                    spriteName = infos.icon.name;
                }
            }
        }
    }
}
