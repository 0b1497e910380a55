using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static void Cleared(int levels)
    {
        for (int i = 0; i < levels; i++) PlayerPrefs.SetInt("level" + i + "Finished", 1);
    }

    // The level-up tip as the Menu scene holds it: the menu's buttons it locks, its pointing hands and its group.
    static LevelUpTip LevelUpTip(GameObject scene)
    {
        var tip = scene.Add<LevelUpTip>("LevelUpTip");
        tip.buttons = new GameObject[18];
        for (int i = 0; i < 18; i++)
        {
            tip.buttons[i] = tip.gameObject.Child("Button" + i);
            tip.buttons[i].AddComponent<Button>();
            tip.buttons[i].AddComponent<BoxCollider2D>();
        }
        tip.hands = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tip.hands[i] = tip.gameObject.Child("Hand" + i);
            tip.hands[i].SetActive(false);
        }
        tip.group = tip.gameObject.Child("Group");
        tip.group.SetActive(false);
        return tip;
    }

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
        ScrollViewManager.OnScrollFinished(new ScrollInfos { name = "Warrior" });
        settings.CharacterButton(true);
        Assert.True(tip.hands[1].activeSelf && !tip.hands[0].activeSelf);
        settings.InfoButton();
        Assert.True(tip.hands[2].activeSelf && !tip.hands[1].activeSelf);
        Assert.Equal(0, HelpManager.HasFinishedLevelUp);
        GameObject.Find("Stats").GetComponent<PlayerInfoSwitch>().StrButton();
        Assert.True(tip.hands[3].activeSelf && !tip.hands[2].activeSelf);
        Assert.Equal(1, HelpManager.HasFinishedLevelUp);

        var again = new GameObject("Menu");
        again.SetActive(false);
        var next = LevelUpTip(again);
        again.SetActive(true);
        Host.Run(0.5f);
        Assert.False(next.gameObject.activeSelf);
    }

    [Fact]
    public void TipsShowOnlyAtTheirStageAndNotWhenTutorialsAreCancelled()
    {
        var scene = Host.Scene("Menu");
        var button = scene.Child("ArenaButton").AddComponent<ButtonEnableSwitch>();
        button.targetLevel = 5;
        var pointer = scene.Image("Pointer").gameObject.AddComponent<StartLevel1>();
        pointer.levelID = 3;
        var tip = LevelUpTip(scene);
        Cleared(3);
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.False(button.gameObject.activeSelf);
        Assert.True(pointer.gameObject.activeSelf);
        Assert.False(tip.gameObject.activeSelf);
        MenuManager.OnLevelInfo(new LevelInfos { levelID = 3 });
        Assert.False(pointer.gameObject.activeSelf);

        SlashTools.cancelTutorial = true;
        try
        {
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
        var reward = scene.Image("SwordOfWar").gameObject.AddComponent<LevelRewardTipButton>();
        reward.displayer = displayer;
        var item = Engine.Prefab("SwordOfWar");
        item.AddComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/SwordOfWar");
        item.AddComponent<Equips>().propertys.danmage = new Vector2(10, 20);
        Engine.AddResource("Equips/SwordOfWar", item);
        scene.SetActive(true);

        MenuManager.OnLevelInfo(new LevelInfos { levelID = 1 });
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
