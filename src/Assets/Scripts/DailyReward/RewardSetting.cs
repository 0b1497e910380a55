/*
 * One day slot in the daily reward calendar: it reads its amount from its label and grants its
 * reward type when DailyRewardGroup claims it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardSetting : MonoBehaviour 
{
    public enum type
    {
        Coins,
        SkillStones,
        Keys,
        Gears
    }

    public type _type;
    public int rewardCount;
    public GameObject rewardGear;

    DailyRewardGroup rewardGroup;

    void Awake()
    {
        Text rewardCountText = GetComponentInChildren<Text>();
        if (rewardCountText)
        {
            // The label is read as a one-character prefix followed by digits, so "x50" gives 50,
            // and int.Parse throws on anything else. Without a Text child, the inspector value
            // stays.
            rewardCount = int.Parse(rewardCountText.text.Substring(1, rewardCountText.text.Length - 1));
        }
        rewardGroup = GetComponentInParent<DailyRewardGroup>();
    }

    //领取奖励
    public void GetReward()
    {
        switch (_type)
        {
            case type.Coins:
                PlayerData.SaveCoins(rewardCount, 0);
                break;
            case type.SkillStones:
                PlayerData.SaveSkillStone(rewardCount, 0);
                break;
            case type.Keys:
                PlayerData.SaveKeys(rewardCount, 0);
                break;
            case type.Gears:
                InvertroyManager.AddItem(rewardGear.name,false);
                break;
        }
        //display:领取特效
        rewardGroup.SpawnGetIcon(transform);
    }
}
