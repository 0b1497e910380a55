/*
 * Drives the character screen's bag, equip slots, sell slot and three-slot upgrade panel. Item
 * registers an equipment prefab under "Equips/<name>", and PlayerPrefs keys "slotN" and
 * "slotNStar" stock the bag before start. Screen builds that UI by hand in the Menu scene and
 * hands back the six bag slots and the upgrade panel. Move replays a drag by calling Down and
 * Drag, sending "Enter" to the target, then Up, so the target is registered before the release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipmentTests
{
    // An item of Resources/Equips: its icon and its Equips data.
    static Equips Item(string name, EquipType type, Characters forClass, EquipColorType color = EquipColorType.Blue)
    {
        var go = Engine.Prefab(name);
        // The icon is the sprite of the same name, so the Sprite helper can tell which item a slot
        // shows by its sprite name.
        go.AddComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + name);
        var equip = go.AddComponent<Equips>();
        equip.equipType = type;
        equip.classType.Add(forClass);
        equip.colorType = color;
        equip.SpineName = name;
        // Every item adds damage (10, 20), which the stat sums in the first test rely on.
        equip.propertys.danmage = new Vector2(10, 20);
        Engine.AddResource("Equips/" + name, go);
        return equip;
    }

    // The character screen with the bag (six slots), the hero's equip slots, the sell slot and the upgrade panel.
    static GameObject Screen(out List<InventroySlot> bag, out UpgradeGroup upgrade)
    {
        var scene = Host.Scene("Menu");
        var heroes = scene.CharacterScreen();
        heroes.transform.Find("Warrior").gameObject.AddComponent<PlayerEquips>();
        scene.Image("ItemTip").gameObject.AddComponent<ItemTip>();
        var ui = scene.Child("UICamera");
        ui.AddComponent<Camera>();
        // The "MainCamera" tag makes this UI camera the main camera.
        ui.tag = "MainCamera";
        var manager = ui.Child("Bag").AddComponent<InvertroyManager>();
        bag = new List<InventroySlot>();
        for (int i = 0; i < 6; i++)
        {
            // Each empty slot shows the "Slot" sprite, so Sprite("slotN") returns "Slot" once the
            // slot has been emptied.
            var slot = manager.gameObject.Image("slot" + i, "Slot");
            slot.tag = "Slot";
            var inventory = slot.gameObject.AddComponent<InventroySlot>();
            // Star images start on sprite "0"; a merge changes it to the new star count.
            inventory.star = slot.gameObject.Image("Star", "0");
            slot.gameObject.AddComponent<InvertroySlotRefresh>();
            bag.Add(inventory);
        }
        foreach (var name in new[] { "Weapon", "Shield", "Hat", "Body", "Ring", "Sell" })
        {
            var slot = ui.Image(name);
            slot.tag = "EquipSlot";
            // Every equip slot but Sell gets a star image.
            if (name != "Sell") slot.gameObject.Image("Star", "0");
            slot.gameObject.AddComponent<PlayerEquipSlot>();
        }
        var sold = scene.Image("SoldCoins");
        sold.gameObject.Add<Text>("Count");
        sold.gameObject.AddComponent<ChestRewardAnimation>().isSellEquip = true;

        upgrade = ui.Add<UpgradeGroup>("Upgrade");
        // Each public Text, Image or GameObject field of UpgradeGroup gets a child of the same
        // name, so new fields of those types are filled without more code.
        foreach (var field in typeof(UpgradeGroup).GetFields())
            if (field.FieldType == typeof(Text)) field.SetValue(upgrade, upgrade.gameObject.Add<Text>(field.Name));
            else if (field.FieldType == typeof(Image)) field.SetValue(upgrade, upgrade.gameObject.Image(field.Name));
            else if (field.FieldType == typeof(GameObject)) field.SetValue(upgrade, upgrade.gameObject.Child(field.Name));
        upgrade.effect = upgrade.gameObject.Add<ParticleSystem>("Effect");
        upgrade.nameColors = new Color[6];
        for (int i = 0; i < 3; i++)
        {
            // The three upgrade slots are tagged "UpgradeSlot" and added to upgradeSlots in order,
            // matching the indexes used by the merge test.
            var slot = upgrade.gameObject.Image("UpgradeSlot" + i, "Upgrade");
            slot.tag = "UpgradeSlot";
            slot.gameObject.Image("Star", "0");
            slot.gameObject.AddComponent<UpgradeSlot>();
            upgrade.upgradeSlots.Add(slot.gameObject);
        }
        return scene;
    }

    static void Move(InventroySlot from, Component to)
    {
        from.Down();
        from.Drag();
        to.SendMessage("Enter");
        from.Up();
    }

    /// <summary>
    /// Reads the sprite name that the named object's Image is showing.
    /// </summary>
    static string Sprite(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }

    [Fact]
    public void AnItemEquippedFromTheBagChangesTheHerosStatsAndCanBeTakenOffAndSold()
    {
        var scene = Screen(out var bag, out _);
        Item("SwordOfWar", EquipType.Weapon, Characters.Warrior);
        Item("LongBow", EquipType.Weapon, Characters.Archer);
        PlayerPrefs.SetString("slot0", "SwordOfWar");
        PlayerPrefs.SetInt("slot0Star", 2);
        PlayerPrefs.SetString("slot1", "LongBow");
        scene.SetActive(true);
        Host.Run(0.5f);
        GameObject.Find("Settings").GetComponent<MyPlayerSettings>().CharacterButton(true);
        var hero = GameObject.Find("Warrior").GetComponent<Players>();
        // Before equipping, the Warrior's damage is (5, 10).
        Assert.Equal(new Vector2(5, 10), hero.player.danmage);

        // The bow is an Archer item, so the Warrior's weapon slot refuses it: nothing is saved and
        // it stays in slot1.
        Move(bag[1], GameObject.Find("Weapon").transform);
        Assert.False(PlayerPrefs.HasKey("WarriorWeapon"));
        Assert.Equal("LongBow", Sprite("slot1"));

        Move(bag[0], GameObject.Find("Weapon").transform);
        Assert.Equal("SwordOfWar", PlayerPrefs.GetString("WarriorWeapon"));
        Assert.Equal(2, PlayerPrefs.GetInt("WarriorWeaponStar"));
        // The sword adds its (10, 20) plus 4 on each end to the base (5, 10), giving (19, 34).
        Assert.Equal(new Vector2(5 + 10 + 4, 10 + 20 + 4), hero.player.danmage);
        Assert.Equal("SwordOfWar", Sprite("Weapon"));
        Assert.Equal("Slot", Sprite("slot0"));
        Assert.Equal("SwordOfWar", hero.ani.skeleton.attachments["Weapon"]);

        var weapon = GameObject.Find("Weapon").GetComponent<PlayerEquipSlot>();
        // Taking the weapon off mirrors Move: press the equip slot, enter bag slot 2, release; the
        // star count goes with the item.
        weapon.Donw();
        bag[2].Enter();
        weapon.Up();
        Assert.False(PlayerPrefs.HasKey("WarriorWeapon"));
        Assert.Equal("SwordOfWar", PlayerPrefs.GetString("slot2"));
        Assert.Equal(2, PlayerPrefs.GetInt("slot2Star"));
        Assert.Equal(new Vector2(5, 10), hero.player.danmage);
        Assert.Equal("Weapon", Sprite("Weapon"));

        Move(bag[2], GameObject.Find("Sell").transform);
        // One second lets the sale finish, paying 300 coins and emptying slot2.
        Host.Run(1);
        Assert.False(PlayerPrefs.HasKey("slot2"));
        Assert.Equal(300, PlayerData.MyCoins);
    }

    [Fact]
    public void TheEquipTipFinishesWithTheFirstItemEquippedAndSavesItsFlag()
    {
        var scene = Screen(out var bag, out _);
        Item("SwordOfWar", EquipType.Weapon, Characters.Warrior);
        PlayerPrefs.SetString("slot0", "SwordOfWar");
        PlayerPrefs.SetInt("level0Finished", 1);
        var tip = scene.Add<EquipTip>("EquipTip");
        // Twelve tutorial buttons; the test watches button 7.
        tip.buttons = new GameObject[12];
        for (int i = 0; i < 12; i++) tip.buttons[i] = tip.gameObject.Add<Button>("Button" + i).gameObject;
        foreach (var part in new[] { "group", "hand1", "hand2", "hand3", "sellButton" })
            typeof(EquipTip).GetField(part).SetValue(tip, tip.gameObject.Child(part));
        var hand = scene.Add<EquipTipHand>("EquipTipHand");
        hand.startSlot = bag[0].gameObject;
        hand.weaponSlot = scene.transform.Find("UICamera/Weapon").gameObject;
        hand.hand = hand.gameObject.Child("Hand");
        hand.scrollBar = scene.Add<Scrollbar>("BagScrollbar").gameObject;
        scene.SetActive(true);
        Host.Run(0.5f);
        Assert.True(tip.group.activeSelf && tip.hand1.activeSelf);
        // At the start the tip shows hand1 and disables button 7 and the bag scrollbar.
        Assert.False(tip.buttons[7].GetComponent<Button>().enabled);
        Assert.False(hand.scrollBar.GetComponent<Scrollbar>().enabled);

        GameObject.Find("Settings").GetComponent<MyPlayerSettings>().CharacterButton(true);
        Assert.False(tip.hand1.activeSelf);
        Move(bag[0], GameObject.Find("Weapon").transform);
        Assert.False(hand.gameObject.activeSelf);
        // Equipping the first item hides the hand, saves the finished flag as 1, then shows hand2
        // and re-enables button 7.
        Assert.Equal(1, HelpManager.HasFinishedEquip);
        Assert.True(tip.hand2.activeSelf && tip.buttons[7].GetComponent<Button>().enabled);
    }

    [Fact]
    public void ThreeEqualItemsMergeIntoOneOfTheNextStarForItsPrice()
    {
        var scene = Screen(out var bag, out var upgrade);
        Item("CoolMask", EquipType.Hat, Characters.Warrior);
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetString("slot" + i, "CoolMask");
            // Slots 0–2 hold star-1 masks and slot 3 a star-2 mask.
            PlayerPrefs.SetInt("slot" + i + "Star", i < 3 ? 1 : 2);
        }
        scene.SetActive(true);
        Host.Run(0.5f);
        GameObject.Find("Settings").GetComponent<MyPlayerSettings>().CharacterButton(true);
        upgrade.OpenButton();

        Move(bag[0], upgrade.upgradeSlots[0].transform);
        // The star-2 mask does not match the star-1 already placed, so it is refused and only one
        // upgrade slot is filled.
        Move(bag[3], upgrade.upgradeSlots[1].transform);
        Assert.Single(InvertroyManager.upgradeSlots);
        Move(bag[1], upgrade.upgradeSlots[1].transform);
        Move(bag[2], upgrade.upgradeSlots[2].transform);
        Assert.True(upgrade.upgradeButton.activeSelf);
        // With three equal masks placed, the merge button appears and the price reads x6000.
        Assert.Equal("x6000", upgrade.priceText.text);

        PlayerData.SaveCoins(5999);
        // With 5999 coins, one short, the merge does nothing.
        upgrade.UpgradeButton();
        Assert.Equal(5999, PlayerData.MyCoins);
        PlayerData.SaveCoins(1);
        // With exactly 6000 the merge happens and spends every coin.
        upgrade.UpgradeButton();
        Host.Run(0.5f);
        upgrade.FinishedButton();
        Assert.Equal(0, PlayerData.MyCoins);
        // The star-2 result goes into slot0, slots 1 and 2 are emptied, and the mask in slot3 is
        // left alone.
        Assert.Equal("CoolMask", PlayerPrefs.GetString("slot0"));
        Assert.Equal(2, PlayerPrefs.GetInt("slot0Star"));
        Assert.False(PlayerPrefs.HasKey("slot1") || PlayerPrefs.HasKey("slot2"));
        Assert.Equal("2", bag[0].star.sprite.name);
        Assert.Equal("CoolMask", PlayerPrefs.GetString("slot3"));
    }
}
