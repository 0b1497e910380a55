/*
 * Holds two static events, one to open the arena and one to refresh it, plus a PlayerPrefs flag
 * "HasRefreshArena" that records whether today's refresh has run. SetRefreshArena sets the flag
 * and raises the refresh event, so each enabled ArenaLevel resets its count. ResetRefreshArena
 * only clears the flag.
 */
using UnityEngine;

public class ArenaManager : MonoBehaviour 
{
    public delegate void OpenArenaHandler(bool isOpen);
    public static event OpenArenaHandler _openArena;
    public static void OnOpenArena(bool isOpen)
    {
        if (_openArena != null) _openArena(isOpen);
    }

    public delegate void RefreshArena();
    public static event RefreshArena _refreshArena;
    public static void OnRefreshArena()
    {
        if (_refreshArena != null) _refreshArena();
    }

    //检查游戏是否刷新了竞技场,保存状态
    public static bool HasRefreshArena()
    {
        // An unset key reads 0 and counts as not refreshed; any other stored value counts as
        // refreshed.
        if (PlayerPrefs.GetInt("HasRefreshArena") == 0) return false;
        else return true;
    }

    public static void SetRefreshArena()
    {
        PlayerPrefs.SetInt("HasRefreshArena", 1);
        OnRefreshArena();
    }

    public static void ResetRefreshArena()
    {
        PlayerPrefs.SetInt("HasRefreshArena", 0);
    }

    public static bool CanNotConnect = false;
}
