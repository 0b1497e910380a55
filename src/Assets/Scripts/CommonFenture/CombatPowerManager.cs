/*
 * Keeps one static power value per character class and adds them up into the team combat power.
 * SetCombatPower replaces the value for one class, reports the new sum to the MyGameCenter
 * leaderboard and raises the refresh event so listeners such as CombatGroup redraw. A Characters
 * value outside the four cases changes nothing, but the report and the event still happen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatPowerManager : MonoBehaviour
{
    public delegate void RefreshCombatPower();
    public static event RefreshCombatPower _refreshCombatPower;
    public static void OnRefreshCombatPower()
    {
        if (_refreshCombatPower != null) _refreshCombatPower();
        Debug.Log(GetCombatPower());
    }

    /// <summary>
    /// Values start at 0 and live only in memory, so each run rebuilds them through SetCombatPower
    /// calls.
    /// </summary>
    static int warriorPower = 0, archerPower = 0, magePower = 0, assassinPower = 0;

    public static int GetCombatPower()
    {
        return warriorPower + archerPower + magePower + assassinPower;
    }
    public static void SetCombatPower(Characters _character, int power)
    {
        switch (_character)
        {
            case Characters.Warrior:
                warriorPower = power;
                break;
            case Characters.Archer:
                archerPower = power;
                break;
            case Characters.Mage:
                magePower = power;
                break;
            case Characters.Assassin:
                assassinPower = power;
                break;
        }
        long currentCombat = GetCombatPower();
        //排行榜
        MyGameCenter.ReportFightingCapacity(currentCombat);
        OnRefreshCombatPower();
    }
}
