/*
 * Keeps the player's save data as PlayerPrefs integers: coin, key and skill stone balances,
 * purchase flags, potion capacity upgrades, arena points, per-arena challenge counts and
 * cleared-level flags. Every write reads the stored value and writes the new one straight back, so
 * nothing is cached here and each change is in PlayerPrefs at once. A key that was never written
 * reads as 0 through PlayerPrefs.GetInt, and a purchase flag counts as owned only when its stored
 * value is exactly 1.
 */
using UnityEngine;

//玩家存档：金币、钥匙、技能石、药水上限、购买记录、竞技场
public static class PlayerData
{
    /// <summary>
    /// Capacity before any upgrade; the stored upgrade level is added on top of it.
    /// </summary>
    const int potionMaximumStart = 3;
    const int potionMaximumMax = 10;
    const int challengeTimes = 3;

    public static int MyCoins
    {
        get
        {
            return PlayerPrefs.GetInt("MyCoins");
        }
    }

    public static int MyKeys
    {
        get
        {
            return PlayerPrefs.GetInt("MyKeys");
        }
    }

    public static int MySkillStone
    {
        get
        {
            return PlayerPrefs.GetInt("MySkillStone");
        }
    }

    /// <summary>
    /// Gain and cost net into one write, e.g. with 500 coins SaveCoins(0, 120) stores 380; callers
    /// in the menu compare the balance with the price before passing a cost.
    /// </summary>
    public static void SaveCoins(int add, int cost = 0)
    {
        PlayerPrefs.SetInt("MyCoins", MyCoins + add - cost);
    }

    public static void SaveKeys(int add, int cost = 0)
    {
        PlayerPrefs.SetInt("MyKeys", MyKeys + add - cost);
    }

    public static void SaveSkillStone(int add, int cost = 0)
    {
        PlayerPrefs.SetInt("MySkillStone", MySkillStone + add - cost);
    }

    //累计购买的钥匙
    public static void SetPurchaseKeys(int keys)
    {
        // Adds to the running total instead of replacing it.
        PlayerPrefs.SetInt("PurchaseKeys", PlayerPrefs.GetInt("PurchaseKeys") + keys);
    }

    //每种药水能携带的数量
    public static int PotionMaximumLevel()
    {
        // Example: a stored level of 2 gives 3 + 2 = 5 of each potion.
        return potionMaximumStart + PlayerPrefs.GetInt("PotionMaximumLevel");
    }

    public static int MaxPotionMaximum()
    {
        return potionMaximumMax;
    }

    public static int PotionMaximumUpgradePrice()
    {
        // Price follows current capacity: capacity 5 costs 25.
        return PotionMaximumLevel() * 5;
    }

    public static void PotionMaximumLevelUp()
    {
        // No bound is checked here; MaxPotionMaximum gives the cap of 10 for callers to compare
        // against.
        PlayerPrefs.SetInt("PotionMaximumLevel", PlayerPrefs.GetInt("PotionMaximumLevel") + 1);
    }

    public static void PurchaseNewbiePackage()
    {
        PlayerPrefs.SetInt("NewbiePackage", 1);
    }

    public static bool HasNewBiePackage()
    {
        return PlayerPrefs.GetInt("NewbiePackage") == 1;
    }

    public static void PurchaseMoreCoins()
    {
        PlayerPrefs.SetInt("MoreCoins", 1);
    }

    public static bool HasPurchaseMoreCoins()
    {
        return PlayerPrefs.GetInt("MoreCoins") == 1;
    }

    public static void PurchaseMoreExp()
    {
        PlayerPrefs.SetInt("MoreExp", 1);
        // Sets the multiplier now, since Manager reads the saved flag only once in its static
        // initializer.
        Manager.ExpMult = 1;
    }

    public static bool HasPurchaseMoreEXP()
    {
        return PlayerPrefs.GetInt("MoreExp") == 1;
    }

    public static bool HasPurchaseAutoAttackFaster()
    {
        return PlayerPrefs.GetInt("AutoAttackFaster") == 1;
    }

    //竞技场积分
    public static int GetArenaPoints()
    {
        return PlayerPrefs.GetInt("ArenaPoints");
    }

    public static void SetArenaPoints(int add, int cost)
    {
        PlayerPrefs.SetInt("ArenaPoints", GetArenaPoints() + add - cost);
    }

    //竞技场剩余挑战次数
    public static int GetChallengeTimes(string arena)
    {
        return PlayerPrefs.GetInt(arena + "ChallengeTimes");
    }

    public static void SetChallengeTimes(string arena)
    {
        // Uses up one remaining challenge for that arena.
        PlayerPrefs.SetInt(arena + "ChallengeTimes", GetChallengeTimes(arena) - 1);
    }

    public static void ResetChallengeTimes(string arena)
    {
        // Refills the arena's remaining challenges to 3.
        PlayerPrefs.SetInt(arena + "ChallengeTimes", challengeTimes);
    }

    //普通难度是否通关（LevelInfos.LevelClear 保存）
    public static bool HasClearLevel(int levelId)
    {
        // Key is built from the id, e.g. level 4 reads "level4Finished".
        return PlayerPrefs.GetInt("level" + levelId + "Finished") == 1;
    }

    //自动战斗时使用的技能
    public static int DefaultSkill(Characters character)
    {
        // Returns Skill01 for every character.
        return (int)SkillType.Skill01;
    }

    public static int LevelMax()
    {
        return 99;
    }
}
