/*
 * Keeps one inventory slot's Image and star in step with PlayerPrefs and tints it during upgrades.
 * The sprite is loaded from the key equal to the GameObject's name when that key exists, and the
 * star from that name plus "Star", which reads as 0 when missing. While enabled it listens to the
 * manager: a refresh reloads the slot and whitens it, a reset-button signal greys slots that don't
 * match the upgrade, and a reset whitens it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InvertroySlotRefresh : MonoBehaviour {
	private Image star;
	private Image slot;
	
	void Awake(){
		star = transform.FindChild("Star").GetComponent<Image>();
		slot = GetComponent<Image>();
		
	}
	
	void Start(){
		if(PlayerPrefs.HasKey(gameObject.name)){
			SlashTools.SetSprite(GetComponent<Image>(),PlayerPrefs.GetString(gameObject.name));
		}
		SlashTools.SetSprite(star,PlayerPrefs.GetInt(gameObject.name+"Star").ToString());
	}
	
	void OnEnable(){
		if(PlayerPrefs.HasKey(gameObject.name)){
			SlashTools.SetSprite(GetComponent<Image>(),PlayerPrefs.GetString(gameObject.name));
		}
		
		slot.color = Color.white;
		star.color = Color.white;
		
		SlashTools.SetSprite(star,PlayerPrefs.GetInt(gameObject.name+"Star").ToString());
		InvertroyManager._refreshSlots += Handle_refreshSlots;
		InvertroyManager._showResetButton += Handle_showResetButton;
		InvertroyManager._resetUpgrade += Handle_resetUpgrade;
	}
	
	void Handle_resetUpgrade ()
	{
		slot.color = Color.white;
		star.color = Color.white;
	}
	
	void Handle_showResetButton ()
	{
		// Greys any slot whose item or star differs from the upgrade target, empty slots included.
		if(slot.sprite.name != InvertroyManager.targetName || star.sprite.name != InvertroyManager.targetStar.ToString()){
			StartCoroutine(SetSlotColor());
		}
	}
	
	IEnumerator SetSlotColor(){
		// The grey tint is applied only at the end of the current frame.
		yield return new WaitForEndOfFrame();
		slot.color = Color.gray;
		star.color = Color.gray;
	}
	
	void Handle_refreshSlots ()
	{
		if(PlayerPrefs.HasKey(gameObject.name)){
			SlashTools.SetSprite(GetComponent<Image>(),PlayerPrefs.GetString(gameObject.name));
		}
		SlashTools.SetSprite(star,PlayerPrefs.GetInt(gameObject.name+"Star").ToString());
		slot.color = Color.white;
		star.color = Color.white;
		
	}
	
	void OnDisable(){
		// Unsubscribing keeps the static events from calling slots that are disabled or destroyed.
		InvertroyManager._refreshSlots -= Handle_refreshSlots;
		InvertroyManager._showResetButton -= Handle_showResetButton;
		InvertroyManager._resetUpgrade -= Handle_resetUpgrade;
	}
}
