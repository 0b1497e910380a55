/*
 * Plays whole battles end to end. Each test builds a level with the Scenes helpers, wires any
 * extra prefabs, Spine events, resources and PlayerPrefs while the scene is still inactive, then
 * calls SetActive and advances simulated time with Host.Run. Heroes and enemies are found by their
 * "Player" and "Enemy" tags only after the first Host.Run, once start-up has spawned them. Player
 * input is replayed with Scenes.Drag to a point or an enemy's position. Handlers added to
 * Manager.Level and PetsManager events record values at the moment those events fire, so
 * assertions can compare states between turns.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Places a Slime1 enemy at (5, 8) and returns its GameObject, since Scenes.Level takes lists
    /// of GameObjects; the default 300 hp is the figure the first test checks against.
    /// </summary>
    static GameObject Slime(int hp = 300) { return Scenes.Enemy<Slime1>("Slime", hp, new Vector2(5, 8)).gameObject; }

    [Fact]
    public void AHeroDraggedOntoAnEnemyHitsItAndTheEnemyTurnHitsBack()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime() });
        scene.SetActive(true);
        // One simulated second lets the activated level spawn the hero and the enemy, so the tag
        // lookups below find them.
        Host.Run(1);

        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemys>();
        var manager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        // Before any input the hero is already listed in playerActivates, which later asserts use
        // as the sign that he may act again.
        Assert.Contains(hero.gameObject, manager.playerActivates);
        float heroHp = hero.player.hp;

        // (0, -4, 0) is away from the enemy, so this drag must not start an attack: the enemy
        // stays at 300 hp and the hero keeps his place in playerActivates.
        Scenes.Drag(hero.gameObject, new Vector3(0, -4, 0));
        Host.Run(2);
        Assert.Equal(300, enemy.hp);
        Assert.Contains(hero.gameObject, manager.playerActivates);

        // Dropping on the enemy's own position is what triggers the attack.
        Scenes.Drag(hero.gameObject, enemy.transform.position);
        Host.Run(0.9f);
        Assert.True(enemy.hp < 300);
        // The spawned hurt text shows exactly the damage dealt, e.g. an enemy left on 260 hp must
        // show "40".
        Assert.Equal((300 - enemy.hp).ToString(), GameObject.Find("HurtText(Clone)").GetComponent<tk2dTextMesh>().text);
        // The enemy's sp bar fill is its sp on a 0–100 scale, so sp 30 gives a fill of 0.3.
        Assert.Equal(enemy.sp / 100, enemy.spSlider.front1.fillAmount);
        // After one attack the hero's sp bar is expected at 0.3, compared to three decimal places.
        Assert.Equal(0.3f, hero.spSlider.front1.fillAmount, 3);
        // Four more seconds give the enemy time to strike back, so the hero's hp must fall below
        // its value before the drag.
        Host.Run(4);
        Assert.True(hero.player.hp < heroHp);
        Assert.Contains(hero.gameObject, manager.playerActivates);
    }

    [Fact]
    public void AnArchersArrowHitsOnHisAttackEventAndHisTurnEnds()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime() });
        var archer = Scenes.Hero<Archer>(null, Characters.Archer);
        // These fields are set by hand because the test-built Archer has none of them; they are
        // what his attack reads to place the arrow and the glows.
        archer.arrowSpawnPos = archer.gameObject.Child("ArrowSpawnPos").transform;
        archer.arrow = Engine.Prefab("Arrow").transform;
        archer.starGlow = archer.gameObject.Add<ParticleSystem>("StarGlow");
        archer.powerUpGlow = archer.gameObject.Add<ParticleSystem>("PowerUpGlow");
        // An "Attack" event on the "Attack" animation is what makes the arrow hit; without it the
        // enemy would not lose hp.
        archer.GetComponentInChildren<SkeletonAnimation>().events.Add(new Spine.Event { animation = "Attack", name = "Attack", Int = 1 });
        // Registering the prefab under "Players/Archer" together with Creator0 = "Archer" and
        // isInitPlayer = 1 makes the level spawn this Archer, which the IsType check confirms.
        Engine.AddResource("Players/Archer", archer.gameObject);
        PlayerPrefs.SetString("Creator0", "Archer");
        PlayerPrefs.SetInt("isInitPlayer", 1);
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemys>();
        Assert.IsType<Archer>(hero);

        Scenes.Drag(hero.gameObject, enemy.transform.position);
        Host.Run(5);
        Assert.True(enemy.hp < 300);
        // The hero losing hp shows the enemy's turn followed the arrow hit.
        Assert.True(hero.player.hp < hero.player.hpMax);
        Assert.Contains(hero.gameObject, GameObject.Find("PlayerManager").GetComponent<PlayerManager>().playerActivates);
    }

    [Fact]
    public void ALoneHeroFrozenByAnIceSpidersAttackGetsHisTurnBack()
    {
        // 100000 hp keeps the spider alive through every hit in this test.
        var spider = Scenes.Enemy<Spider>("Spider", 100000, new Vector2(5, 8));
        spider._type = Spider.type.ice;
        // The three events drive the spider's attack animation from approach through hit to
        // return.
        foreach (var e in new[] { "MoveToTarget", "Attack", "MoveBack" }) spider.GetComponentInChildren<SkeletonAnimation>().events.Add(new Spine.Event { animation = "Attack", name = e });
        var scene = Scenes.Level(new List<GameObject> { spider.gameObject });
        // The level loads the frozen effect from this resource path.
        Engine.AddResource("FX/Effects/FrozenEffect", Engine.Prefab("FrozenEffect"));
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemys>();
        bool frozen = false;
        // The handler ORs in, so once any player-turn firing sees a FrozenEffect child on the
        // hero, frozen stays true; the Transform converts to false when the child is not found.
        Manager.Level._playerTrun += () => frozen |= hero.transform.Find("FrozenEffect");

        Scenes.Drag(hero.gameObject, enemy.transform.position);
        Host.Run(5);
        Assert.True(frozen);
        Assert.True(hero.player.hp < hero.player.hpMax);
        // Even though frozen, this lone hero is back in playerActivates.
        Assert.Contains(hero.gameObject, GameObject.Find("PlayerManager").GetComponent<PlayerManager>().playerActivates);
        int hp = enemy.hp;
        // A second drag that lowers the enemy's hp again proves the hero can really act, not just
        // that he is listed.
        Scenes.Drag(hero.gameObject, enemy.transform.position);
        Host.Run(1);
        Assert.True(enemy.hp < hp);
    }

    [Fact]
    public void AMagesSkill01SendsAFireballOnEachAttackEventOfItsAnimationAndHurtsTheSlime()
    {
        // The large hp keeps the slime alive, so the hp drop can only come from the skill's hits.
        var scene = Scenes.Level(new List<GameObject> { Slime(100000) });
        scene.SkillBar();
        var mage = Scenes.Hero<Mage>(null, Characters.Mage);
        var weapon = mage.gameObject.Child("WeaponEffects");
        foreach (var effect in new[] { "NormalAttackEffect", "Skill02Effect", "Skill03Effect", "HealEffect" }) weapon.Add<ParticleSystem>(effect);
        mage.transform.Find("Effects").gameObject.Add<ParticleSystem>("Skill01Effect");
        mage.smallFireBall = Engine.Prefab("SmallFireBall");
        var skeleton = mage.GetComponentInChildren<SkeletonAnimation>();
        // Skill01 lasts 2 seconds and its three "Attack" events at 0.3, 0.4 and 0.5 s each send a
        // fireball; "SkillGlow" comes first at 0.1 s.
        skeleton.animations.Add(new Spine.Animation { name = "Skill01", duration = 2 });
        foreach (var (e, time) in new[] { ("SkillGlow", 0.1f), ("Attack", 0.3f), ("Attack", 0.4f), ("Attack", 0.5f) })
            skeleton.events.Add(new Spine.Event { animation = "Skill01", name = e, Time = time });
        Engine.AddResource("Players/Mage", mage.gameObject);
        PlayerPrefs.SetString("Creator0", "Mage");
        PlayerPrefs.SetInt("isInitPlayer", 1);
        // Magelv 10 sets the mage's level for the skill.
        PlayerPrefs.SetInt("Magelv", 10);
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemys>();
        // Setting sp to 100 fills the bar, which is what lets this drag cast a skill.
        hero.player.sp = 100;

        // The drop point is not the enemy, yet the assertions show it chose Skill01 and the
        // fireballs still hurt the slime.
        Scenes.Drag(hero.gameObject, new Vector3(-2, 3, 0));
        Host.Run(3);
        Assert.Equal(SkillType.Skill01, hero.skillType);
        Assert.True(enemy.hp < 100000);
    }

    [Fact]
    public void AnOrcChiefWithFullSpSummonsTotemsIntoTheFreePlaces()
    {
        var chief = Scenes.Enemy<Orc>("OrcChief", 100000, new Vector2(5, 8));
        // Only the boss2 type uses the summon skill exercised here.
        chief._type = Orc.type.boss2;
        chief.SkillEffect01 = chief.gameObject.Add<ParticleSystem>("SkillEffect01");
        // The totem is a Slime1 prefab named "Totem", so a summoned one is found as
        // "Totem(Clone)".
        chief.totem01 = Scenes.Enemy<Slime1>("Totem", 100, new Vector2(1, 2)).gameObject;
        chief.GetComponentInChildren<SkeletonAnimation>().events.Add(new Spine.Event { animation = "SamaSkill02", name = "SamaSkill02" });
        var scene = Scenes.Level(new List<GameObject> { chief.gameObject });
        var manager = scene.transform.Find("EnemyManager").GetComponent<EnemyManager>();
        // Each child of "Level0" becomes a place the manager can put enemies, giving the summon
        // free places to fill.
        foreach (Transform place in manager.transform.Find("Level0")) manager.enemyPos.Add(place);
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player");
        var enemy = GameObject.FindGameObjectWithTag("Enemy");
        // Full sp is what lets the chief summon on his turn.
        enemy.GetComponent<Enemys>().sp = 100;

        Scenes.Drag(hero, enemy.transform.position);
        Host.Run(3);
        Assert.NotNull(GameObject.Find("Totem(Clone)"));
        // The chief plus one totem make two enemies.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void TheFloorsLastEnemyDropsItsRewardsAndTheNextFloorSpawnsOnThePlayersTurnUntilTheLevelIsWon()
    {
        // Two floors: one slime on the first and two on the second, each with 1 hp so a single hit
        // kills it.
        var scene = Scenes.Level(new List<GameObject> { Slime(1) }, new List<GameObject> { Slime(1), Slime(1) });
        var victory = scene.Victory();
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player");
        var enemy = GameObject.FindGameObjectWithTag("Enemy");

        Scenes.Drag(hero, enemy.transform.position);
        Host.Run(2);
        // A killed enemy is retagged "Dead" rather than removed at once.
        Assert.Equal("Dead", enemy.tag);
        Assert.True(Manager.exp > 0);
        // The drop is random, so any one of coin, skill stone or key is accepted.
        Assert.NotNull(GameObject.Find("Coin(Clone)") ?? GameObject.Find("SkillStone(Clone)") ?? GameObject.Find("Key(Clone)"));

        // The second floor appears during the following seconds, and the old enemy is destroyed by
        // then, so it converts to false.
        Host.Run(4);
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(2, enemies.Length);
        Assert.False(enemy);
        Assert.Contains(hero, GameObject.Find("PlayerManager").GetComponent<PlayerManager>().playerActivates);

        foreach (var next in enemies)
        {
            Scenes.Drag(hero, next.transform.position);
            // Six seconds per enemy leave time for each kill and the turns after it; the level is
            // won only after the last one falls.
            Host.Run(6);
        }
        Assert.True(victory.victoryGround.gameObject.activeSelf);
    }

    [Fact]
    public void WinningTheLastFloorSharesTheExpOpensChestsAndSavesTheClear()
    {
        // 20 hp keeps the fight to one kill; its 20 exp shows up in Manager.exp.
        var scene = Scenes.Level(new List<GameObject> { Slime(20) });
        var victory = scene.Victory();
        var hud = scene.Hud();
        var gear = Engine.Prefab("CoolMask");
        gear.AddComponent<UnityEngine.UI.Image>();
        gear.AddComponent<Equips>();
        // The gear listed as a level reward is what the equipment chest must hand out.
        Manager.levelInfo.reward.Add(gear);
        // Four empty image slots, as the bag is left by the Menu.
        InvertroyManager.slots = new List<UnityEngine.UI.Image>(new UnityEngine.UI.Image[4]); // the bag, as the Menu left it
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();

        Scenes.Drag(hero.gameObject, GameObject.FindGameObjectWithTag("Enemy").transform.position);
        Host.Run(12);
        Assert.Equal(20, Manager.exp);
        Assert.Equal(2, hero.player.lv);
        // The hero reaches level 2 while the saved Warriorlv still reads 1, with hasPlayerLevelUp
        // set.
        Assert.Equal(1, PlayerPrefs.GetInt("Warriorlv"));
        Assert.True(Manager.hasPlayerLevelUp);
        Assert.True(victory.rewardGround.gameObject.activeSelf);
        Assert.True(Manager.coins + Manager.skillStones + Manager.keys > 0);
        // The level's coins, skill stones and keys are saved to PlayerData as they are gained.
        Assert.Equal((Manager.coins, Manager.skillStones, Manager.keys), (PlayerData.MyCoins, PlayerData.MySkillStone, PlayerData.MyKeys));
        Assert.Equal("+ " + Manager.coins, hud.coinsText.text);
        // Every dropped item has been collected by now.
        Assert.Empty(Object.FindObjectsOfType<Items>());

        var coins = victory.boxes.Find(box => !box.isReward);
        var equipment = victory.boxes.Find(box => box.isReward);
        // The coins chest adds coins on top of those already won, and opening it marks the level
        // clear.
        coins.ButtonClick();
        Host.Run(2);
        Assert.True(PlayerData.MyCoins > Manager.coins);
        Assert.True(Manager.levelInfo.IsClear());

        equipment.ButtonClick();
        // With no keys the equipment chest does not turn.
        Assert.Equal(0f, equipment.transform.eulerAngles.z);
        PlayerData.SaveKeys(1);
        // With one key the chest spends it and puts the reward into bag slot "slot1".
        equipment.ButtonClick();
        Host.Run(2);
        Assert.Equal(0, PlayerData.MyKeys);
        Assert.Equal("CoolMask", PlayerPrefs.GetString("slot1"));
    }

    [Fact]
    public void WhenTheLastHeroFallsTheGameIsOver()
    {
        // The slime is placed at (500, 500), not at the usual (5, 8).
        var scene = Scenes.Level(new List<GameObject> { Scenes.Enemy<Slime1>("Slime", 300, new Vector2(500, 500)).gameObject });
        scene.Victory();
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player");
        bool over = false;
        Manager.Level._gameOver += () => over = true;

        Scenes.Drag(hero, GameObject.FindGameObjectWithTag("Enemy").transform.position);
        // Six seconds let the lone hero be killed; the _gameOver handler and the "You lose!" text
        // prove the loss.
        Host.Run(6);
        Assert.Equal("Dead", hero.tag);
        Assert.True(over);
        Assert.Equal("You lose!", GameObject.Find("LevelName").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AHeroWithFullSpCastsTheShieldSkillWhichLastsThreeTurns()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime(100000) });
        scene.SkillBar();
        var hud = scene.Hud();
        // Warriorlv 4 gives the shield skill its 0.35 strength.
        PlayerPrefs.SetInt("Warriorlv", 4);
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        hero.player.sp = 100;

        // With full sp, the drop at (0, 3, 0) casts the shield and spends sp.
        Scenes.Drag(hero.gameObject, new Vector3(0, 3, 0));
        Host.Run(1);
        Assert.Equal(0.35f, hero.shield);
        Assert.True(hero.player.sp < 100);

        hud.autoFightSwitch.isOn = true;
        // Auto fight plays the following turns without input.
        hud.OnAutoFightCheck();
        // One press of the speed button doubles Time.timeScale and saves speed setting 1.
        hud.OnSpeedButtonClick();
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("defaulSpeed"));
        // Ten seconds of auto fight outlast the three shield turns, so the shield is back to 0 and
        // its "SwitchGroup/shield" child is gone.
        Host.Run(10);
        Assert.Equal(0f, hero.shield);
        Assert.Null(hero.transform.Find("SwitchGroup/shield"));
    }

    [Fact]
    public void APotionDraggedOntoAHeroHealsHimAndItsCountIsSavedDown()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime() });
        var camera = scene.transform.Find("Main Camera").gameObject;
        scene.Image("PotionTip").gameObject.Add<UnityEngine.UI.Text>("Info");
        // Saves the potion's count, then builds its button on the camera with a "Count" text and a
        // heal of 100.
        PotionButton Potion(PotionType type, int count)
        {
            PotionManager.SetPotionCount(type, count, 0);
            var potion = camera.Image(type.ToString()).gameObject.AddComponent<PotionButton>();
            potion.gameObject.Add<UnityEngine.UI.Text>("Count");
            potion._type = type;
            potion.hpCount = 100;
            return potion;
        }
        var hpPotion = Potion(PotionType.HpPotion_Small, 2);
        var cross = Potion(PotionType.Cross, 0);
        var bag = camera.Image("Bag").gameObject;
        bag.AddComponent<UnityEngine.UI.Button>();
        var bagButton = bag.AddComponent<PotionButtonSwitch>();
        var tip = scene.Add<PotionTip>("PotionTutorial");
        foreach (var hand in new[] { "group", "hand1", "hand2", "moveToPos", "text1", "text2" })
            typeof(PotionTip).GetField(hand).SetValue(tip, tip.gameObject.Child(hand));
        tip.buttons = new GameObject[0];
        // level0Finished is set before start.
        PlayerPrefs.SetInt("level0Finished", 1);
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        hero.player.hp = 50;

        // Opening the bag moves the tutorial on from hand1 to hand2.
        bagButton.OpenButton();
        Assert.True(tip.hand2.activeSelf && !tip.hand1.activeSelf);

        void Use(PotionButton potion)
        {
            potion.Down();
            // The mouse is put three world units left of the screen centre, the spot the drop must
            // land on to reach the hero.
            Input.mousePosition = new Vector3(Screen.width / 2f - 3 * Camera.PixelsPerUnit, Screen.height / 2f, 0);
            potion.Drag();
            potion.Up();
        }
        Use(hpPotion);
        // 50 hp plus the potion's 100 gives 150, and the saved count falls from 2 to 1.
        Assert.Equal(150f, hero.player.hp);
        Assert.Equal(1, PotionManager.GetPotionCount(PotionType.HpPotion_Small));

        hero.player.hp = 0;
        // With a count of 0 the cross changes nothing: hp stays 0 and the count stays 0.
        Use(cross);
        Assert.Equal(0f, hero.player.hp);
        Assert.Equal(0, PotionManager.GetPotionCount(PotionType.Cross));
    }

    [Fact]
    public void TheBattlePetActsBetweenTheEnemyTurnAndThePlayerTurn()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime(100000) });
        var pet = Engine.Prefab("WolfBabe").AddComponent<WolfBabe>();
        pet.ani = pet.gameObject.Add<SkeletonAnimation>("Spine");
        foreach (var e in new[] { "MoveToTarget", "Attack", "MoveBack" }) pet.ani.events.Add(new Spine.Event { animation = "Attack", name = e });
        pet.star = pet.gameObject.Add<SpriteRenderer>("Star");
        // The wolf hits for 20 to 30.
        pet.defaultDanmage = new Vector2(20, 30);
        Engine.AddResource("Pets/WolfBabe", pet.gameObject);
        scene.Add<PetCreator>("PetCreator").targetPos = scene.transform;
        // Choosing the pet and its slot before start is what makes PetCreator spawn
        // "WolfBabe(Clone)".
        PetsManager.SetTargetPet(PetsType.WolfBabe);
        PetsManager.SetPetSlot(PetSlotType.PetSlot1);
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemys>();
        Assert.NotNull(GameObject.Find("WolfBabe(Clone)"));
        float heroHpAtPetTurn = 0, enemyHpAtPetTurn = 0, enemyHpAtPlayerTurn = 0;
        // Handlers record hero and enemy hp when the pet's turn fires, and enemy hp when the
        // player turn fires.
        PetsManager._petTurn += () => (heroHpAtPetTurn, enemyHpAtPetTurn) = (hero.player.hp, enemy.hp);
        Manager.Level._playerTrun += () => enemyHpAtPlayerTurn = enemy.hp;

        Scenes.Drag(hero.gameObject, enemy.transform.position);
        Host.Run(5);
        // The hero is already hurt but alive at the pet's turn, so the enemy turn came first.
        Assert.True(heroHpAtPetTurn > 0 && heroHpAtPetTurn < hero.player.hpMax);
        // The enemy has lost hp between the pet's turn and the player's turn, so the pet hit it.
        Assert.True(enemyHpAtPlayerTurn < enemyHpAtPetTurn);
    }

    [Fact]
    public void EnemiesGrowWithTheDifficulty()
    {
        var scene = Scenes.Level(new List<GameObject>());
        // Difficulty is set before the enemies are copied, since copies made after activation get
        // the scaled stats.
        Manager.levelInfo.difficultyLevel = 2;
        var slime = Scenes.Enemy<Slime1>("Slime", 100, new Vector2(5, 8));
        var boss = Scenes.Enemy<Slime1>("Boss", 100, new Vector2(5, 8));
        boss.isBoss = true;
        scene.SetActive(true);
        var a = ((GameObject)Object.Instantiate(slime.gameObject)).GetComponent<Enemys>();
        var b = ((GameObject)Object.Instantiate(boss.gameObject)).GetComponent<Enemys>();
        // No frames are run: the scaled values are already present right after Instantiate.
        Assert.Equal((1000, 400, new Vector2(20, 23), 7), (a.hp, a.exp, a.danmage, a.coinsDropTimes));
        Assert.Equal((3100, 700, new Vector2(26, 29)), (b.hp, b.exp, b.danmage));
        Assert.Equal(new Vector2(10, 14), Manager.levelInfo.coinsReward);
    }

    [Fact]
    public void AHerosDamageCritAndDodgeComeFromHisStats()
    {
        // Only a bare "Level" scene is needed; the stats are computed without a battle.
        Host.Scene("Level");
        PlayerPrefs.SetInt("Archeragi", 10);
        // With Archeragi 10, these inputs yield 200 hp, damage 10–20, crit 8 and dodge 6, as the
        // assertion checks.
        var archer = new PlayerProptery(Characters.Archer, 20, 10, 10, 40, false);
        Assert.Equal((200f, new Vector2(10, 20), 8f, 6f), (archer.hp, archer.danmage, archer.critRate, archer.dodgeRate));
        // Fifty rolls cover both kinds of hit: plain hits land in 10–20 and crits in 20–30.
        for (int i = 0; i < 50; i++)
        {
            var hit = archer.Hit;
            Assert.Equal(HitType.attack, hit.type);
            Assert.InRange(hit.danmage, hit.isCrit ? 20 : 10, hit.isCrit ? 30 : 20);
        }
        var hurt = new HitProptery { danmage = 0 };
        // A hit carrying 0 damage still costs 1 hp, 200 down to 199.
        archer.SetHp(hurt);
        Assert.Equal(199f, archer.hp);
        // A heal of 50 on 199 hp stops at the 200 maximum.
        archer.SetHp(new HitProptery(HitType.heal) { danmage = 50 });
        Assert.Equal(200f, archer.hp);
    }

    [Fact]
    public void AnEnemyWhoseScriptIsGoneIsTakenOffTheTurnOrder()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime(), Slime() });
        scene.SetActive(true);
        Host.Run(1);
        var manager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        var gone = manager.enemys[0];
        // Removes only the Enemys script; the GameObject stays in the manager's list.
        Object.Destroy(gone.GetComponent<Enemys>());
        // One frame lets the Destroy take effect before the fight.
        Engine.Frames(1);
        // Both enemies are queued to act, including the one without a script.
        manager.enemyActivates.AddRange(manager.enemys);

        // The fight step drops the scriptless enemy from both lists, leaving one queued.
        manager.OnEnemyFight();
        Assert.DoesNotContain(gone, manager.enemys);
        Assert.DoesNotContain(gone, manager.enemyActivates);
        Assert.Single(manager.enemyActivates);
    }
}
