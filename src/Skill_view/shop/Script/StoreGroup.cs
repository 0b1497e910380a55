/*
 * Drives the shop panel. It hides itself and its package popups at startup, opens and closes on
 * MenuManager's static store, package and extra-group events, and switches between the key and
 * coin tabs. Buy buttons send a product identifier string to the Android activity's Pay method
 * through JNI. Message takes such an identifier back, grants keys, coins, skill stones or items,
 * plays an effect and hides the connectGround overlay. Popups pop in with a scale tween from 1.1
 * to 1 and close by dropping their scale to zero, so a zero x scale is how the code tells a closed
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Holoville.HOTween;

public class StoreGroup : MonoBehaviour
{
    public string[] products;
    public string[] keyProducts;
    public string[] macProducts;
    public Text[] priceTexts;
    public Image backGround;
    public Image background02;
    public GameObject connectGround;
    public Image keyButton;
    public Image coinsButton;
    public GameObject backRoot;
    public GameObject keyGroup;
    public GameObject coinsGroup;
    /// <summary>
    /// Indexed by the id given to PackageButton and Handle_openPackage; a zero local scale marks a
    /// popup as closed.
    /// </summary>
    public List<GameObject> packages;
    /// <summary>
    /// Anchor points indexed by PurchaseEffectPlay; Message uses indices 0 through 5, so every key
    /// tier needs at least six entries.
    /// </summary>
    public List<GameObject> effectPoses;
    public ParticleSystem purchaseEffect;
    public GameObject extraGroup;
    public GameObject auteAttackButton;
    public GameObject moreExpButton;
    public GameObject moreCoinsButton;
    private string MessageFromAndroid;
    private string Androidbuykey;

    void Awake()
    {
        // Starts collapsed; only Handle_store restores scale one, and only when the store opens.
        transform.localScale = Vector3.zero;
    }

    void Start()
    {
        for (int i = 0; i < packages.Count; i++)
        {
            packages[i].transform.localScale = Vector3.zero;
        }
        // Shows the extra group at most once. PlayerPrefs.GetInt returns 0 for a missing key, and
        // the flag is set to 1 right after, so later runs skip this. All four conditions must
        // hold, including running on Android.
        if (HelpManager.HasFinishedAutoAttackTip() && (PlayerPrefs.GetInt("extraTip") == 0) && !SlashTools.cancelTutorial && Application.platform == RuntimePlatform.Android)
        {
            extraGroup.SetActive(true);
            PlayerPrefs.SetInt("extraTip", 1);
        }
    }

    private void UnityToAndroid(string buyKey)
    {
        // Fetches the current Unity activity through JNI and calls its Java Pay method with the
        // identifier; the using blocks dispose both Java references after the call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Pay", buyKey);
            }
        }
    }
    void OnEnable()
    {
        // These subscriptions to static events are undone in OnDisable, so a disabled shop
        // receives none of them.
        MenuManager._store += Handle_store;
        MenuManager._openPackage += Handle_openPackage;
        MenuManager._extraGroup += Handle_extraGroup;
    }

    void Handle_extraGroup(bool isOpen)
    {
        // Buttons for upgrades already bought are hidden each time the group is toggled, whether
        // it opens or closes.
        extraGroup.SetActive(isOpen);
        if (PlayerData.HasPurchaseAutoAttackFaster())
        {
            auteAttackButton.SetActive(false);
        }
        if (PlayerData.HasPurchaseMoreEXP())
        {
            moreExpButton.SetActive(false);
        }
        if (PlayerData.HasPurchaseMoreCoins())
        {
            moreCoinsButton.SetActive(false);
        }
        if (isOpen)
        {
            // The second argument is 0.75 when opening and 0 when closing; Handle_store uses the
            // same pair for backGround.
            StartCoroutine(SlashTools.BackGroundSwitch(background02, 0.75f));
        }
        else
        {
            StartCoroutine(SlashTools.BackGroundSwitch(background02, 0f));
        }
    }
    void HandlerestoreTransactionsFinishedEvent()
    {
        // Restore results only hide the connectGround overlay; nothing is granted here.
        connectGround.SetActive(false);
    }
    void HandlerestoreTransactionsFailedEvent(string obj)
    {
        connectGround.SetActive(false);
    }

    #region Handle
    void Handle_openPackage(int id)
    {
        for (int i = 0; i < packages.Count; i++)
        {
            // Only the popup whose index equals id opens. An id outside the list matches none and
            // changes nothing, and other popups that are already open stay as they are.
            if (i == id)
            {
                packages[i].transform.localScale = Vector3.one * 1.1f;
                // Snaps to 1.1, then tweens to 1 over 0.25 seconds with EaseInBack, giving a short
                // pop-in.
                HOTween.To(packages[i].transform, 0.25f, new TweenParms().Prop("localScale", Vector3.one)
                                  .Ease(EaseType.EaseInBack));
                StartCoroutine(SlashTools.BackGroundSwitch(background02, 0.75f));
            }
        }
    }

    void Handle_store(bool isOpen, bool isShowKey)
    {
        if (isOpen)
        {
            transform.localScale = Vector3.one;
            // The tab is chosen before the scale pop, so the panel appears with the requested
            // group already active.
            if (isShowKey)
            {
                KeyButton();
            }
            else
            {
                CoinsButton();
            }
            transform.localScale = Vector3.one * 1.1f;
            HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", Vector3.one)
                              .Ease(EaseType.EaseInBack));
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
        }
        else
        {
            // Closing only collapses the panel to scale zero; the current tab stays as it was.
            transform.localScale = Vector3.zero;
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0));
        }
    }

    void purchaseFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);
        connectGround.SetActive(false);
    }
    void purchaseCancelledEvent(string error)
    {
        Debug.Log("purchaseCancelledEvent: " + error);
        connectGround.SetActive(false);
    }
    void OnDisable()
    {
        MenuManager._store -= Handle_store;
        MenuManager._openPackage -= Handle_openPackage;
        MenuManager._extraGroup -= Handle_extraGroup;
    }
    #endregion
    #region Button
    public void OpenButton(bool isShowKey)
    {
        // Routed through MenuManager rather than calling Handle_store directly, so every
        // subscriber reacts to the opening, this one included.
        MenuManager.OnStore(true, isShowKey);
    }

    public void CloseButton()
    {
        // isShowKey is passed as true, but Handle_store reads it only when opening.
        MenuManager.OnStore(false, true);
        AudioManager.OnAudioPlay("Button01");

    }
    //购买第一把钥匙
    public void KeyButton01()
    {
        Androidbuykey = "prinora.c.key1";
        Debug.Log("购买第一把钥匙");
        // Nothing is granted here; the keys arrive only when Message receives the same identifier.
        UnityToAndroid(Androidbuykey);
    }
    //购买第二把钥匙  
    public void KeyButton02()
    {
        Androidbuykey = "prinora.c.key2";
        UnityToAndroid(Androidbuykey);
    }
    //购买第3把钥匙
    public void KeyButton03()
    {
        Androidbuykey = "prinora.c.key3";
        UnityToAndroid(Androidbuykey);
    }
    //购买第4把钥匙
    public void KeyButton04()
    {
        Androidbuykey = "prinora.c.key4";
        UnityToAndroid(Androidbuykey);
    }
    //购买第5把钥匙  
    public void KeyButton05()
    {
        Androidbuykey = "prinora.c.key5";
        UnityToAndroid(Androidbuykey);
    }
    //购买第6把钥匙 
    public void KeyButton06()
    {
        Androidbuykey = "prinora.c.key6";
        UnityToAndroid(Androidbuykey);
        Debug.Log("购买第6把钥匙");
    }
    //新手礼包
    public void NewbiePurchase()
    {
        Androidbuykey = "prinora.nc.navicepackage";
        UnityToAndroid(Androidbuykey);
    }
    //攻速提升
    public void AutoAttackFasterButton()
    {
    }
    //经验提升
    public void MoreExpButton()
    {
        Androidbuykey = "prinora.nc.moreexp";
        UnityToAndroid(Androidbuykey);
        
    }
    //金币提升
    public void MoreCoinsButton()
    {
        Androidbuykey = "prinora.nc.morecoins";
        UnityToAndroid(Androidbuykey);
    }



    public void RestoreButton()
    {
        // Sends the literal Restore through the same Pay call that purchases use.
        UnityToAndroid("Restore");
    }

    public void KeyButton()
    {
        // The selected tab moves under this object and the other under backRoot, and their sprites
        // swap between Button1 and Button1Gray; CoinsButton does the mirror image.
        keyButton.transform.SetParent(transform);
        coinsButton.transform.SetParent(backRoot.transform);
        SlashTools.SetSprite(keyButton, "Button1");
        SlashTools.SetSprite(coinsButton, "Button1Gray");
        keyGroup.SetActive(true);
        coinsGroup.SetActive(false);
        AudioManager.OnAudioPlay("Button01");
    }

    public void CoinsButton()
    {
        keyButton.transform.SetParent(backRoot.transform);
        coinsButton.transform.SetParent(transform);
        SlashTools.SetSprite(keyButton, "Button1Gray");
        SlashTools.SetSprite(coinsButton, "Button1");
        keyGroup.SetActive(false);
        coinsGroup.SetActive(true);
        AudioManager.OnAudioPlay("Button01");
    }

    public void PackageButton(int id)
    {
        // Only broadcasts; Handle_openPackage does the actual opening.
        MenuManager.OnOpenPackage(id);
    }

    public void PackageCloseButton()
    {
        for (int i = 0; i < packages.Count; i++)
        {
            // Any popup with a nonzero x scale counts as open. Each one is collapsed and
            // background02 is reset, so two open popups start two switch coroutines.
            if (packages[i].transform.localScale.x != 0)
            {
                packages[i].transform.localScale = Vector3.zero;
                StartCoroutine(SlashTools.BackGroundSwitch(background02, 0f));
            }
        }
        AudioManager.OnAudioPlay("Button01");
    }

    public void ExtraButton()
    {
        MenuManager.OnExtraGroup(true);
    }

    public void ExtraCloseButton()
    {
        MenuManager.OnExtraGroup(false);
        AudioManager.OnAudioPlay("Button01");
    }

    private void PurchaseEffectPlay(int id)
    {
        // Moves the effect to the anchor's x and y but keeps its own z, so its depth is unchanged.
        purchaseEffect.transform.position = new Vector3(effectPoses[id].transform.position.x, effectPoses[id].transform.position.y, purchaseEffect.transform.position.z);
        purchaseEffect.Play();
        AudioManager.OnAudioPlay("Purchase", 1f, 2f);
    }
    #endregion

    void CheckItem(string message)
    {
        // Sets purchase flags only. Unlike Message, it grants no coins, skill stones or keys for
        // the newbie package, and its more-exp branch leaves moreExpButton visible.
        if (message == "prinora.nc.navicepackage")
        {
            PlayerData.PurchaseNewbiePackage();
            MenuManager.OnPurchaseNewBiePackage();
            PackageCloseButton();
            uMeng.BuyNewbiePackage();
        }
        else if (message == "prinora.nc.morecoins")
        {
            PlayerData.PurchaseMoreCoins();
            moreCoinsButton.SetActive(false);
        }
        else if (message == "prinora.nc.moreexp")
        {
            PlayerData.PurchaseMoreExp();
        }
    }
    void Message(string message)
	{
        Debug.Log("Enter call Back" + message);
        if (message == "prinora.c.key1")
        {
            // Every key tier follows one pattern. It adds the keys (the shown calls pass gains
            // first and spending second), records the purchased count, reports it with that same
            // count as the second argument, and plays the effect at index tier minus one. Tiers 4
            // to 6 also add an inventory item. For example, key2 gives 110 keys and plays effect
            // 1.
            PlayerData.SaveKeys(40, 0);
            PlayerData.SetPurchaseKeys(40);
            uMeng.BuyKeys(12,40);
            PurchaseEffectPlay(0);
        }
        else if (message == "prinora.c.key2")
        {
            PlayerData.SaveKeys(110, 0);
            PlayerData.SetPurchaseKeys(110);
            uMeng.BuyKeys(30,110);
            PurchaseEffectPlay(1);
        }
        else if (message == "prinora.c.key3")
        {
            PlayerData.SaveKeys(240, 0);
            PlayerData.SetPurchaseKeys(240);
            uMeng.BuyKeys(68,240);
            PurchaseEffectPlay(2);
        }
        else if (message == "prinora.c.key4")
        {
            PlayerData.SaveKeys(400, 0);
            PlayerData.SetPurchaseKeys(400);
            uMeng.BuyKeys(128,400);
            PurchaseEffectPlay(3);
            InvertroyManager.AddItem("CoolMask", false);
        }
        else if (message == "prinora.c.key5")
        {
            PlayerData.SaveKeys(1000, 0);
            PlayerData.SetPurchaseKeys(1000);
            uMeng.BuyKeys(328,1000);
            PurchaseEffectPlay(4);
            InvertroyManager.AddItem("SwordOfWar", false);
        }
        //iap6
        else if (message == "prinora.c.key6")
        {
            PlayerData.SaveKeys(2000, 0);
            PlayerData.SetPurchaseKeys(2000);
            uMeng.BuyKeys(648,2000);
            PurchaseEffectPlay(5);
            InvertroyManager.AddItem("StarRing", false);
        }
        else if (message == "prinora.nc.navicepackage")
        {
            // The newbie package grants 6000 coins, 60 skill stones and 40 keys, then marks the
            // package as bought and closes any open popup.
            PlayerData.SaveCoins(6000, 0);
            PlayerData.SaveSkillStone(60, 0);
            PlayerData.SaveKeys(40, 0);
            PlayerData.SetPurchaseKeys(40);
            PlayerData.PurchaseNewbiePackage();
            MenuManager.OnPurchaseNewBiePackage();
            PackageCloseButton();
            uMeng.BuyNewbiePackage();
        }
        else if (message == "prinora.nc.morecoins")
        {
            PlayerData.PurchaseMoreCoins();
            moreCoinsButton.SetActive(false);
            uMeng.BuyMoreCoins();
        }
        else if (message == "prinora.nc.moreexp")
        {
            PlayerData.PurchaseMoreExp();
            moreExpButton.SetActive(false);
        }
        // Runs for every message, including an identifier that matches no branch, so the waiting
        // overlay is hidden in all cases.
        connectGround.SetActive(false);
    }
}
