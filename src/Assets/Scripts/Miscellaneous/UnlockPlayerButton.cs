/*
 * Unlock button for the character picked in the scroll list: it finds the locked character whose
 * object name matches the selected entry, takes its price in coins, unlocks it and refreshes the
 * list, or shows the not-enough-coins tip.
 */
using UnityEngine;

//解锁滑动列表中选中的角色，花费金币
public class UnlockPlayerButton : MonoBehaviour
{
    public PlayerScrollSwitch scrollSwitch;

    public void ButtonClick()
    {
        foreach (Players player in scrollSwitch.players)
        {
            // Matches the selected entry by object name and skips characters already unlocked.
            if (player.gameObject.name == scrollSwitch.thisInfos.name && !player.player.IsUnlock())
            {
                MenuManager.OnUnlockPlayer(player);
                int price = player.player.UnlockPrice();
                if (PlayerData.MyCoins >= price)
                {
                    // Coins are taken before the unlock is saved.
                    PlayerData.SaveCoins(0, price);
                    player.player.UnlockPlayer();
                    AudioManager.OnAudioPlay("Purchase", 1f, 2f);
                    ScrollViewManager.OnScrollFinished(scrollSwitch.thisInfos);
                    MenuManager.OnUnlockPlayerFinished(player);
                }
                else
                {
                    SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
                }
            }
        }
    }
}
