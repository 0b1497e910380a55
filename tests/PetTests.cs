/*
 * Tests the pet screens and the pet damage formula. Dragon builds and registers the faerie dragon
 * prefab that PetsManager loads from "Pets/FaerieDragon". The first test wires the pets group, the
 * egg, three slots, the delete dialog and the selection line while the scene root is inactive. It
 * then walks one pet through hatching, upgrading, battle selection and deletion. The second test
 * calls GetDanmage directly after raising the slot level and the star.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PetTests
{
    /// <summary>
    /// Sets the base damage to (20, 30), countPerLevel to 2 and the level cap to 30; the second
    /// test checks its expected damage against these values.
    /// </summary>
    static FaerieDragonPet Dragon()
    {
        var pet = Engine.Prefab("FaerieDragon").AddComponent<FaerieDragonPet>();
        pet.ani = pet.gameObject.Add<SkeletonAnimation>("Spine");
        pet.star = pet.gameObject.Add<SpriteRenderer>("Star");
        pet.defaultDanmage = new Vector2(20, 30);
        pet.countPerLevel = 2;
        pet.levelMax = 30;
        Engine.AddResource("Pets/FaerieDragon", pet.gameObject);
        return pet;
    }

    [Fact]
    public void AnEggIsHatchedIntoASlotThenUpgradedSetToBattleAndDeleted()
    {
        var scene = Host.Scene("Menu");
        Dragon();
        scene.Child("Pets");
        scene.Add<ParticleSystem>("PetLevelUpEffect");
        var group = scene.Add<PetsGroup>("PetsGroup");
        // Every Image field gets an image named after the field, and every other public field gets
        // a child object.
        foreach (var field in typeof(PetsGroup).GetFields())
            if (field.FieldType == typeof(Image)) field.SetValue(group, group.gameObject.Image(field.Name));
            else field.SetValue(group, group.gameObject.Child(field.Name));
        // The egg panel is hidden before the egg is added, so the egg's script waits until
        // GetPetButton shows the panel.
        group.getPet.SetActive(false);
        var egg = group.getPet.Add<PetEgg>("Egg");
        egg.pets = scene.transform.Find("Pets").gameObject;
        egg.getPetButton = group.getPet.Child("GetPetButton");
        egg.lines = new[] { egg.gameObject.Child("Line1"), egg.gameObject.Child("Line2") };
        egg.eggEffect = egg.gameObject.Add<ParticleSystem>("Effect");
        egg.tipHand = egg.gameObject.Child("Hand");
        var slots = new PetSlot[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = slots[i] = group.group.Add<PetSlot>("PetSlot" + (i + 1));
            slot.slotType = (PetSlotType)(i + 1);
            // The myPet field is skipped and left for the slot to fill itself.
            foreach (var field in typeof(PetSlot).GetFields())
                if (field.FieldType == typeof(Text)) field.SetValue(slot, slot.gameObject.Add<Text>(field.Name));
                else if (field.FieldType == typeof(GameObject) && field.Name != "myPet") field.SetValue(slot, slot.gameObject.Child(field.Name));
            // The slot reads its colors from this array, so it must exist before activation.
            slot.colors = new Color[4];
            slot.gameObject.Child("UpgradeGroup");
            slot.gameObject.Child("LevelMaxText");
        }
        var delete = scene.Add<PetDeleteGroup>("PetDelete");
        delete.backGround = delete.gameObject.Image("BackGround");
        delete.group = delete.gameObject.Child("Group");
        var line = scene.Add<PetSelectLine>("SelectLine");
        var notEnough = ShopTests.NotEnough(scene);
        scene.SetActive(true);
        Host.Run(0.5f);
        group.OpenButton();
        Assert.True(slots[0].lockMask.activeSelf);

        group.GetPetButton();
        Assert.True(group.getPet.activeSelf);
        // Three presses on the egg hatch it: the panel closes and the egg's get button shows.
        for (int i = 0; i < 3; i++) egg.SendMessage("OnMouseDown");
        Assert.False(group.getPet.activeSelf);
        Assert.True(egg.getPetButton.activeSelf);
        egg.GetPetButton();
        // The hatched pet goes to slot 1 with a random star of 1 to 3 and unlocks the slot.
        Assert.Equal(PetsType.FaerieDragon, PetsManager.GetSlotPet(PetSlotType.PetSlot1));
        Assert.InRange(PetsManager.GetSlotStar(PetSlotType.PetSlot1), 1, 3);
        Assert.False(slots[0].lockMask.activeSelf);
        Assert.Equal("Faerie Dragon", slots[0].text_petName.text.Substring(0, 13));

        // A second hatch with no keys shows the not-enough dialog with the keys entry and does not
        // open the egg panel.
        group.GetPetButton();
        Assert.True(notEnough.group.activeSelf && notEnough.resources[(int)ResourceType.Keys].activeSelf);
        Assert.False(group.getPet.activeSelf);
        notEnough.CloseButton();

        PlayerData.SaveSkillStone(10);
        // 1 + star - 1 is just the star, so with a star of 2 an upgrade from 10 stones is expected
        // to leave 8.
        int cost = 1 + PetsManager.GetSlotStar(PetSlotType.PetSlot1) - 1;
        slots[0].UpgradeButton();
        Assert.Equal(2, PetsManager.GetSlotLevel(PetSlotType.PetSlot1));
        Assert.Equal(10 - cost, PlayerData.MySkillStone);
        Assert.Equal("LV.02", slots[0].text_level.text);

        // Sending the slot's pet to battle makes it the target pet, hides that slot's battle
        // button and moves the selection line onto the slot.
        slots[0].BattleButton();
        Assert.Equal(PetsType.FaerieDragon, PetsManager.GetTargetPet());
        Assert.False(slots[0].battleButton.activeSelf);
        Assert.Equal(slots[0].transform.position, line.transform.position);

        // A second faerie dragon is added, and the group is closed and reopened before slot 2 is
        // deleted.
        PetsManager.GetPet(PetsType.FaerieDragon, 1);
        group.CloseButton();
        group.OpenButton();
        slots[1].DeleteButton();
        Assert.True(delete.group.activeSelf);
        delete.OkButton();
        // Deleting slot 2 empties and locks it but leaves slot 1's dragon in place.
        Assert.Equal(PetsType.None, PetsManager.GetSlotPet(PetSlotType.PetSlot2));
        Assert.True(slots[1].lockMask.activeSelf);
        Assert.Equal(PetsType.FaerieDragon, PetsManager.GetSlotPet(PetSlotType.PetSlot1));
    }

    [Fact]
    public void APetsPowerGrowsWithItsLevelAndStar()
    {
        Host.Scene("Menu");
        var pet = Dragon();
        // At slot level 1 with star 1 each base value is raised by 2: (20 + 2, 30 + 2).
        Assert.Equal(new Vector2(22, 32), pet.GetDanmage(PetSlotType.PetSlot1, 1));
        PetsManager.SlotLevelUp(PetSlotType.PetSlot1);
        PetsManager.SlotLevelUp(PetSlotType.PetSlot1);
        // Two level-ups take slot 1 to level 3, giving 20 + 6 = 26 and 30 + 6 = 36; star 3 scales
        // them by 1.5 and 2, and the true flag adds 2 more before scaling.
        Assert.Equal(new Vector2(26 * 1.5f, 36 * 2f), pet.GetDanmage(PetSlotType.PetSlot1, 3));
        Assert.Equal(new Vector2(28 * 1.5f, 38 * 2f), pet.GetDanmage(PetSlotType.PetSlot1, 3, true));
        // At star 2 GetStarMult gives 1.5; a star argument of 0 is expected to scale the level-3
        // values by 1.25 and 1.5.
        PetsManager.SetPetStar(2);
        Assert.Equal(1.5f, PetsManager.GetStarMult());
        Assert.Equal(new Vector2(26 * 1.25f, 36 * 1.5f), pet.GetDanmage(PetSlotType.PetSlot1, 0));
    }
}
