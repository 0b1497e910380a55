/*
 * Deactivates this object before the configured target level unless the tutorial is cancelled. It
 * also deactivates it on Arena levels when isArenaDisable is set, and either condition alone is
 * enough.
 */
using UnityEngine;

public class ButtonEnableSwitch : MonoBehaviour {

    public bool isArenaDisable;
    public int targetLevel;

    void Awake()
    {
        if(Manager.TargetLevel < targetLevel && !SlashTools.cancelTutorial)
        {
            gameObject.SetActive(false);
        }

        if(Manager.levelInfo.levelType == LevelInfos.LevelType.Arena && isArenaDisable)
        {
            gameObject.SetActive(false);
        }
    }
}
