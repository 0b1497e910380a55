/*
 * Tests the menu's potion shop, the store and the Chinese localization through xUnit facts built
 * on scenes from Host.Scene. Toasts, NotEnough and Store build the shared UI that several tests
 * need. Each test wires every component's fields before calling scene.SetActive(true) and
 * Host.Run, so components start with their references already set. The potion test goes from the
 * shop into the not-enough dialog and then the store. The store test checks that a purchase is
 * granted only by its SendMessage callback. The last test switches the system language to Chinese.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    // The small tips' toast: one child per tip type; the potion limit tip's text is localized.
    static SmallTipsDisplayer Toasts(GameObject scene)
    {
        var toasts = scene.Child("SmallTips");
        toasts.AddComponent<RectTransform>();
        // Each child is named after its SmallTipType, so a test can reach a tip with
        // transform.Find(type.ToString()), as the PotionCount and NotEnoughKeys asserts do.
        foreach (var type in new[] { SmallTipType.PotionCount, SmallTipType.NotEnoughKeys })
        {
            var tip = toasts.Add<Text>(type.ToString());
            // Only the PotionCount tip gets a PotionMaximumTipSwitch; the asserts on its
            // carry-limit text depend on it.
            if (type == SmallTipType.PotionCount) tip.gameObject.AddComponent<PotionMaximumTipSwitch>();
        }
        return toasts.AddComponent<SmallTipsDisplayer>();
    }

    /// <summary>
    /// Builds the not-enough dialog with three resource and name slots; the potion test checks that
    /// its group opens when keys run short and closes after OkButton.
    /// </summary>
    internal static NotEnoughGroup NotEnough(GameObject scene)
    {
        var group = scene.Add<NotEnoughGroup>("NotEnough");
        group.group = group.gameObject.Child("Group");
        group.backGround = group.gameObject.Image("BackGround");
        // Three slot pairs, Resource0 to Resource2 and Name0 to Name2.
        for (int i = 0; i < 3; i++)
        {
            group.resources.Add(group.gameObject.Child("Resource" + i));
            group.nameTexts.Add(group.gameObject.Child("Name" + i));
        }
        return group;
    }

    // The store: its key and coin tabs, packages, extras and purchase effect.
    static StoreGroup Store(GameObject scene)
    {
        var store = scene.Add<StoreGroup>("Store");
        var go = store.gameObject;
        // Reflection gives every public Image and GameObject field of StoreGroup a child named
        // after the field, so keyGroup, coinsGroup, extraGroup and moreExpButton exist without
        // being named here; fields of other types are filled by the lines below.
        foreach (var field in typeof(StoreGroup).GetFields())
            if (field.FieldType == typeof(Image)) field.SetValue(store, go.Image(field.Name));
            else if (field.FieldType == typeof(GameObject)) field.SetValue(store, go.Child(field.Name));
        store.purchaseEffect = go.Add<ParticleSystem>("PurchaseEffect");
        // Six effect positions, EffectPos0 to EffectPos5.
        for (int i = 0; i < 6; i++) store.effectPoses.Add(go.Child("EffectPos" + i));
        // Only one package is added, so 0 is the only index PackageButton can be given.
        store.packages.Add(go.Child("NewbiePackage"));
        return store;
    }

    [Fact]
    public void PotionsAreBoughtUpToTheCarryLimitWhichKeysRaise()
    {
        var scene = Host.Scene("Menu");
        var shop = scene.Add<PotionShop>("PotionShop");
        shop.backGround = shop.gameObject.Image("BackGround");
        shop.backGround02 = shop.gameObject.Image("BackGround02");
        shop.potionMaximum = shop.gameObject.Child("PotionMaximum");
        shop.potionMaximumText = shop.gameObject.Add<Text>("MaximumText");
        shop.potionUpgradeText = shop.gameObject.Add<Text>("UpgradeText");
        shop.potionMaximumSlider = shop.gameObject.Add<Slider>("Slider");
        shop.potionMaximumAddButton = shop.gameObject.Child("AddButton");
        var part = shop.gameObject.Add<PotionPartSwitch>("Part");
        // Part starts inactive, so the first assert shows that OpenButton turns it on.
        part.gameObject.SetActive(false);
        var buy = part.gameObject.Add<PotionButtons>("HpSmall");
        buy.type = PotionType.HpPotion_Small;
        buy.count = 100;
        buy.countText = buy.gameObject.Add<Text>("Price");
        var count = part.gameObject.Add<PotionCount>("Count");
        count.type = PotionType.HpPotion_Small;
        count.gameObject.Add<Text>("Text");
        var toasts = Toasts(scene);
        var notEnough = NotEnough(scene);
        var store = Store(scene);
        // Coins are saved before activation, so the shop sees 1000 when it starts.
        PlayerData.SaveCoins(1000);
        scene.SetActive(true);
        Host.Run(0.5f);

        shop.OpenButton();
        Assert.True(part.gameObject.activeSelf);
        Assert.Equal("3/10", shop.potionMaximumText.text);
        // The readout shows a carry limit of 3, so four clicks at a price of 100 buy only three
        // potions: 1000 - 3 × 100 = 700. The fourth click shows the PotionCount toast rather than
        // NotEnoughKeys.
        for (int i = 0; i < 4; i++) buy.ButtonClick();
        Assert.Equal(3, PotionManager.GetPotionCount(PotionType.HpPotion_Small));
        Assert.Equal(700, PlayerData.MyCoins);
        Assert.Equal("x3", count.GetComponentInChildren<Text>().text);
        var tip = toasts.transform.Find("PotionCount");
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("You can carry 3 of each potion at most", tip.GetComponent<Text>().text);
        Assert.False(toasts.transform.Find("NotEnoughKeys").gameObject.activeSelf);

        // PotionMaxButton shows an upgrade price of 15 keys. With no keys, PotionUpgradeButton
        // opens the not-enough dialog and leaves the level at 3.
        shop.PotionMaxButton();
        Assert.Equal("15", shop.potionUpgradeText.text);
        shop.PotionUpgradeButton();
        Assert.True(notEnough.group.activeSelf);
        Assert.Equal(3, PlayerData.PotionMaximumLevel());
        // OkButton closes the dialog, and after half a second the store is at full scale with its
        // key tab shown.
        notEnough.OkButton();
        Host.Run(0.5f);
        Assert.False(notEnough.group.activeSelf);
        Assert.Equal(Vector3.one, store.transform.localScale);
        Assert.True(store.keyGroup.activeSelf);

        // With 20 keys the 15-key upgrade leaves 20 - 15 = 5, raises the level to 4 and the
        // readout to 4/10, so one more potion now fits.
        PlayerData.SaveKeys(20);
        shop.PotionUpgradeButton();
        Assert.Equal(4, PlayerData.PotionMaximumLevel());
        Assert.Equal(5, PlayerData.MyKeys);
        Assert.Equal("4/10", shop.potionMaximumText.text);
        buy.ButtonClick();
        Assert.Equal(4, PotionManager.GetPotionCount(PotionType.HpPotion_Small));
    }

    [Fact]
    public void AStorePurchaseIsPaidOnlyByItsCallbackAndKeysExchangeForCoins()
    {
        var scene = Host.Scene("Menu");
        var store = Store(scene);
        var go = store.gameObject;
        // The exchange trades 30 keys for 3000 coins.
        var exchange = go.Add<StoreKeySwitchButton>("KeysToCoins");
        exchange.keys = 30;
        exchange.receive = 3000;
        var toasts = Toasts(scene);
        scene.SetActive(true);
        Host.Run(0.5f);
        // Before it is opened, the store is hidden by a zero scale rather than by deactivation.
        Assert.Equal(Vector3.zero, store.transform.localScale);

        // OpenButton(true) opens on the key tab; OpenButton(false) below opens on the coin tab.
        store.OpenButton(true);
        Host.Run(0.5f);
        Assert.Equal(Vector3.one, store.transform.localScale);
        Assert.True(store.keyGroup.activeSelf);

        // Pressing these buttons only starts a purchase. After a second of simulated time there
        // are still 0 keys and no more-exp flag, so nothing is granted without the callback.
        store.KeyButton01();
        store.MoreExpButton();
        Host.Run(1);
        Assert.Equal(0, PlayerData.MyKeys);
        Assert.False(PlayerData.HasPurchaseMoreEXP());

        // With 0 keys the 30-key exchange fails and shows the NotEnoughKeys toast.
        exchange.Click();
        Assert.True(toasts.transform.Find("NotEnoughKeys").gameObject.activeSelf);

        // Each purchase callback arrives as a Message carrying a product id. The key pack grants
        // 40 keys, and the more-exp item sets its flag, turns on the exp multiplier and hides its
        // button.
        store.SendMessage("Message", "prinora.c.key1");
        store.SendMessage("Message", "prinora.nc.moreexp");
        Assert.Equal(40, PlayerData.MyKeys);
        Assert.True(PlayerData.HasPurchaseMoreEXP());
        Assert.True(Manager.hasExpMult());
        Assert.False(store.moreExpButton.activeSelf);

        // 40 - 30 = 10 keys remain, and the coins go from 0 to 3000.
        exchange.Click();
        Assert.Equal(10, PlayerData.MyKeys);
        Assert.Equal(3000, PlayerData.MyCoins);

        // After closing and reopening on the coin tab, package 0 and the extras are all shown
        // within half a second.
        store.CloseButton();
        store.OpenButton(false);
        store.PackageButton(0);
        store.ExtraButton();
        Host.Run(0.5f);
        Assert.Equal(Vector3.one, store.transform.localScale);
        Assert.True(store.coinsGroup.activeSelf && !store.keyGroup.activeSelf);
        Assert.Equal(Vector3.one, store.packages[0].transform.localScale);
        Assert.True(store.extraGroup.activeSelf);
    }

    [Fact]
    public void WithTheSystemInChineseTheTextsAndFontsAreLocalized()
    {
        var scene = Host.Scene("Menu");
        // The language is set before activation, so the localizing components read Chinese when
        // they start.
        Application.systemLanguage = SystemLanguage.Chinese;
        var title = scene.Add<Text>("Title");
        var fontSwitch = title.gameObject.AddComponent<FontSwitch>();
        fontSwitch.languages.Add(new MyLanguages { language = SystemLanguage.Chinese, text = "点击开始" });
        var hero = scene.Add<CharacterLocalization>("Warrior");
        hero.playerName = "Warrior";
        hero.localizations.Add(new InfoLocalizations { language = SystemLanguage.Chinese, name = "战士", info = "近战" });
        var toasts = Toasts(scene);
        var buy = scene.Add<PotionButtons>("HpSmall");
        buy.countText = buy.gameObject.Add<Text>("Price");
        // Holding 3 of the button's default potion type makes the click below hit the carry limit,
        // so the limit toast appears in Chinese.
        PotionManager.SetPotionCount(buy.type, 3, 0);
        var banner = scene.Add<Text>("LevelName");
        banner.gameObject.Image("Line");
        banner.gameObject.AddComponent<LevelNameSwitch>();
        scene.SetActive(true);
        Host.Run(0.5f);

        Assert.Equal("点击开始", title.text);
        Assert.Equal("Chinese", title.font.name);
        Assert.Equal("战士", hero.playerName);
        Assert.Equal("Chinese", banner.font.name);
        buy.ButtonClick();
        Assert.Equal("现在每种药水最多只可携带3瓶", toasts.transform.Find("PotionCount").GetComponent<Text>().text);
        // After 3.5 more seconds the toast has risen to a y of 5 or more.
        Host.Run(3.5f);
        Assert.True(toasts.transform.position.y >= 5);
    }
}
