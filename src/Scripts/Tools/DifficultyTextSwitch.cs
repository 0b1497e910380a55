/*
 * Outside Arena levels, activates only the text object whose index equals the level's difficulty
 * and deactivates the rest. In Arena levels the texts are left as they are. A difficulty outside
 * the list's range leaves every text off.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultyTextSwitch : MonoBehaviour {

    public List<GameObject> texts;
    void Awake()
    {
        if(Manager.levelInfo.levelType != LevelInfos.LevelType.Arena)
        {
            for (int i = 0; i < texts.Count; i++)
            {
                if (i == Manager.levelInfo.difficultyLevel)
                {
                    texts[i].SetActive(true);
                }

                else
                {
                    texts[i].SetActive(false);
                }
            }
        }
    }
}
