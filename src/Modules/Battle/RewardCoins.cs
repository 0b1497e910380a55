/*
 * Grants a random coin reward once when the object starts, saves it and shows the amount on a
 * child Text if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

//宝箱里的金币奖励
public class RewardCoins : MonoBehaviour
{
    public Vector2 rewardCount;

    void Start()
    {
        // Integer Random.Range excludes its maximum, so the +1 includes y: (10, 20) gives 10 to
        // 20.
        int coins = Random.Range((int)rewardCount.x, (int)rewardCount.y + 1);
        PlayerData.SaveCoins(coins);
        Text text = GetComponentInChildren<Text>();
        if (text)
        {
            text.text = "+" + coins;
        }
    }
}
