/*
 * Relays open and close requests for the daily reward panel through a static event. It also keeps
 * a PlayerPrefs flag that is 1 once a reward has been claimed and 0 after DailyRewardGroup finds a
 * claimable or first day.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardManager : MonoBehaviour
{
    public delegate void DailyRewardHnadler(bool isOpen);
    public static event DailyRewardHnadler _dailyReward;
    public static void OnDailyReward(bool isOpen)
    {
        if (_dailyReward != null) _dailyReward(isOpen);
    }

    public static bool HasDailyRewardFinished()
    {
        if (PlayerPrefs.GetInt("HasDailyRewardFinidhed") == 1) return true;
        else return false;
    }

    public static void SetDailyReward()
    {
        PlayerPrefs.SetInt("HasDailyRewardFinidhed",1);
    }

    public static void ClearDailyReward()
    {
        PlayerPrefs.SetInt("HasDailyRewardFinidhed",0);
    }
}
