/*
 * One equipment slot in the character panel, or the sell target, which is recognised by the name
 * "Sell". On each player switch it loads the equipped item from PlayerPrefs under the character
 * name plus the slot name, and shows a sprite named after the slot when empty. The star uses that
 * key plus "Star". The pointer handlers forward to InvertroyManager: Donw selects, Enter and Exit
 * set the target, Drog shows the drag tip, and Up runs SwitchItems and then clears the selection.
 * During a selection the slot turns red when the selected item can't go there, and the sell slot
 * appears only then.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerEquipSlot : MonoBehaviour {
	
	public Equips myEquip;
	Players myPlayer;
	Image image;
	ItemTip itemTip;
	
	bool isPickUp;
	
	public Image star;
	public string starKey;
	// Use this for initialization
	void Awake () {
		image = GetComponent<Image>();
		itemTip = GameObject.Find("ItemTip").GetComponent<ItemTip>();
		// Only non-sell slots look up a Star child; the sell slot keeps the star assigned in the
		// inspector.
		if(gameObject.name != "Sell")
			star = transform.FindChild("Star").GetComponent<Image>();
	}
	
	void OnEnable(){
		if(gameObject.name == "Sell"){
			// The sell slot is hidden by zero scale until a selection reveals it.
			transform.localScale = Vector3.zero;
		}
		MenuManager._playerSwitch += Handle_playerSwitch;
		InvertroyManager._select +=Handle_select;
		InvertroyManager._finished+=Handle_finished;
	}
	
	void Handle_finished ()
	{
		image.color = Color.white;
		if(gameObject.name == "Sell"){
			transform.localScale = Vector3.zero;
		}
	}

	void Handle_select ()
	{
		// Selections whose sprite has no Equips prefab leave this slot unchanged.
		GameObject item = Resources.Load<GameObject>("Equips/"+InvertroyManager.selectSlot.sprite.name);
		if(item){
			Equips equip = Resources.Load<GameObject>("Equips/"+InvertroyManager.selectSlot.sprite.name).GetComponent<Equips>();
			if(!gameObject.name.Contains(equip.equipType.ToString()) || !InvertroyManager.canEquip(equip)){
				if(gameObject.name != "Sell"){
					// Matches the Assassin rule in SwitchItems, so Shield stays white for a usable
					// equipType 0 item. It needs myPlayer to be set by an earlier player switch.
					if(myPlayer.character == Characters.Assassin && gameObject.name == "Shield" && (int)equip.equipType == 0 && equip && InvertroyManager.canEquip(equip)){
						
					}else{
						image.color = Color.red;
					}
				}else{
					transform.localScale = Vector3.one;
				}
			}
		}
		
	}

	void Handle_playerSwitch (Players player, CharacterLocalization localization)
	{
		myPlayer = player;
		// For example, character Assassin with slot Shield gives the key "AssassinShield".
		string key = player.character.ToString()+gameObject.name.ToString();
		if(PlayerPrefs.HasKey(key) && gameObject.name != "Sell"){
			GameObject item = Resources.Load<GameObject>("Equips/"+PlayerPrefs.GetString(key));
			myEquip = item.GetComponent<Equips>();
			image.sprite = item.GetComponent<Image>().sprite;
			if(star){
				SlashTools.SetSprite(star,GetStar().ToString());
			}
		}else{
			if(gameObject.name != "Sell")
				SlashTools.SetSprite(image,gameObject.name);
			if(star){
				SlashTools.SetSprite(star,"0");
			}
		}
	}
	
	void OnDisable(){
		MenuManager._playerSwitch -= Handle_playerSwitch;
		InvertroyManager._select -=Handle_select;
		InvertroyManager._finished-= Handle_finished;
	}
	
	public void Donw(){
		// An empty slot shows the sprite named after itself, so pressing it selects nothing.
		if(image.sprite.name != gameObject.name){
			InvertroyManager.SetSelectSlot(image,GetStar());
			image.color = Color.grey;
		}
	}
	public void Up(){
		// SwitchItems must run before ClearSelectSlot, which drops the selection and the target it
		// needs.
		InvertroyManager.SwitchItems();
		itemTip.Stop();
		image.color = Color.white;
		InvertroyManager.ClearSelectSlot();
		if(isPickUp){
			AudioManager.OnAudioPlay("PickDown",0.7f,1.2f,false,0f);
			isPickUp = false;
		}
		
	}
	
	public void Drog(){
		string key = myPlayer.character.ToString()+gameObject.name.ToString();
		// The tip and the pick-up sound appear only when this character has an item saved here.
		// isPickUp keeps the sound to once per drag, until Up plays the drop sound.
		if(PlayerPrefs.HasKey(key)){
			itemTip.Play(image.sprite);
			if(!isPickUp){
				AudioManager.OnAudioPlay("PickUp",0.7f,0.8f,false,0f);
				isPickUp = true;
			}
			
		}
		InvertroyManager.OnCloseItemInfo();
	}
	public void Enter(){
		InvertroyManager.SetTargetSlot(image);
	}
	
	public void Exit(){
		InvertroyManager.ClearTargetSlot();
	}
	
	public void SaveStar(){
		// The star sprite's name must parse as an int.
		PlayerPrefs.SetInt(myPlayer.character.ToString()+gameObject.name+"Star",int.Parse(star.sprite.name)); 
	}
	
	public int GetStar(){
		return PlayerPrefs.GetInt(myPlayer.character.ToString()+gameObject.name+"Star");
	}
}
