/*
 * On start, replaces the display name and info text with the entry whose language matches the
 * device's system language, unless localization is cancelled, then initializes every skill entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CharacterLocalization : MonoBehaviour
{
    public string playerName;
    public string info;

    public List<InfoLocalizations> localizations;

    public List<SkillInfos> skillSet;

    void Start()
    {
        for (int i = 0; i < localizations.Count; i++)
        {
            // The loop does not break, so if several entries share a language the last one wins.
            // With no match, the inspector values stay.
            if (Application.systemLanguage == localizations[i].language && !SlashTools.cancelLocalization)
            {
                playerName = localizations[i].name;
                info = localizations[i].info;
            }
        }

        for (int i = 0; i < skillSet.Count; i++)
        {
            skillSet[i].Init();
        }
    }

}
