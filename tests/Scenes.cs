// The objects of the game's scenes and prefabs, made as the scenes and the Resources folder hold them,
// with only what the scripts that the tests run read.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each helper adds the components and children the scripts read, and returns the main script so a
/// test can wire more fields or assert on it; prefabs that scripts load by path are registered with
/// Engine.AddResource.
/// </summary>
static class Scenes
{
    /// <summary>A hero as his prefab holds him: the hero script on a collider, his Spine child, bars and effects.</summary>
    public static T Hero<T>(this GameObject parent, Characters character, string name = null) where T : Players
    {
        // With no parent the hero is built as a stand-alone prefab, the form that
        // Engine.AddResource registers; otherwise it is placed as a scene child under the given
        // parent.
        var go = parent == null ? Engine.Prefab(name ?? character.ToString()) : parent.Child(name ?? character.ToString());
        go.tag = "Player";
        go.AddComponent<Collider2D>();
        var localization = go.AddComponent<CharacterLocalization>();
        // Adds three skills, Skill01 to Skill03, each with its icon loaded from the "Sprites/"
        // folder under the character name plus the skill name.
        for (int i = 1; i <= 3; i++)
            localization.skillSet.Add(new SkillInfos { skillName = "Skill0" + i, SkillInfo = "", icon = Resources.Load<Sprite>("Sprites/" + character + "Skill0" + i), localizations = new List<SkillLocalizations>() });
        var group = go.Child("SwitchGroup");
        group.Child("Shadow");
        group.Add<ParticleSystem>("TargetGreen");
        var hp = group.Add<HpSlider>("HpSlider");
        hp.front1 = hp.gameObject.Image("Front");
        hp.middle1 = hp.gameObject.Image("Middle");
        group.Add<SpSlider>("SpSlider").front1 = group.Image("SpFront");
        var exp = group.Add<ExpSlider>("ExpSlider");
        exp.lvText = exp.gameObject.Add<Text>("Lv");
        exp.slider = exp.gameObject.Image("Exp");
        group.Add<SpriteRenderer>("ActivateGlow").gameObject.AddComponent<ActivateAni>();
        go.Child("Effects").Add<ParticleSystem>("AddBuffEffect");
        go.Add<SkeletonAnimation>("Spine");
        var hero = go.AddComponent<T>();
        hero.character = character;
        // Strength, agility and magic start at 10 and stamina at 40, the bases the stat tests
        // build on.
        hero.baseStr = hero.baseAgi = hero.baseMag = 10;
        hero.baseSta = 40;
        // Only a warrior gets the effects for its first and third skills.
        var w = hero as warrior;
        if (w != null)
        {
            w.skill01Effect = go.Add<ParticleSystem>("Skill01Effect");
            w.skill03Effect = go.Add<ParticleSystem>("Skill03Effect");
        }
        return hero;
    }

    /// <summary>An enemy prefab: the enemy script on a collider tagged "Enemy", with Spine, HP and SP bars.</summary>
    public static T Enemy<T>(string name, int hp, Vector2 danmage) where T : Enemys
    {
        var go = Engine.Prefab(name);
        go.tag = "Enemy";
        go.AddComponent<Collider2D>();
        go.AddComponent<CharacterLocalization>();
        var group = go.Child("SwitchGroup");
        var slider = group.Add<HpSlider>("HpSlider");
        slider.front1 = slider.gameObject.Image("Front");
        slider.middle1 = slider.gameObject.Image("Middle");
        group.Add<SpSlider>("SpSlider").front1 = group.Image("SpFront");
        go.Add<SkeletonAnimation>("Spine");
        var enemy = go.AddComponent<T>();
        enemy.hp = hp;
        enemy.danmage = danmage;
        // Sets the enemy's coin drop count to 3.
        enemy.coinsDropTimes = 3;
        return enemy;
    }

    /// <summary>The Level scene's managers: camera, effects, heroes' and enemies' managers, the target arrow,
    /// the team slots (one a hero) and the enemy floors of level 0.</summary>
    public static GameObject Level(params List<GameObject>[] floors)
    {
        return Host.Scene("Level").LevelObjects(floors);
    }

    /// <summary>
    /// Extends a given root, so a sceneBuilder lambda can fill the Level scene it creates the way
    /// Level does for a fresh one.
    /// </summary>
    public static GameObject LevelObjects(this GameObject scene, params List<GameObject>[] floors)
    {
        var camera = scene.Add<Camera>("Main Camera");
        camera.tag = "MainCamera";

        var effects = scene.Add<EffectManager>("EffectManager");
        var hurt = Engine.Prefab("HurtText");
        hurt.AddComponent<HurtText>();
        effects.enemyHurtText = hurt.AddComponent<tk2dTextMesh>();
        var expText = Engine.Prefab("ExpText");
        expText.Add<SpriteRenderer>("Ground");
        // The exp text and the ap text share one text mesh.
        effects.expText = effects.apText = expText.AddComponent<tk2dTextMesh>();
        var buff = Engine.Prefab("Buff");
        buff.AddComponent<Buffs>().shield = buff.Add<ParticleSystem>("Shield");
        effects.buff = buff;

        scene.Add<PlayerManager>("PlayerManager");
        scene.Add<TargetIcon>("TargetIcon").gameObject.Add<tk2dSlicedSprite>("Arrow");

        var manager = scene.Add<EnemyManager>("EnemyManager");
        // Level 0 stays inactive while its spawn points at x = 3 and x = 5 and its creator's
        // floors are added.
        var level = manager.gameObject.Child("Level0");
        level.SetActive(false);
        level.Child("Pos0").transform.position = new Vector3(3, 0, 0);
        level.Child("Pos1").transform.position = new Vector3(5, 0, 0);
        var creator = level.AddComponent<EnemyCreartor>();
        // Each list passed in becomes one floor, whose enemies are that list's objects.
        foreach (var floor in floors) creator.floorSet.Add(new EnemySetting { enemys = floor });

        scene.Team();
        // The warrior prefab gets 50 strength in place of the base 10 and is registered under
        // "Players/Warrior" for the level to spawn.
        var hero = Hero<warrior>(null, Characters.Warrior);
        hero.baseStr = 50;
        Engine.AddResource("Players/Warrior", hero.gameObject);
        // Drop prefabs, each giving one resource: a coin 1, a coin bag 10, a skill stone 1 and a
        // key 1; each is registered under "Items/" plus its name.
        foreach (var (item, type, value) in new[] { ("Coin", ResourceType.Coins, 1), ("CoinBag", ResourceType.Coins, 10), ("SkillStone", ResourceType.SkillStone, 1), ("Key", ResourceType.Keys, 1) })
        {
            var drop = Engine.Prefab(item).AddComponent<Items>();
            drop.type = type;
            drop.value = value;
            Engine.AddResource("Items/" + item, drop.gameObject);
        }

        var gate = scene.Add<NextFloorGate>("NextFloorGate");
        gate.nextFloorButton = gate.gameObject.Child("NextFloorButton").transform;
        gate.gate_L = gate.gameObject.Child("Gate_L").transform;
        gate.gate_R = gate.gameObject.Child("Gate_R").transform;
        gate.floorNumGround = gate.gameObject.Child("FloorNum").transform;
        return scene;
    }

    /// <summary>The team's three slots, as both the Menu and the Level scenes hold them.</summary>
    public static PlayerCreatorManager Team(this GameObject scene)
    {
        var team = scene.Add<PlayerCreatorManager>("PlayerCreator");
        for (int i = 0; i < 3; i++)
        {
            var slot = team.gameObject.Child("Creator" + i);
            slot.tag = "PlayerCreator";
            slot.AddComponent<Collider2D>();
            // The slots sit at x = -3, -5 and -7.
            slot.transform.position = new Vector3(-3 - 2 * i, 0, 0);
            team.creators.Add(slot);
            // A null is added for each slot so activatePlayers has one entry per slot before any
            // hero is placed.
            team.activatePlayers.Add(null);
            team.tips.Add(team.gameObject.Child("Tip" + i));
            team.victroyPos.Add(team.gameObject.Child("VictroyPos" + i).transform);
        }
        return team;
    }

    /// <summary>The character screen: the heroes' carousel, the tabs and the stats panel.</summary>
    public static PlayerScrollSwitch CharacterScreen(this GameObject scene)
    {
        var heroes = scene.Add<PlayerScrollSwitch>("PlayerConnect");
        heroes.gameObject.Hero<warrior>(Characters.Warrior);
        heroes.gameObject.Hero<Archer>(Characters.Archer);
        heroes.lockText = heroes.gameObject.Child("LockText");
        // A prefab copy of the warrior is also registered under "Players/Warrior" for scripts that
        // load it by path.
        Engine.AddResource("Players/Warrior", Hero<warrior>(null, Characters.Warrior).gameObject);

        var settings = scene.Add<MyPlayerSettings>("Settings");
        var go = settings.gameObject;
        go.AddComponent<Camera>();
        settings.playerInfos = go.Child("PlayerInfos");
        settings.backGround = go.Child("BackGround");
        settings.displayRoot = go.Child("DisplayRoot").transform;
        settings.itemSwitchGroup = go.Child("ItemSwitchGroup").transform;
        settings.characterInfo = settings.itemSwitchGroup.gameObject.Child("CharacterInfo");
        settings.characterSkill = settings.itemSwitchGroup.gameObject.Child("CharacterSkill");
        settings.characterEquip = settings.itemSwitchGroup.gameObject.Child("CharacterEquip");
        // Each tab gets a "Group" child, which the Stats and Skills panels below are found under.
        foreach (var tab in new[] { settings.characterInfo, settings.characterSkill, settings.characterEquip }) tab.Child("Group");
        go.Add<PlayerSmallInfoSwitch>("SmallInfo");
        go.Add<PlayerClassSwitch>("ClassSwitch").gameObject.Add<Text>("ClassName");
        settings.invertoryText = go.Add<Text>("InventoryText");
        settings.skillsText = go.Add<Text>("SkillsText");
        settings.characterText = go.Add<Text>("CharacterText");
        settings.buttons = new[] { go.Child("ButtonPlayer").transform, go.Child("ButtonSkills").transform, go.Child("ButtonInventory").transform };

        var stats = settings.characterInfo.transform.Find("Group").gameObject.Add<PlayerInfoSwitch>("Stats");
        // Every public Text field of the stats panel gets a child text named after the field.
        foreach (var field in typeof(PlayerInfoSwitch).GetFields())
            if (field.FieldType == typeof(Text)) field.SetValue(stats, stats.gameObject.Add<Text>(field.Name));
        stats.expSlider = stats.gameObject.Image("ExpSlider");
        stats.levelUpWarning = stats.gameObject.Child("LevelUpWarning");
        // The four add buttons are images with a Button each, so a test can check whether they are
        // enabled.
        stats.AddButtons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            stats.AddButtons[i] = stats.gameObject.Image("Add" + i).gameObject;
            stats.AddButtons[i].AddComponent<Button>();
        }
        stats.playerConnect = heroes.transform;

        var skills = settings.characterSkill.transform.Find("Group").gameObject.Add<SkillUpgradeSwitch>("Skills");
        skills.infoSwitch = skills.gameObject.AddComponent<SkillInfoSwitch>();
        skills.infoSwitch.name = skills.gameObject.Add<Text>("Name");
        skills.infoSwitch.info = skills.gameObject.Add<Text>("Info");
        skills.infoSwitch.lv = skills.gameObject.Add<Text>("Lv");
        skills.infoSwitch.icon = skills.gameObject.Image("Icon");
        skills.infoSwitch.skillTip = skills.gameObject.Child("SkillTip");
        return heroes;
    }

    /// <summary>The victory screen with its two chests, and the level's name banner.</summary>
    public static VictroyGroup Victory(this GameObject scene)
    {
        var group = scene.Add<VictroyGroup>("VictroyGroup");
        var go = group.gameObject;
        group.backGround = go.Image("BackGround");
        group.rewardGround = go.Image("RewardGround");
        group.buttons = go.Child("Buttons").transform;
        group.victoryGround = go.Child("VictoryGround").transform;
        // The victory ground is hidden at first.
        group.victoryGround.gameObject.SetActive(false);
        group.keyGroup = go.Child("KeyGroup").transform;
        group.chestText1 = go.Child("ChestText1");
        group.chestText2 = go.Child("ChestText2");
        for (int i = 0; i < 2; i++)
        {
            var box = go.Image("Box" + i).gameObject;
            box.AddComponent<Button>();
            group.boxes.Add(box.AddComponent<BoxAni>());
        }
        // The coin reward prefab that the victory screen loads from "Rewards/Coins".
        var coins = Engine.Prefab("Coins");
        coins.AddComponent<RewardCoins>();
        Engine.AddResource("Rewards/Coins", coins);
        var name = scene.Add<Text>("LevelName");
        name.gameObject.Image("Line");
        name.gameObject.AddComponent<LevelNameSwitch>();
        return group;
    }

    /// <summary>The skill bar above the battle: three skill icons that slide in for a hero with full SP.</summary>
    public static SkillManager SkillBar(this GameObject scene)
    {
        var bar = scene.Add<SkillManager>("SkillBar");
        bar.transform.localPosition = new Vector3(0, 10, 0);
        var icons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            icons[i] = bar.gameObject.Image("Skill" + (i + 1));
            icons[i].tag = "Skill";
            icons[i].gameObject.AddComponent<Collider2D>();
            // The icons sit at local x = -2, 0 and 2, three units above the bar.
            icons[i].transform.localPosition = new Vector3(2 * i - 2, 3, 0);
        }
        bar.skill01 = icons[0];
        bar.skill02 = icons[1];
        bar.skill03 = icons[2];
        return bar;
    }

    /// <summary>The battle HUD with its auto-fight toggle and speed button.</summary>
    public static UiManager Hud(this GameObject scene)
    {
        var hud = scene.Add<UiManager>("UiManager");
        var go = hud.gameObject;
        hud.autoFightSwitch = go.Add<Toggle>("AutoFight");
        hud.autoFightSwitch.gameObject.Image("Background");
        hud.coinsText = go.Add<Text>("Coins");
        hud.expText = go.Add<Text>("Exp");
        hud.skillStoneText = go.Add<Text>("Stones");
        hud.keyText = go.Add<Text>("Keys");
        hud.expUpIcon = go.Child("ExpUp");
        hud.speedGround = go.Child("SpeedGround").AddComponent<RectTransform>();
        hud.speedButton = go.Image("Speed", "X1");
        hud.coinsGroup = go.Child("CoinsGroup");
        hud.expGroup = go.Child("ExpGroup");
        hud.apGroup = go.Child("ApGroup");
        return hud;
    }

    /// <summary>A press, drag and release of the finger from one object onto another, as the engine reports them.</summary>
    public static void Drag(GameObject from, Vector3 to)
    {
        from.SendMessage("OnMouseDown");
        Host.Run(0.5f);
        // Puts the pointer at the screen centre shifted by the target's world position times
        // Camera.PixelsPerUnit, as a camera centred on the origin would map it.
        Input.mousePosition = new Vector3(Screen.width / 2f + to.x * Camera.PixelsPerUnit, Screen.height / 2f + to.y * Camera.PixelsPerUnit, 0);
        // The button is held only while the drag message is sent, so a script that reads it sees
        // the finger down during the drag and up on release.
        Input.mouseButtons[0] = true;
        from.SendMessage("OnMouseDrag");
        Input.mouseButtons[0] = false;
        from.SendMessage("OnMouseUp");
    }

    /// <summary>The level map: level buttons in a chain (the third a boss), the difficulty panel and its button.</summary>
    public static (DifficultySelector, List<LevelButton>) LevelMap(this GameObject scene, int count = 3)
    {
        var stage = scene.Add<StageManager>("Stage");
        stage.activateTip = Engine.Prefab("ActivateTip");
        stage.activateTip.AddComponent<SpriteRenderer>();
        stage.activateTip.AddComponent<ActivateAni>();
        stage.bossFire = Engine.Prefab("BossFire");
        scene.Child("LinesRoot");
        var buttons = new List<LevelButton>();
        for (int i = 0; i < count; i++)
        {
            // Every level button starts with the locked sprite.
            var button = stage.gameObject.Image("Level" + i, "LevelLocked").gameObject;
            button.AddComponent<Button>();
            var level = button.AddComponent<LevelButton>();
            // Only index 2 is a boss level, so a map with fewer than three levels has no boss.
            level.infos.levelType = i == 2 ? LevelInfos.LevelType.Boss : LevelInfos.LevelType.Normal;
            // Each level after the first is chained to the one before it through lastLevel.
            if (i > 0) level.lastLevel = buttons[i - 1].gameObject;
            buttons.Add(level);
        }
        // The difficulty button starts with the "Easy" sprite.
        scene.Image("DifficultyButton", "Easy");
        var selector = scene.Add<DifficultySelector>("DifficultySelector");
        var go = selector.gameObject;
        selector.group = go.Child("Group");
        selector.backGround = go.Image("BackGround");
        selector.teamLevelText = go.Add<Text>("TeamLevel");
        selector.hardButton1 = go.Add<Button>("Hard1");
        selector.hardButton2 = go.Add<Button>("Hard2");
        selector.hardButton3 = go.Add<Button>("Hard3");
        selector.lock1 = go.Child("Lock1"); selector.lock2 = go.Child("Lock2"); selector.lock3 = go.Child("Lock3");
        selector.tip1 = go.Child("Tip1"); selector.tip2 = go.Child("Tip2"); selector.tip3 = go.Child("Tip3");
        return (selector, buttons);
    }
}
