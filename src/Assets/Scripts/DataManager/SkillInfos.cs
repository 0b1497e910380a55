/*
 * Holds a skill's display name, description and icon. Init swaps in the name and description of
 * the entry that matches the system language, unless SlashTools.cancelLocalization is set; a later
 * matching entry overrides an earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkillInfos 
{
    public string skillName;
    [TextArea]
    public string SkillInfo;
    public Sprite icon;
    public List<SkillLocalizations> localizations;
    public void Init()
    {
        for (int i = 0; i < localizations.Count; i++)
        {
            if (Application.systemLanguage == localizations[i].language && !SlashTools.cancelLocalization)
            {
                skillName = localizations[i].skillName;
                SkillInfo = localizations[i].Skillinfo;
            }
        }
    }
}
[System.Serializable]
public class SkillLocalizations
{
    public string skillName;
    [TextArea]
    public string Skillinfo;
    public SystemLanguage language;
}
