/*
 * Tests the daily reward panel and the arena levels that the daily reset refills. Daily builds a
 * panel with three days (100 coins, 5 keys, 3 skill stones), and SavedLastClaim backdates the last
 * claim. Arena builds an arena that costs 2 keys and unlocks when level 6 is finished. The tests
 * check which day's reward is credited, when the day index resets or wraps, and how an arena's
 * keys, tries and points buy entry and rewards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests
{
    static DailyRewardGroup Daily(GameObject scene)
    {
        var daily = scene.Add<DailyRewardGroup>("DailyReward");
        var go = daily.gameObject;
        // The icon template starts hidden so that only its copies, one per claimed day, appear.
        daily.getIcon = go.Child("GetIconTemplate");
        daily.getIcon.SetActive(false);
        daily.targetIcon = go.Child("TargetIcon");
        daily.backGround = go.Image("BackGround");
        daily.connectMask = go.Child("ConnectMask");
        daily.rewardButton = go.Child("RewardButton");
        var group = go.Child("Group");
        group.SetActive(false);
        // Each day's amount is given as text ("x100"), and the test expects it to be credited as a
        // number.
        var days = new[] { (RewardSetting.type.Coins, "x100"), (RewardSetting.type.Keys, "x5"), (RewardSetting.type.SkillStones, "x3") };
        foreach (var (type, count) in days)
        {
            var day = group.Add<RewardSetting>("Day" + type);
            // Each day is disabled while its type and count are set, then enabled again, so its
            // script sees both when it starts.
            day.gameObject.SetActive(false);
            day._type = type;
            day.gameObject.Add<Text>("Count").text = count;
            day.gameObject.SetActive(true);
        }
        scene.Add<ParticleSystem>("DailyRewardEffect");
        return daily;
    }

    static void SavedLastClaim(int daysAgo)
    {
        // Writes the local short date a given number of days back with a midnight time; 0 means
        // today.
        PlayerPrefs.SetString("DailyLastDate", DateTime.Now.AddDays(-daysAgo).ToShortDateString() + " 00:00:00");
    }

    [Fact]
    public void TodaysRewardIsCreditedOncePerDayAndTheDayAdvances()
    {
        var scene = Host.Scene("Menu");
        var daily = Daily(scene);
        // Five finished levels must be saved before the daily group shows at activation.
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("level" + i + "Finished", 1);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.True(daily.transform.Find("Group").gameObject.activeSelf);
        Assert.True(daily.rewardButton.activeSelf);

        // Claiming day 0 credits 100 coins, moves DailyID to 1 and marks today as claimed.
        daily.RewardButton();
        Assert.Equal(100, PlayerData.MyCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("DailyID"));
        Assert.True(DailyRewardManager.HasDailyRewardFinished());
        daily.CloseButton();

        // Reopening on the same day keeps the claim button hidden.
        daily.OpenButton();
        Assert.False(daily.rewardButton.activeSelf);

        // Backdating the last claim by one day makes day 1's reward (5 keys) claimable, and
        // DailyID moves on to 2.
        SavedLastClaim(1);
        daily.OpenButton();
        Assert.True(daily.rewardButton.activeSelf);
        daily.RewardButton();
        Assert.Equal(5, PlayerData.MyKeys);
        Assert.Equal(2, PlayerPrefs.GetInt("DailyID"));
        // 0.1 s is (int)(0.1 * 30) + 1 = 4 frames, enough for the claimed icon to be placed under
        // day 1.
        Host.Run(0.1f);
        Assert.NotNull(daily.rewards[1].transform.Find("getIcon"));
    }

    [Fact]
    public void AMissedDayStartsTheRewardsOverAndTheLastDayWrapsToTheFirst()
    {
        var scene = Host.Scene("Menu");
        var daily = Daily(scene);
        PlayerPrefs.SetInt("DailyID", 2);
        // A last claim three days back breaks the run, so opening the panel resets DailyID from 2
        // to 0 and the claim button shows.
        SavedLastClaim(3);
        scene.SetActive(true);
        daily.OpenButton();
        Assert.Equal(0, PlayerPrefs.GetInt("DailyID"));
        Assert.True(daily.rewardButton.activeSelf);

        PlayerPrefs.SetInt("DailyID", 29);
        // Adds day 0 to the end, then keeps inserting day 1 at the front until there are 30
        // entries; claiming at index 29 is then expected to wrap DailyID to 0.
        daily.rewards.Add(daily.rewards[0]);
        while (daily.rewards.Count < 30) daily.rewards.Insert(0, daily.rewards[1]);
        daily.RewardButton();
        Assert.Equal(0, PlayerPrefs.GetInt("DailyID"));
    }

    /// <summary>
    /// Level id 7, an entry cost of 2 keys, and a lock that opens once level 6 is finished.
    /// </summary>
    static ArenaLevel Arena(GameObject scene)
    {
        var arena = scene.Add<ArenaLevel>("Arena1");
        arena.levelinfo.levelType = LevelInfos.LevelType.Arena;
        arena.levelinfo.levelID = 7;
        arena.needKeys = 2;
        arena.timesText = arena.gameObject.Add<Text>("Times");
        arena.buttonMask = arena.gameObject.Child("Mask");
        arena.gameObject.Add<ArenaLock>("Lock").targetLevel = 6;
        return arena;
    }

    [Fact]
    public void AnArenaIsEnteredForKeysAndATryAndItsPointsBuyRewards()
    {
        var scene = Host.Scene("Menu");
        var arena = Arena(scene);
        scene.Add<ParticleSystem>("ArenaPurchaseEffect");
        var shop = scene.Add<ArenaRewardButton>("ArenaReward");
        shop._type = ArenaRewardButton.type.SkillStones;
        shop.arenaPoints = 50;
        shop.rewardCount = 4;
        shop.arenaPointsText = shop.gameObject.Add<Text>("Points");
        SmallTipType? tip = null;
        SmallTipsManager._showSmallTip += type => tip = type;
        string loaded = null;
        Engine.sceneBuilder = name => loaded = name;
        // Level 6 cleared and 3 keys saved before activation: the lock hides and the tries text
        // shows 3.
        PlayerPrefs.SetInt("level6Finished", 1);
        PlayerData.SaveKeys(3);
        scene.SetActive(true);
        Assert.False(arena.transform.Find("Lock").gameObject.activeSelf);
        Assert.Equal("3", arena.timesText.text);

        // Entering sets this arena's infos and id on Manager, requests the Level scene, spends 2
        // of the 3 keys and uses one of the 3 tries.
        arena.ButtonClick();
        Engine.Frames(1);
        Assert.Equal("Level", loaded);
        Assert.Same(arena.levelinfo, Manager.levelInfo);
        Assert.Equal(7, Manager.levelId);
        Assert.Equal(1, PlayerData.MyKeys);
        Assert.Equal(2, PlayerData.GetChallengeTimes("Arena1"));

        // With 60 points the 50-point purchase succeeds once, for 4 stones and 10 points left; the
        // second is refused with the not-enough-points tip.
        PlayerData.SetArenaPoints(60, 0);
        shop.ButtonClick();
        shop.ButtonClick();
        Assert.Equal(4, PlayerData.MySkillStone);
        Assert.Equal(10, PlayerData.GetArenaPoints());
        Assert.Equal(SmallTipType.NotEnoughArenaPoints, tip);
    }

    [Fact]
    public void AnArenaStaysLockedUntilItsLevelIsClearedNeedsKeysAndItsTriesComeBackOnANewServerDay()
    {
        var scene = Host.Scene("Menu");
        var arena = Arena(scene);
        var daily = Daily(scene);
        SmallTipType? tip = null;
        SmallTipsManager._showSmallTip += type => tip = type;
        scene.SetActive(true);
        // Level 6 is not finished, so the lock shows; with no keys a click gives the keys tip and
        // uses no try.
        Assert.True(arena.transform.Find("Lock").gameObject.activeSelf);

        arena.ButtonClick();
        Assert.Equal(SmallTipType.NotEnoughKeys, tip);
        Assert.Equal(3, PlayerData.GetChallengeTimes("Arena1"));

        // Three uses bring the tries to zero, and the arena is toggled off and on so its start-up
        // code masks the button.
        PlayerData.SetChallengeTimes("Arena1");
        PlayerData.SetChallengeTimes("Arena1");
        PlayerData.SetChallengeTimes("Arena1");
        arena.gameObject.SetActive(false);
        arena.gameObject.SetActive(true);
        Assert.True(arena.buttonMask.activeSelf);
        // Opening the daily panel on a new day, with the last claim yesterday, brings the arena
        // back to 3 tries and removes the mask.
        PlayerPrefs.SetInt("DailyID", 1);
        SavedLastClaim(1);
        daily.OpenButton();
        Assert.Equal("3", arena.timesText.text);
        Assert.False(arena.buttonMask.activeSelf);

        // After today's claim and one try, reopening the panel the same day does not refill the
        // tries, which stay at 2.
        daily.RewardButton();
        PlayerData.SetChallengeTimes("Arena1");
        daily.OpenButton();
        Assert.Equal(2, PlayerData.GetChallengeTimes("Arena1"));
    }
}
