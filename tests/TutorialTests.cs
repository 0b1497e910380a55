/*
 * Checks the tutorial tips in the Menu and in a level. Each tip shows only at its stage, enables
 * and disables the menu buttons it holds step by step, moves its pointing hand as the player
 * follows it, and saves a finished flag so that a later scene turns it off. Tip<T> builds any tip
 * type by reflection, and Cleared reaches a stage by marking levels finished in PlayerPrefs.
 * CharacterScreen supplies the Settings, Stats and Skills objects the tips react to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Sets level0Finished through level(n-1)Finished to 1, so Cleared(3) marks levels 0, 1 and 2.
    /// </summary>
    static void Cleared(int levels)
    {
        for (int i = 0; i < levels; i++) PlayerPrefs.SetInt("level" + i + "Finished", 1);
    }

    // A tip as the Menu scene holds it: the menu's buttons it locks, its pointing hands (an array or tipHand1...) and its group.
    static T Tip<T>(GameObject scene, int buttons, int hands) where T : MonoBehaviour
    {
        // Button0 onward get a Button and a Collider2D and stay active. Hand0 onward start
        // inactive, so the tests can see which hand a step turns on. LevelUpTip(scene) creates 18
        // + 5 = 23 such children.
        var tip = scene.Add<T>(typeof(T).Name);
        var parts = new GameObject[buttons + hands];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = tip.gameObject.Child(i < buttons ? "Button" + i : "Hand" + (i - buttons));
            if (i < buttons)
            {
                parts[i].AddComponent<Button>();
                parts[i].AddComponent<Collider2D>();
            }
            else parts[i].SetActive(false);
        }
        typeof(T).GetField("buttons").SetValue(tip, parts[..buttons]);
        // Tip types with a hands array get the hand slice. The others get fields tipHand1,
        // tipHand2 and so on, so Hand0 goes to tipHand1.
        if (typeof(T).GetField("hands") != null) typeof(T).GetField("hands").SetValue(tip, parts[buttons..]);
        else for (int i = 0; i < hands; i++) typeof(T).GetField("tipHand" + (i + 1)).SetValue(tip, parts[buttons + i]);
        var group = tip.gameObject.Child("Group");
        // Group starts inactive, so the asserts show that the tip itself turns it on.
        group.SetActive(false);
        typeof(T).GetField("group").SetValue(tip, group);
        return tip;
    }

    static LevelUpTip LevelUpTip(GameObject scene) { return Tip<LevelUpTip>(scene, 18, 5); }

    /// <summary>
    /// Two cleared levels and one Warrior stat point bring up the level-up tip at hand 0, with
    /// button 6 locked and button 4 open. The character button, the info button and spending a
    /// strength point move the hand from 1 to 2 to 3, and only the strength step sets
    /// HasFinishedLevelUp to 1.
    /// </summary>
    [Fact]
    public void TheLevelUpTipLeadsThroughSpendingAStatPointAndSavesItsFlag()
    {
        var scene = Host.Scene("Menu");
        scene.CharacterScreen();
        var tip = LevelUpTip(scene);
        Cleared(2);
        PlayerPrefs.SetInt("WarriorspPoint", 1);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.True(tip.group.activeSelf && tip.hands[0].activeSelf);
        Assert.False(tip.buttons[6].GetComponent<Button>().enabled);
        Assert.True(tip.buttons[4].GetComponent<Button>().enabled);

        var settings = GameObject.Find("Settings").GetComponent<MyPlayerSettings>();
        settings.CharacterButton(true);
        Assert.True(tip.hands[1].activeSelf && !tip.hands[0].activeSelf);
        settings.InfoButton();
        Assert.True(tip.hands[2].activeSelf && !tip.hands[1].activeSelf);
        Assert.Equal(0, HelpManager.HasFinishedLevelUp);
        GameObject.Find("Stats").GetComponent<PlayerInfoSwitch>().StrButton();
        Assert.True(tip.hands[3].activeSelf && !tip.hands[2].activeSelf);
        Assert.Equal(1, HelpManager.HasFinishedLevelUp);

        // A fresh Menu built after the flag is saved finds its LevelUpTip inactive once it starts.
        var again = new GameObject("Menu");
        again.SetActive(false);
        var next = LevelUpTip(again);
        again.SetActive(true);
        Host.Run(0.5f);
        Assert.False(next.gameObject.activeSelf);
    }

    /// <summary>
    /// With four cleared levels the player has 2000 coins and the unlock tip shows hand 0. Button
    /// 18 is open while hand 1 is shown and locked once the hero list moves right. Unlocking then
    /// shows hand 4 with hand 3 off and saves both ArcherisUnlock and HasUnlockPlayer as 1.
    /// </summary>
    [Fact]
    public void TheUnlockTipLeadsToTheNextHeroAndHisUnlockAndSavesItsFlag()
    {
        var scene = Host.Scene("Menu");
        var heroes = scene.CharacterScreen();
        var unlock = scene.Add<UnlockPlayerButton>("Unlock");
        unlock.scrollSwitch = heroes;
        var tip = Tip<UnlockPlayerTip>(scene, 21, 6);
        Cleared(4);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.Equal(2000, PlayerData.MyCoins);
        Assert.True(tip.group.activeSelf && tip.hands[0].activeSelf);

        GameObject.Find("Settings").GetComponent<MyPlayerSettings>().CharacterButton(true);
        Assert.True(tip.hands[1].activeSelf && tip.buttons[18].GetComponent<Button>().enabled);
        heroes.MoveRightButton();
        Assert.True(tip.hands[2].activeSelf && !tip.buttons[18].GetComponent<Button>().enabled);
        unlock.ButtonClick();
        Assert.True(tip.hands[4].activeSelf && !tip.hands[3].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ArcherisUnlock"));
        Assert.Equal(1, HelpManager.HasUnlockPlayer);
    }

    /// <summary>
    /// Three cleared levels and one skill stone bring up the skill-stone tip. It names its hands
    /// tipHand1 to tipHand6, so Tip&lt;T&gt; takes its field path.
    /// </summary>
    [Fact]
    public void TheSkillStoneTipLeadsThroughASkillUpgradeAndSavesItsFlag()
    {
        var scene = Host.Scene("Menu");
        scene.CharacterScreen();
        var tip = Tip<SkillStoneTip>(scene, 19, 6);
        tip.campButton = scene.Add<Button>("CampButton");
        Cleared(3);
        PlayerData.SaveSkillStone(1);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.True(tip.group.activeSelf && tip.tipHand1.activeSelf);
        Assert.False(tip.buttons[18].GetComponent<Button>().enabled);

        var settings = GameObject.Find("Settings").GetComponent<MyPlayerSettings>();
        var skills = GameObject.Find("Skills").GetComponent<SkillUpgradeSwitch>();
        settings.CharacterButton(true);
        // Opening the character screen and then the skill page leaves tipHand3 on and tipHand2
        // off.
        settings.SkillButton();
        Assert.True(tip.tipHand3.activeSelf && !tip.tipHand2.activeSelf);
        // Choosing skill 1 reopens button 18, upgrading saves the finished flag, and closing the
        // skills page shows tipHand6 with button 3 open.
        skills.SkillButton(1);
        Assert.True(tip.tipHand4.activeSelf && tip.buttons[18].GetComponent<Button>().enabled);
        skills.UpgradeButton();
        Assert.True(tip.tipHand5.activeSelf && !tip.tipHand4.activeSelf);
        Assert.True(HelpManager.HasFinishedSkillStoneTip());
        skills.CloseButton();
        Assert.True(tip.tipHand6.activeSelf && tip.buttons[3].GetComponent<Button>().enabled);
    }

    /// <summary>
    /// With three cleared levels, an arena button whose target level is 5 stays hidden, the pointer
    /// for level 3 shows until that level's button is clicked, and the level-up tip is off.
    /// </summary>
    [Fact]
    public void TipsShowOnlyAtTheirStageAndNotWhenTutorialsAreCancelled()
    {
        var scene = Host.Scene("Menu");
        var button = scene.Child("ArenaButton").AddComponent<ButtonEnableSwitch>();
        button.targetLevel = 5;
        var pointer = scene.Image("Pointer").gameObject.AddComponent<StartLevel1>();
        pointer.levelID = 3;
        var (_, levels) = scene.LevelMap(4);
        var tip = LevelUpTip(scene);
        Cleared(3);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.False(button.gameObject.activeSelf);
        Assert.True(pointer.gameObject.activeSelf);
        Assert.False(tip.gameObject.activeSelf);
        levels[3].OnButtonClick();
        Assert.False(pointer.gameObject.activeSelf);

        // cancelTutorial is static, so the finally block resets it and a failed assert cannot
        // carry it into other tests.
        SlashTools.cancelTutorial = true;
        try
        {
            // Only levels 0 and 1 stay cleared, yet with tutorials cancelled the arena button
            // shows and the level-up tip stays off.
            PlayerPrefs.DeleteKey("level2Finished");
            var later = new GameObject("Later");
            later.SetActive(false);
            var unlocked = later.Child("ArenaButton").AddComponent<ButtonEnableSwitch>();
            unlocked.targetLevel = 5;
            var cancelled = LevelUpTip(later);
            later.SetActive(true);
            Host.Run(0.5f);
            Assert.True(unlocked.gameObject.activeSelf);
            Assert.False(cancelled.gameObject.activeSelf);
        }
        finally { SlashTools.cancelTutorial = false; }
    }

    /// <summary>
    /// In level 5 the auto-attack tip shows and disables both the hero's Collider2D and the setting
    /// button. Switching the HUD's auto-fight toggle on and calling OnAutoFightCheck hides the tip,
    /// saves its flag and re-enables both.
    /// </summary>
    [Fact]
    public void TheAutoFightTipLocksTheBattleUntilAutoFightIsSwitchedOn()
    {
        var scene = Scenes.Level(new List<GameObject>());
        var hud = scene.Hud();
        var tip = scene.Add<AutoAttackTip>("AutoAttackTip");
        tip.group = tip.gameObject.Child("Group");
        tip.tipHand = tip.gameObject.Child("TipHand");
        tip.settingButton = scene.Add<Button>("SettingButton");
        tip.posionButton = scene.Add<Button>("PotionButton");
        tip.autoAttackButton = hud.autoFightSwitch;
        // levelId is set before activation, so the tip sees level 5 when it starts.
        Manager.levelId = 5;
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player");
        Assert.True(tip.group.activeSelf);
        Assert.False(hero.GetComponent<Collider2D>().enabled || tip.settingButton.enabled);

        hud.autoFightSwitch.isOn = true;
        hud.OnAutoFightCheck();
        Assert.False(tip.group.activeSelf);
        Assert.True(HelpManager.HasFinishedAutoAttackTip());
        Assert.True(hero.GetComponent<Collider2D>().enabled && tip.settingButton.enabled);
    }

    /// <summary>
    /// Clicking level 0's button shows the equip-info tip's group and locks the fight button.
    /// Pressing the reward hides the tip and shows the displayer filled from the item, with a
    /// damage range of 10 to 20 shown as "ATK 10 - 20". Releasing the reward hides the displayer.
    /// </summary>
    [Fact]
    public void TheRewardTipGoesWhenARewardIsPressedAndItsItemIsShown()
    {
        var scene = Host.Scene("Menu");
        var tip = scene.Add<EquipInfoTip>("EquipInfoTip");
        tip.buttons = new[] { scene.Add<Button>("FightButton").gameObject };
        tip.gameObject.Child("Group").SetActive(false);
        var displayer = scene.Add<EquipDisplayer>("Displayer");
        displayer.icon = displayer.gameObject.Image("Icon");
        displayer.nameText = displayer.gameObject.Add<Text>("Name");
        displayer.infoText = displayer.gameObject.Add<Text>("Info");
        displayer.gameObject.SetActive(false);
        var (_, levels) = scene.LevelMap(1);
        var reward = scene.Image("SwordOfWar").gameObject.AddComponent<LevelRewardTipButton>();
        reward.displayer = displayer;
        var item = Engine.Prefab("SwordOfWar");
        item.AddComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/SwordOfWar");
        item.AddComponent<Equips>().propertys.danmage = new Vector2(10, 20);
        // The resource is registered under the same name as the reward object, SwordOfWar.
        Engine.AddResource("Equips/SwordOfWar", item);
        scene.SetActive(true);

        levels[0].OnButtonClick();
        Assert.True(tip.transform.Find("Group").gameObject.activeSelf);
        Assert.False(tip.buttons[0].GetComponent<Button>().enabled);

        reward.Down();
        Assert.False(tip.gameObject.activeSelf);
        Assert.True(displayer.gameObject.activeSelf);
        Assert.Equal("SwordOfWar", displayer.nameText.text);
        Assert.Equal("ATK 10 - 20", displayer.infoText.text);
        reward.Up();
        Assert.False(displayer.gameObject.activeSelf);
    }
}
