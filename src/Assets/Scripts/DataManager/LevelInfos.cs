/*
 * Describes one level for the inspector and the level loader. Init copies the difficulty from
 * Manager.levelInfo and picks the name that matches the system language. LevelClear and IsClear
 * share a PlayerPrefs key built from the ID, with the difficulty appended only when it is not 0.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelInfos
{
    public enum LevelType
    {
        Normal,
        Boss,
        Cave,
        Arena
    }
    //level setting
    public LevelType levelType;
    public int difficultyLevel = 0;
    public int levelID;
    public string levelName;
    //Prefab
    public BackGroundType backGround;
    public levelMusicType music;
    //UI Display
    public List<levelNameLocalization> localizations;
    public List<GameObject> reward;
    public List<Sprite> enemys;
    public int floorCount;
    public Vector2 coinsReward;

    public void Init()
    {
        // Difficulty comes from whatever Manager.levelInfo holds when Init runs, so it must be
        // non-null then.
        difficultyLevel = Manager.levelInfo.difficultyLevel;
        for (int i = 0; i < localizations.Count; i++)
        {
            // If several entries match, the last one wins; with no match, levelName keeps its
            // inspector value.
            if (Application.systemLanguage == localizations[i].language)
            {
                levelName = localizations[i].levelName;
            }
        }
    }

    public void LevelClear()
    {
        if (difficultyLevel == 0)
        {
            // For levelID 3 the key is "level3Finished" at difficulty 0 and "level3Finished2" at
            // difficulty 2.
            PlayerPrefs.SetInt("level" + levelID.ToString() + "Finished", 1);
        }
        else
        {
            PlayerPrefs.SetInt("level" + levelID.ToString() + "Finished" + difficultyLevel.ToString(), 1);
        }
    }

    public bool IsClear()
    {
        if (difficultyLevel == 0)
        {
            if (PlayerPrefs.GetInt("level" + levelID.ToString() + "Finished") == 1)
            {
                return true;
            }
            else
                return false;
        }
        else
        {
            if (PlayerPrefs.GetInt("level" + levelID.ToString() + "Finished" + difficultyLevel.ToString()) == 1)
            {
                return true;
            }
            else
                return false;
        }
    }
}
[System.Serializable]
public class levelNameLocalization
{
    public string levelName;
    public SystemLanguage language;
}
