/*
 * Pops a reward icon up when a chest opens or equipment is sold, credits that reward to the
 * player, then floats the icon upward and fades it out. Handlers subscribed in OnEnable get a
 * world position from MenuManager. Each one resets running tweens, scales the icon up from zero
 * after `delay`, and picks `rewardCount` by `_type`. When the scale-up ends, Disappear calls
 * GetReward to play a sound and save the amount, then starts the rise and fade.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ChestRewardAnimation : MonoBehaviour
{
    /// <summary>
    /// Only instances with this flag react to sell events; chest openings reach every enabled
    /// instance.
    /// </summary>
    public bool isSellEquip = false;
    public enum type
    {
        coins,
        skillStone,
        key
    }
    public type _type;
    public float delay = 0f;

    Image icon;
    Text countText;

    /// <summary>
    /// Written by the event handlers and read later by GetReward, once the pop-in tween completes.
    /// </summary>
    int rewardCount;

    void Awake()
    {
        // Scale is zeroed in Awake, Start and OnEnable, so the icon stays invisible until an event
        // pops it in.
        transform.localScale = Vector3.zero;
        icon = GetComponent<Image>();
        countText = GetComponentInChildren<Text>();
    }

    void Start()
    {
        transform.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        MenuManager._openChest += Handle_openChest;
        MenuManager._sellEquip += Handle_sellEquip;
    }

    void Handle_sellEquip(int price, Vector3 pos)
    {
        if (isSellEquip)
        {
            // Running transform tweens are completed and all tweens on the transform, icon and
            // text are killed, so a new event replaces a pop or fade that has not finished.
            HOTween.Complete(transform);
            HOTween.Kill(transform);
            HOTween.Kill(icon);
            HOTween.Kill(countText);

            transform.localScale = Vector3.zero;
            transform.position = pos;
            // Restores the full alpha that Disappear faded to zero.
            icon.color = Color.white;
            countText.color = Color.white;
            // Scales from 0 to 1 over 0.2s, starting after `delay`, with an overshoot ease.
            // OnStepComplete hands off to Disappear.
            HOTween.To(transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack).Delay(delay).OnStepComplete(Disappear));

            switch(_type)
            {
                case type.coins:
                    // Coins equal the sale price passed in. The other types roll the integer
                    // Random.Range(1, 10), which gives 1 to 9.
                    rewardCount = price;
                    break;
                case type.skillStone:
                    rewardCount = Random.Range(1, 10);
                    break;
                case type.key:
                    rewardCount = Random.Range(1, 10);
                    break;
            }
            countText.text = "+" + rewardCount;
        }
    }

    void Handle_openChest(Vector3 pos)
    {
        HOTween.Complete(transform);
        HOTween.Kill(transform);
        HOTween.Kill(icon);
        HOTween.Kill(countText);
        transform.localScale = Vector3.zero;
        transform.position = pos;
        icon.color = Color.white;
        countText.color = Color.white;
        HOTween.To(transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack).Delay(delay).OnStepComplete(Disappear));

        switch (_type)
        {
            case type.coins:
                // Integer Random.Range excludes its upper bound: coins fall in 1000–1499, stones
                // in 1–9 and keys in 3–7.
                rewardCount = Random.Range(1000, 1500);
                break;
            case type.skillStone:
                rewardCount = Random.Range(1, 10);
                break;
            case type.key:
                rewardCount = Random.Range(3, 8);
                break;
        }
        countText.text = "+" + rewardCount;
    }

    /// <summary>
    /// Mirrors OnEnable, so disabled icons stop receiving the static events.
    /// </summary>
    void OnDisable()
    {
        MenuManager._openChest -= Handle_openChest;
        MenuManager._sellEquip -= Handle_sellEquip;
    }

    /// <summary>
    /// GetReward runs first, so the reward is saved when the icon reaches full size. After 0.5s the
    /// icon then rises 2 units and fades to zero alpha over 0.8s.
    /// </summary>
    void Disappear()
    {
        GetReward();
        HOTween.To(transform, 0.8f, new TweenParms().Prop("position", transform.position + new Vector3(0, 2, 0)).Ease(EaseType.EaseInQuad).Delay(0.5f));
        Color c = Color.white;
        c.a = 0;
        HOTween.To(icon, 0.8f, new TweenParms().Prop("color", c).Delay(0.5f));
        HOTween.To(countText, 0.8f, new TweenParms().Prop("color", c).Delay(0.5f));       
    }

    /// <summary>
    /// Each type plays its own sound and passes `rewardCount` to the matching PlayerData save call.
    /// </summary>
    void GetReward()
    {
        switch (_type)
        {
            case type.coins:
                AudioManager.OnAudioPlay("CoinDrop", 0.8f, 1f);
                PlayerData.SaveCoins(rewardCount);
                break;
            case type.skillStone:
                AudioManager.OnAudioPlay("StoneDrop", 0.8f, 1f);
                PlayerData.SaveSkillStone(rewardCount);
                break;
            case type.key:
                AudioManager.OnAudioPlay("Keys", 0.8f, 1f);
                PlayerData.SaveKeys(rewardCount);
                break;
        }
    }
}
