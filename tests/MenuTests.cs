/*
 * Drives the menu scene through its buttons and checks what the scripts save to PlayerPrefs, put
 * in statics and show as sprites or text. Each test gets a fresh engine from Host.Scene and builds
 * the scene's objects with the Scenes helpers while the root is still inactive. It then presets
 * PlayerPrefs and statics, activates the root and steps frames with Host.Run. Scene loads are
 * caught by swapping Engine.sceneBuilder for a lambda, and tip events by adding handlers to static
 * delegates, which Host.Scene sets back to null on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Returns the sprite name of the Image on the same object as the component; it throws a null
    /// reference if the object has no Image.
    /// </summary>
    static string Sprite(Component c) { return c.GetComponent<Image>().sprite.name; }

    [Fact]
    public void TheLevelMapShowsEachLevelsStateForTheChosenDifficulty()
    {
        var scene = Host.Scene("Menu");
        var (selector, levels) = scene.LevelMap();
        // These flags are written before SetActive(true) so the map's scripts find them when they
        // first run on activation.
        PlayerPrefs.SetInt("level0Finished", 1);
        PlayerPrefs.SetInt("level1Finished", 1);
        scene.SetActive(true);
        // Host.Run(0.5f) steps (int)(0.5 * 30) + 1 = 16 engine frames.
        Host.Run(0.5f);
        // On the starting difficulty, levels 0 and 1 are finished and show as cleared, and level
        // 2, built as the boss level, shows the boss sprite.
        Assert.Equal(new[] { "LevelClear", "LevelClear", "LevelBoss" }, levels.ConvertAll(Sprite));

        // With a team level of 25 the first hard difficulty opens and the second stays locked with
        // its tip shown, as the next asserts expect.
        TeamLevelManager.teamLevel = 25;
        selector.OpenButton();
        Assert.True(selector.group.activeSelf);
        Assert.True(selector.hardButton1.enabled);
        Assert.False(selector.lock1.activeSelf);
        Assert.True(selector.lock2.activeSelf && selector.tip2.activeSelf);
        Assert.False(selector.hardButton2.enabled);

        selector.Hard1Button();
        Host.Run(0.5f);
        // No progress is saved for difficulty 1, so only the first level is open and the boss
        // level's button is disabled.
        Assert.Equal(1, Manager.levelInfo.difficultyLevel);
        Assert.Equal("Normal", Sprite(GameObject.Find("DifficultyButton").transform));
        Assert.Equal(new[] { "LevelActivate", "LevelLocked", "LevelLocked" }, levels.ConvertAll(Sprite));
        Assert.False(levels[2].GetComponent<Button>().enabled);
        Assert.False(selector.group.activeSelf);
        Assert.Null(GameObject.Find("BossFire(Clone)"));

        // Going back to the normal difficulty must leave exactly one activate marker and one boss
        // fire under Stage, so switching must not pile up clones.
        selector.OpenButton();
        selector.NormalButton();
        Host.Run(0.5f);
        var markers = GameObject.Find("Stage").GetComponentsInChildren<Transform>();
        Assert.Single(System.Array.FindAll(markers, m => m.name == "ActivateTip(Clone)"));
        Assert.Single(System.Array.FindAll(markers, m => m.name == "BossFire(Clone)"));
    }

    [Fact]
    public void ALevelsInfoOpensAndItsFightButtonLoadsTheLevel()
    {
        var scene = Host.Scene("Menu");
        var (_, levels) = scene.LevelMap();
        var info = scene.Add<LevelInfosManager>("LevelInfos");
        info.gameObject.AddComponent<RectTransform>();
        // Fills every public Text, Image and GameObject field of the info panel with a child named
        // after the field, so the panel has no null references when it opens.
        foreach (var field in typeof(LevelInfosManager).GetFields())
            if (field.FieldType == typeof(Text)) field.SetValue(info, info.gameObject.Add<Text>(field.Name));
            else if (field.FieldType == typeof(Image)) field.SetValue(info, info.gameObject.Image(field.Name));
            else if (field.FieldType == typeof(GameObject)) field.SetValue(info, info.gameObject.Child(field.Name));
        levels[1].infos.levelName = "Forest";
        levels[1].infos.floorCount = 3;
        string loaded = null;
        // The lambda records the requested scene name in place of building a scene.
        Engine.sceneBuilder = name => loaded = name;
        scene.SetActive(true);
        Host.Run(0.5f);

        levels[1].OnButtonClick();
        Host.Run(0.5f);
        // Clicking a level button hands that button's own infos object to Manager and stores the
        // button's index as the level id.
        Assert.Same(levels[1].infos, Manager.levelInfo);
        Assert.Equal(1, Manager.levelId);
        Assert.Equal("Forest", info.levelName.text);
        Assert.Equal("LevelUnCleared", info.levelClearIcon.sprite.name);
        Assert.Equal(Vector3.one, info.transform.localScale);

        info.FightButton();
        // The check comes after one more engine frame, so the load requested by FightButton has
        // been handled when loaded is read.
        Engine.Frames(1);
        Assert.Equal("Level", loaded);
    }

    [Fact]
    public void AHeroDraggedIntoATeamSlotIsSavedAndSpawnsInTheLevel()
    {
        var scene = Host.Scene("Menu");
        var team = scene.Team();
        team.gameObject.AddComponent<Camera>();
        // The archer is unlocked only after its Hero call, but before activation, so the team
        // screen reads the unlock flag when it starts.
        var archer = team.gameObject.Hero<Archer>(Characters.Archer);
        team.gameObject.Hero<warrior>(Characters.Warrior);
        PlayerPrefs.SetInt("ArcherisUnlock", 1);
        scene.Add<PlayerSelector>("PlayerSelector").gameObject.AddComponent<Camera>();
        scene.SetActive(true);
        Host.Run(0.5f);
        // Slot 0 starts with the warrior and the team level reads 1 before any hero is dragged in.
        Assert.Equal("Warrior", team.activatePlayers[0].name);
        Assert.Equal(1, TeamLevelManager.teamLevel);

        // Sends the press, the overlap with slot 1's collider and the release as the engine's
        // messages would arrive, which counts as dropping the archer on that slot.
        archer.SendMessage("OnMouseDown");
        archer.SendMessage("OnTriggerStay2D", team.creators[1].GetComponent<Collider2D>());
        archer.SendMessage("OnMouseUp");
        Assert.Same(archer.gameObject, team.activatePlayers[1]);
        Assert.Equal(team.creators[1].transform.position, archer.transform.position);
        // BackButton writes the team to PlayerPrefs, with slot 1 saved under "Creator1".
        team.BackButton();
        Assert.Equal("Archer", PlayerPrefs.GetString("Creator1"));

        // A null parent makes Hero build a prefab, registered here so the level can load the
        // archer from "Players/Archer".
        Engine.AddResource("Players/Archer", Scenes.Hero<Archer>(null, Characters.Archer).gameObject);
        // The level is built with its root inactive and then activated, so its scripts start only
        // once all its objects exist; the empty list gives it one floor with no enemies.
        Engine.sceneBuilder = name =>
        {
            var level = new GameObject(name);
            level.SetActive(false);
            level.LevelObjects(new List<GameObject>());
            level.SetActive(true);
        };
        GameObject.Find("PlayerSelector").GetComponent<PlayerSelector>().PlayButton();
        Host.Run(0.5f);
        Assert.Equal("Level", Application.loadedLevelName);
        // Each saved slot spawns its hero as a clone under the slot object of the same index.
        Assert.NotNull(GameObject.Find("Creator1").transform.Find("Archer(Clone)"));
        Assert.NotNull(GameObject.Find("Creator0").transform.Find("Warrior(Clone)"));
    }

    [Fact]
    public void UnlockingAHeroCostsCoinsAndIsSaved()
    {
        var scene = Host.Scene("Menu");
        var heroes = scene.CharacterScreen();
        var unlock = scene.Add<UnlockPlayerButton>("Unlock");
        unlock.scrollSwitch = heroes;
        ResourceType? notEnough = null;
        // Host.Scene nulls static delegate fields at the start of each test, so this handler
        // cannot carry into another test.
        SmallTipsManager._showNotEnough += (type, open) => notEnough = type;
        scene.SetActive(true);
        Host.Run(0.5f);
        GameObject.Find("Settings").GetComponent<MyPlayerSettings>().CharacterButton(true);
        heroes.MoveRightButton();
        Assert.Equal(Vector3.one, heroes.lockText.transform.localScale);

        // The expected values imply SaveCoins adds to the balance and the unlock costs 2000: 1999
        // is refused with a coins tip and left untouched, then 1999 + 1 = 2000 pays exactly and
        // leaves 0.
        PlayerData.SaveCoins(1999);
        unlock.ButtonClick();
        Assert.Equal(ResourceType.Coins, notEnough);
        Assert.Equal(1999, PlayerData.MyCoins);

        PlayerData.SaveCoins(1);
        unlock.ButtonClick();
        Assert.Equal(0, PlayerData.MyCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("ArcherisUnlock"));
        // Once the archer is unlocked the lock text is hidden by scaling it to zero.
        Assert.Equal(Vector3.zero, heroes.lockText.transform.localScale);
        heroes.MoveLeftButton();
        heroes.MoveLeftButton();
        Assert.Equal("Warrior", heroes.thisInfos.name);
    }

    [Fact]
    public void StatPointsAreSpentIntoTheChosenStatAndTheBadgeFollows()
    {
        var scene = Host.Scene("Menu");
        var heroes = scene.CharacterScreen();
        var badge = scene.Add<SpCountTip>("SpCount");
        badge.gameObject.Add<Text>("Count");
        // Two stat points saved for the warrior, and a badge count of 2 to match, so the badge can
        // be seen to drop to zero.
        PlayerPrefs.SetInt("WarriorspPoint", 2);
        PlayerPrefs.SetInt("SpCount", 2);
        scene.SetActive(true);
        Host.Run(0.5f);
        var settings = GameObject.Find("Settings").GetComponent<MyPlayerSettings>();
        var stats = GameObject.Find("Stats").GetComponent<PlayerInfoSwitch>();
        settings.CharacterButton(true);
        settings.InfoButton();
        // InfoButton opens the stats panel, and the test expects the saved points in its header
        // text.
        Assert.Equal("Stat Points: 2", stats.spText.text);

        // Each button spends one point: strength and stamina go to 1 and the points to 0, and the
        // strength text reads 10 + 1 = 11 from the base of 10 that Scenes.Hero sets.
        stats.StrButton();
        stats.StaButton();
        Assert.Equal(1, PlayerPrefs.GetInt("Warriorstr"));
        Assert.Equal(1, PlayerPrefs.GetInt("Warriorsta"));
        Assert.Equal(0, PlayerPrefs.GetInt("WarriorspPoint"));
        Assert.Equal("11", stats.strText.text);
        Assert.Equal(0, SpTipManager.spCount);
        Assert.Equal(Vector3.zero, badge.transform.localScale);

        // With no points left a third button adds nothing and the add buttons are disabled.
        stats.AgiButton();
        Assert.Equal(0, PlayerPrefs.GetInt("Warrioragi"));
        Assert.Equal(0, SpTipManager.spCount);
        Assert.False(stats.AddButtons[0].GetComponent<Button>().enabled);
    }

    [Fact]
    public void ASkillIsRaisedALevelForItsStonesAndItsBattleMultiplierFollows()
    {
        var scene = Host.Scene("Menu");
        scene.CharacterScreen();
        ResourceType? notEnough = null;
        SmallTipsManager._showNotEnough += (type, open) => notEnough = type;
        // One skill stone pays for exactly one upgrade, from Lv.01 to Lv.02.
        PlayerData.SaveSkillStone(1);
        scene.SetActive(true);
        Host.Run(0.5f);
        var settings = GameObject.Find("Settings").GetComponent<MyPlayerSettings>();
        var skills = GameObject.Find("Skills").GetComponent<SkillUpgradeSwitch>();
        settings.CharacterButton(true);
        settings.SkillButton();
        skills.SkillButton(1);
        Assert.Equal("Lv.01", skills.infoSwitch.lv.text);

        skills.UpgradeButton();
        Assert.Equal(0, PlayerData.MySkillStone);
        Assert.Equal("Lv.02", skills.infoSwitch.lv.text);
        var hero = GameObject.Find("Warrior").GetComponent<Players>();
        // A skill hit then uses the new level, with a multiplier of 2 at Lv.02.
        hero.player.SkillHit(SkillType.Skill01);
        Assert.Equal(2f, hero.player.skillMult);

        // The second upgrade fails for lack of stones, and the saved skill value stays at 1.
        skills.UpgradeButton();
        Assert.Equal(ResourceType.SkillStone, notEnough);
        Assert.Equal(1, PlayerPrefs.GetInt("WarriorSkill01"));
    }

    [Fact]
    public void AMapChestCreditsItsRewardOncePerDifficulty()
    {
        var scene = Host.Scene("Menu");
        var (selector, levels) = scene.LevelMap();
        // The chest image starts with the closed "SmallChest" sprite, and its button is chained to
        // level 0 through lastLevel.
        var chest = scene.Image("Chest1", "SmallChest").gameObject;
        chest.AddComponent<Button>();
        var button = chest.AddComponent<ChestRewardButton>();
        button.lastLevel = levels[0];
        button.line = scene.Image("ChestLine");
        // One reward object for each of coins, skill stones and keys, each with a Count text for
        // its amount.
        foreach (var type in new[] { ChestRewardAnimation.type.coins, ChestRewardAnimation.type.skillStone, ChestRewardAnimation.type.key })
        {
            var reward = scene.Image("Reward" + type);
            reward.gameObject.Add<Text>("Count");
            reward.gameObject.AddComponent<ChestRewardAnimation>()._type = type;
        }
        // With level 0 finished the chest is enabled at activation.
        PlayerPrefs.SetInt("level0Finished", 1);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.True(chest.GetComponent<Button>().enabled);

        button.ButtonClick();
        Host.Run(1);
        // The rewards are random within these ranges; Host.Scene seeds Random with 7 so each run
        // draws the same amounts.
        Assert.InRange(PlayerData.MyCoins, 1000, 1499);
        Assert.InRange(PlayerData.MySkillStone, 1, 9);
        Assert.InRange(PlayerData.MyKeys, 3, 7);
        Assert.False(chest.GetComponent<Button>().enabled);

        selector.OpenButton();
        selector.NormalButton();
        Host.Run(0.5f);
        // Back on the normal difficulty the chest shows as opened; on difficulty 1 it shows closed
        // and disabled, since level 0 is not finished there.
        Assert.Equal("SmallChestOpen", Sprite(chest.transform));
        selector.OpenButton();
        selector.Hard1Button();
        Host.Run(0.5f);
        Assert.Equal("SmallChest", Sprite(chest.transform));
        Assert.False(chest.GetComponent<Button>().enabled);

        // The key "level0Finished2" marks level 0 done on the second hard difficulty, and there
        // the chest becomes claimable again.
        PlayerPrefs.SetInt("level0Finished2", 1);
        selector.OpenButton();
        selector.Hard2Button();
        Host.Run(0.5f);
        Assert.True(chest.GetComponent<Button>().enabled);
    }

    [Fact]
    public void CombatPowerAndTeamLevelComeFromTheHeroesAndAreReported()
    {
        var scene = Host.Scene("Menu");
        scene.CharacterScreen();
        var group = scene.Add<CombatGroup>("CombatGroup");
        group.combatPowerText = group.gameObject.Add<Text>("Power");
        group.leaderText = group.gameObject.Add<Text>("Leader");
        group.rankCountText = group.gameObject.Add<Text>("Rank");
        group.loadingIcon = group.gameObject.Child("Loading");
        scene.Add<Text>("TeamLevelText");
        // Warrior level 5 and strength 4 are preset; the first three heroes go into the team
        // slots, and the assassin stays out of it.
        PlayerPrefs.SetInt("Warriorlv", 5);
        PlayerPrefs.SetInt("Warriorstr", 4);
        var team = scene.Team();
        // The locked marker prefab is registered under "UI/Locked" for the heroes the screen shows
        // as locked.
        Engine.AddResource("UI/Locked", Engine.Prefab("Locked"));
        var heroes = new[] { Characters.Warrior, Characters.Archer, Characters.Mage, Characters.Assassin };
        for (int i = 0; i < heroes.Length; i++)
        {
            team.gameObject.Hero<Players>(heroes[i]);
            if (i < 3) PlayerPrefs.SetString("Creator" + i, heroes[i].ToString());
        }
        scene.SetActive(true);

        // No frames are run: the team level, combat power and reported capacity, 4 * 70 + 4 = 284,
        // must all be set during activation.
        Assert.Equal(2, TeamLevelManager.teamLevel);
        Assert.Equal("2", GameObject.Find("TeamLevelText").GetComponent<Text>().text);
        Assert.Equal(4 * 70 + 4, CombatPowerManager.GetCombatPower());
        Assert.Equal(284L, MyGameCenter.FightingCapacity);
        Assert.Equal("284", group.combatPowerText.text);

        var settings = GameObject.Find("Settings").GetComponent<MyPlayerSettings>();
        // CharacterButton(false) hides the combat group.
        settings.CharacterButton(false);
        Assert.False(group.gameObject.activeSelf);
        // After five finished levels, the same call on a reactivated group shows its loading icon.
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("level" + i + "Finished", 1);
        group.gameObject.SetActive(true);
        settings.CharacterButton(false);
        Assert.True(group.loadingIcon.activeSelf);
    }
}
