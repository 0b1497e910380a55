/*
 * Shop button that buys one potion of its type. Here count is the coin price, and it is also the
 * number shown on the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionButtons : MonoBehaviour {

	public PotionType type;
	public int count;
	public Text countText;

	void Awake(){
		countText.text = count.ToString ();
	}

	public void ButtonClick(){

		if (PlayerData.MyCoins >= count) {
			// The cap is the player's current potion maximum level, so a player at the cap gets a
			// tip and is not charged.
			if(PotionManager.GetPotionCount(type)<PlayerData.PotionMaximumLevel ())
			{
				PlayerData.SaveCoins (0, count);
				PotionManager.SetPotionCount (type, 1, 0);
				
				// Listeners such as PotionCount redraw their numbers from this event.
				MenuManager.OnRefreshCount();
				

				AudioManager.OnAudioPlay("PotionActivate",1,2);
			}
			else{
				SmallTipsManager.OnShowSmallTip(SmallTipType.PotionCount);
			}

		}else{
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins,true);
		}


	}
}
