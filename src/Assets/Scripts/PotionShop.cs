/*
 * Runs the potion shop screen and its carry-limit upgrade panel. Opening the shop raises
 * PotionManager's shop event. The handler here turns on every PotionPartSwitch so each one slides
 * in, then fades the background and refreshes the limit display. Closing raises the same event
 * with false, so the parts slide out by themselves. The upgrade button spends keys to raise
 * PlayerData's potion maximum level.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class PotionShop : MonoBehaviour {

	public PotionPartSwitch[] parts;
	public Image backGround,backGround02;

	public GameObject potionMaximum;
	public Text potionMaximumText;
	public Text potionUpgradeText;
	public Slider potionMaximumSlider;
	public GameObject potionMaximumAddButton;

	void Awake()
	{
		// Passing true also collects inactive parts, which is required because the parts
		// deactivate themselves after closing.
		parts = GetComponentsInChildren<PotionPartSwitch> (true);


	}

	void OnEnable()
	{
		PotionManager._openPotionShop+= Handle_openPotionShop;
	}

	void Handle_openPotionShop (bool open)
	{
		if (open) {
			OpenShop ();
			PotionMaximumInfoRefresh ();
		}
	}

	void OnDisable()
	{
		PotionManager._openPotionShop-= Handle_openPotionShop;
	}


	void OpenShop()
	{
		foreach (var part in parts) {
			part.gameObject.SetActive(true);
		}
		// The background is switched to 0.75 on open and back to 0 in CloseButton.
		StartCoroutine(SlashTools.BackGroundSwitch(backGround,0.75f));
	}

	void PotionMaximumInfoRefresh()
	{
		potionMaximumText.text=PlayerData.PotionMaximumLevel().ToString()+"/"+PlayerData.MaxPotionMaximum().ToString();
		// The slider shows level divided by max, for example 3/10 gives 0.3; the float casts keep
		// integer division from rounding this to 0.
		potionMaximumSlider.value=(float)PlayerData.PotionMaximumLevel()/(float)PlayerData.MaxPotionMaximum();
		if(PlayerData.PotionMaximumLevel()>=PlayerData.MaxPotionMaximum())
		{
			// The add button is only ever hidden here and is never shown again by this class.
			potionMaximumAddButton.SetActive(false);
		}
	}

	public void OpenButton()
	{
		PotionManager.OnOpenPotionShop (true);
	}

	public void CloseButton()
	{
		PotionManager.OnOpenPotionShop (false);

		AudioManager.OnAudioPlay("BagClose",1,1);
		StartCoroutine(SlashTools.BackGroundSwitch(backGround,0f));
	}

	public void PotionMaxButton()
	{
		potionMaximum.SetActive (true);
		potionUpgradeText.text=PlayerData.PotionMaximumUpgradePrice().ToString();
		StartCoroutine(SlashTools.BackGroundSwitch(backGround02,0.75f));
		PotionManager.OnOpenPotionUpgrade (true);
	}

	public void PotionMaxCloseButton()
	{
		potionMaximum.SetActive (false);
		StartCoroutine(SlashTools.BackGroundSwitch(backGround02,0f));
		PotionManager.OnOpenPotionUpgrade (false);
	}

	public void PotionUpgradeButton()
	{
		if (PlayerData.MyKeys >= PlayerData.PotionMaximumUpgradePrice ()) {
			PlayerData.SaveKeys(0,PlayerData.PotionMaximumUpgradePrice());
			// The price is spent before leveling up, so the displays afterwards show the new
			// level.
			PlayerData.PotionMaximumLevelUp();
			PotionMaximumInfoRefresh();
			PotionMaxCloseButton();
		} else {
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Keys,true);
		}
	}
}
