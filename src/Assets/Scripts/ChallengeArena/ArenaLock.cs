/*
 * Hides this lock overlay on enable once targetLevel is cleared or the tutorial is cancelled.
 */
using UnityEngine;

public class ArenaLock : MonoBehaviour 
{
    public int targetLevel;
    void OnEnable()
    {
        Debug.Log(PlayerData.HasClearLevel(targetLevel));
        if (PlayerData.HasClearLevel(targetLevel) || SlashTools.cancelTutorial)
        {
            gameObject.SetActive(false);
        }
    }
}
