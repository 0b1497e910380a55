/*
 * Coordinates drag-and-drop between inventory slots, equipment slots, a sell target and upgrade
 * slots, keeping all state in static fields and saving slot contents to PlayerPrefs. A press sets
 * selectSlot through SetSelectSlot and hovering sets targetSlot. On release, SwitchItems acts on
 * the pair according to their tags, then ClearSelectSlot drops both. A slot's item is stored under
 * the slot GameObject's name with the sprite name as the value, and its star level under that name
 * plus "Star". Other components react through the static events, which the On methods raise only
 * when they have subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InvertroyManager : MonoBehaviour {
	/// <summary>
	/// Filled in Awake from the child InventroySlot components in hierarchy order, inactive ones
	/// included. AddItem and UpgradeGear fill the first entry whose sprite is named "Slot".
	/// </summary>
	public static List<Image> slots;
	/// <summary>
	/// Inventory slots whose items have been put into the upgrade. Every entry shares targetName
	/// and targetStar, and the list is emptied by UpgradeGear or ResetUpgradeSlots.
	/// </summary>
	public static List<Image> upgradeSlots = new List<Image>();
	
	public static Image selectSlot;
	public static Image targetSlot;
	public static Characters character;
	
	/// <summary>
	/// The star level and item name that each later upgrade entry must match; both are taken from
	/// the first item placed.
	/// </summary>
	public static int targetStar;
	public static string targetName;
	public static bool isInUpgrade;
	
	public delegate void SelectHandler ();
	public static event SelectHandler _select;
	
	public delegate void FinishedHandler ();
	public static event FinishedHandler _finished;
	
	public delegate void ShowItemInfo(Vector3 pos, Equips equip, Vector3 _cameraPos,int _star = 0);
	public static event ShowItemInfo _showItemInfo;
	
	public delegate void CloseItemInfo();
	public static event CloseItemInfo _closeItemInfo;
	
	public delegate void RefreshEquipInfo();
	public static event RefreshEquipInfo _refreshEquipInfo;
	
	public delegate void RefreshSlotsHandler();
	public static event RefreshSlotsHandler _refreshSlots;
	
	public delegate void CanUpgradeHandler(int price);
	public static event CanUpgradeHandler _canUpgrade;
	
	public delegate void ResetUpgradeHandler();
	public static event ResetUpgradeHandler _resetUpgrade;
	
	public delegate void ShowResetButton();
	public static event ShowResetButton _showResetButton;
	
	//背包的格子，按顺序
	void Awake(){
		// The list is rebuilt on each Awake, so it refers only to this instance's children.
		slots = new List<Image>();
		foreach(InventroySlot slot in GetComponentsInChildren<InventroySlot>(true)){
			slots.Add(slot.GetComponent<Image>());
		}
	}
	
	public static void SetCharacter(Characters _character){
		character = _character;
	}
	
	//Select
	public static void SetSelectSlot(Image slot,int _star = 0){
		// _select is raised before the prefab lookup, so listeners see the new selectSlot even
		// when the sprite has no prefab under Equips; in that case no info is shown. The camera
		// position passed on comes from the Camera in the slot's parents.
		selectSlot = slot;
		OnSelect();
		GameObject item = Resources.Load<GameObject>("Equips/"+selectSlot.sprite.name);
		if(item){
			Equips equip = item.GetComponent<Equips>();
			OnShowItemInfo(selectSlot.transform.position,equip,slot.GetComponentInParent<Camera>().transform.position,_star);
			Debug.Log("SelectSlot: "+slot.name);
		}
	}
	//target
	public static void SetTargetSlot(Image slot){
		// A target is recorded only while something is selected, so hovering without a drag has no
		// effect.
		if(selectSlot != null){
			targetSlot = slot;
			Debug.Log("TargetSlot: "+slot.name);
		}
	}
	
	public static void ClearTargetSlot(){
		// Runs when the pointer leaves a slot; the target is cleared only while a selection
		// exists.
		if(selectSlot){
			targetSlot = null;
		}
	}
	
	public static void ClearSelectSlot(){
		// OnFinished also closes the item info and resets targetSlot.
		selectSlot = null;
		OnFinished();
	}
	
	//把物品加在背包中
	public static void AddItem(string name,bool isSetStar = false){
		// Puts the item into the first empty slot and saves it. When isSetStar is true it also
		// stores the current difficulty as the star. If no slot is empty, nothing changes.
		for(int i = 0;i<slots.Count;i++){
			if(slots[i].sprite.name == "Slot"){
				SlashTools.SetSprite(slots[i],name);
				SaveSlot(slots[i].gameObject.name,name);
				if(isSetStar){
					PlayerPrefs.SetInt(slots[i].gameObject.name+"Star",Manager.levelInfo.difficultyLevel);
				}
				break;
			}
		}
	}
	
	public static void PickItem(string name){
		// Writes only to PlayerPrefs and touches no Image. It checks "slot1", "slot2" and so on up
		// to slots.Count - 1, and saves into the first key that is missing or holds "Slot". The
		// loop starts at 1, so this method never fills "slot0".
		for(int i = 1;i<slots.Count;i++){
			if(!PlayerPrefs.HasKey("slot"+i.ToString()) || PlayerPrefs.GetString("slot"+i.ToString()) == "Slot"){
				SaveSlot("slot"+i.ToString(),name);
				break;
			}
		}
	}
	
	//交换物品
	public static void SwitchItems(){
		// Nothing happens unless both a selection and a target exist; the branch is chosen by the
		// tags of the two slots.
		if(selectSlot != null && targetSlot != null){
			//如果选中的是Equip
			if(selectSlot.gameObject.tag == "EquipSlot" && targetSlot.sprite.name == "Slot"){
				// Moving equipment into an empty inventory slot: stars are swapped first, then the
				// sprite is copied, RemoveItem is called on the slot's myEquip for the current
				// character, and the inventory slot is saved.
				SaveEquipStar(selectSlot.gameObject,targetSlot.gameObject);
				SlashTools.SetSprite(targetSlot,selectSlot.sprite.name);
				selectSlot.GetComponent<PlayerEquipSlot>().myEquip.RemoveItem(character);
				SaveSlot(targetSlot.name,targetSlot.sprite.name);
			}
			//交换物品
			if(selectSlot.gameObject.tag == "Slot" && targetSlot.gameObject.tag == "Slot"){
				// Plain swap between two inventory slots. SaveStar runs after both SaveSlot calls,
				// so the swapped stars replace any difficulty star that SaveSlot writes in the
				// Level scene.
				Sprite temp = selectSlot.sprite;
				selectSlot.sprite = targetSlot.sprite;
				targetSlot.sprite = temp;
				SaveSlot(selectSlot.gameObject.name,selectSlot.sprite.name);
				SaveSlot(targetSlot.gameObject.name,targetSlot.sprite.name);
				SaveStar(selectSlot.gameObject,targetSlot.gameObject);
			}
			//物品给Equip
			if(selectSlot.gameObject.tag == "Slot" && targetSlot.gameObject.tag == "EquipSlot"){
				// Dropping an inventory item on an equip slot or on the sell slot; the item's
				// prefab is found by its sprite name.
				GameObject item = Resources.Load<GameObject>("Equips/"+selectSlot.sprite.name);
				Equips equip = item.GetComponent<Equips>();
				// Because && binds tighter than ||, this accepts either of two cases. One is a
				// slot whose name contains the item's equipType, holding an item the character can
				// use. The other is an Assassin dropping a usable equipType 0 item onto the slot
				// named Shield.
				if(  targetSlot.gameObject.name.Contains(equip.equipType.ToString()) && canEquip(equip) || character == Characters.Assassin && targetSlot.gameObject.name == "Shield" && canEquip(equip) && (int)equip.equipType == 0){
					// An equip slot whose sprite name differs from its own name already holds an
					// item, and that item's sprite goes back to the inventory slot. Otherwise the
					// inventory slot is emptied and its key deleted.
					if(targetSlot.sprite.name != targetSlot.gameObject.name){
						Sprite temp = targetSlot.sprite;
						selectSlot.sprite = temp;
						SaveSlot(selectSlot.gameObject.name,selectSlot.sprite.name);
					}else{
						SlashTools.SetSprite(selectSlot,"Slot");
						PlayerPrefs.DeleteKey(selectSlot.gameObject.name);
					}
					
					SaveEquipStar(targetSlot.gameObject,selectSlot.gameObject);
					
					equip.EquipItem(character);
				}
				// Selling empties the slot and sets its star to 0, both on screen and in
				// PlayerPrefs. It then reports the item's sell value and the sell slot's position
				// to MenuManager.
				if(targetSlot.gameObject.name == "Sell"){
					SlashTools.SetSprite(selectSlot,"Slot");
					SlashTools.SetSprite(selectSlot.GetComponent<InventroySlot>().star,"0");
					PlayerPrefs.DeleteKey(selectSlot.gameObject.name);
					PlayerPrefs.SetInt(selectSlot.gameObject.name+"Star",0);
					equip.Init();
					MenuManager.OnSellEquip(equip.sell,targetSlot.transform.position);
				}
			}
			//升级物品
			if(selectSlot.gameObject.tag == "Slot" && targetSlot.gameObject.tag == "UpgradeSlot" && targetSlot.sprite.name == "Upgrade"){
				// The first item placed sets targetName and targetStar. The item's inventory slot
				// looks empty afterwards, but its PlayerPrefs entries stay until UpgradeGear or
				// ResetUpgradeSlots.
				if(upgradeSlots.Count == 0){
					targetName = selectSlot.sprite.name;
					targetStar = selectSlot.GetComponent<InventroySlot>().GetStar();
					upgradeSlots.Add(selectSlot);
					targetSlot.sprite = selectSlot.sprite;
					SlashTools.SetSprite(targetSlot.transform.FindChild("Star").GetComponent<Image>(),targetStar.ToString());
					SlashTools.SetSprite(selectSlot,"Slot");
					SlashTools.SetSprite(selectSlot.GetComponent<InventroySlot>().star,"0");
					OnShowResetButton();
				}else{
					// Later items are accepted only when both name and star equal the first
					// item's; any other item is ignored.
					if(selectSlot.sprite.name == targetName && selectSlot.GetComponent<InventroySlot>().GetStar() == targetStar){
						upgradeSlots.Add(selectSlot);
						targetSlot.sprite = selectSlot.sprite;
						SlashTools.SetSprite(targetSlot.transform.FindChild("Star").GetComponent<Image>(),targetStar.ToString());
						SlashTools.SetSprite(selectSlot,"Slot");
						SlashTools.SetSprite(selectSlot.GetComponent<InventroySlot>().star,"0");
						// The price event fires when the third item arrives. Example: sell 50 at
						// star 1 gives (50 * 2) * 10 = 1000.
						if(upgradeSlots.Count == 3){
							GameObject item = Resources.Load<GameObject>("Equips/"+targetName);
							Equips equip = item.GetComponent<Equips>();
							equip.Init();
							OnCanUpgrade((equip.sell * (targetStar+1))*10);
						}
						OnShowResetButton();
					}
				}
				Debug.Log("Upgrade gear is: "+targetName+" Star is: "+targetStar.ToString());
			}
		}
		
	}
	//合成装备
	public static void UpgradeGear(){
		// Deletes the saved entries of every consumed slot and zeroes their stars. It then puts
		// targetName into the first slot showing "Slot", which can be one of the consumed slots.
		// Finally it asks all slots to reload from PlayerPrefs.
		for(int i = 0;i<upgradeSlots.Count;i++){
			PlayerPrefs.DeleteKey(upgradeSlots[i].gameObject.name);
			PlayerPrefs.SetInt(upgradeSlots[i].gameObject.name+"Star",0);
		}
		upgradeSlots.Clear();
		for(int i = 0;i<slots.Count;i++){
			if(slots[i].sprite.name == "Slot"){
				SlashTools.SetSprite(slots[i],targetName);
				SaveSlot(slots[i].gameObject.name,targetName);
				// The star is written after SaveSlot, so targetStar + 1 replaces any difficulty
				// star that SaveSlot stored.
				PlayerPrefs.SetInt(slots[i].gameObject.name+"Star",targetStar+1);
				break;
			}
		}
		OnRefreshSlots();
	}
	//重置合成
	public static void ResetUpgradeSlots(){
		for(int i = 0;i<upgradeSlots.Count;i++){
			// Restoring from targetName and targetStar is correct because every accepted item had
			// exactly that name and star.
			SlashTools.SetSprite(upgradeSlots[i],targetName);
			SlashTools.SetSprite(upgradeSlots[i].GetComponent<InventroySlot>().star,targetStar.ToString());
		}
		// This local array shadows the static slots list inside this method; each object tagged
		// UpgradeSlot gets its placeholder and a zero star back.
		GameObject[] slots = GameObject.FindGameObjectsWithTag("UpgradeSlot");
		foreach(GameObject slt in slots){
			SlashTools.SetSprite(slt.GetComponent<Image>(),"Upgrade");
			SlashTools.SetSprite(slt.transform.FindChild("Star").GetComponent<Image>(),"0");
		}
		upgradeSlots.Clear();
		OnResetUpgrade();
		
	}
	
	public static bool canEquip(Equips item){
		// A linear scan of classType; an empty list means no character can equip the item.
		for(int i = 0;i<item.classType.Count;i++){
			if(item.classType[i] == character){
				return true;
			}
		}
		return false;
	}
	
	public static void SaveSlot(string key,string name){
		// The sprite name is always stored. For items with a prefab, and only in the scene named
		// Level, for non-Red items and non-Arena levels, the current difficulty is also stored as
		// the star. Callers that need another star must write it afterwards.
		PlayerPrefs.SetString(key,name);
		GameObject item = Resources.Load<GameObject>("Equips/"+name);
		if(item){
			Equips equip = item.GetComponent<Equips>();
			if(Application.loadedLevelName == "Level" && equip.colorType != EquipColorType.Red && Manager.levelInfo.levelType != LevelInfos.LevelType.Arena){
				PlayerPrefs.SetInt(key+"Star",Manager.levelInfo.difficultyLevel);
			}
		}
		
	}
	
	public static void SaveStar(GameObject select,GameObject target){
		InventroySlot selectStar = select.GetComponent<InventroySlot>();
		InventroySlot targetStar = target.GetComponent<InventroySlot>();
		Sprite starImage = selectStar.star.sprite;
		selectStar.star.sprite = targetStar.star.sprite;
		targetStar.star.sprite = starImage;
		// Stars are saved by parsing the star sprite's name as an int, so star sprites must be
		// named by numbers.
		PlayerPrefs.SetInt(select.name+"Star",int.Parse(selectStar.star.sprite.name));
		PlayerPrefs.SetInt(target.name+"Star",int.Parse(targetStar.star.sprite.name));
	}
	
	public static void SaveEquipStar(GameObject equip,GameObject slot){
		PlayerEquipSlot playerSlot = equip.GetComponent<PlayerEquipSlot>(); 
		InventroySlot invertroySlot = slot.GetComponent<InventroySlot>();
		Sprite starImage = playerSlot.star.sprite;
		playerSlot.star.sprite = invertroySlot.star.sprite;
		invertroySlot.star.sprite = starImage;
		// The equip side is saved by PlayerEquipSlot under a key that includes the current
		// character.
		playerSlot.SaveStar();
		PlayerPrefs.SetInt(slot.name+"Star",int.Parse(invertroySlot.star.sprite.name));
		
	}
	
	public static void SetUpgradeSlot(){
		upgradeSlots.Add(selectSlot);
		selectSlot.color = Color.red;
	}
	
	
	
	public static void OnSelect(){
		if(_select != null){
			_select();
		}
	}
	
	public static void OnFinished(){
		if(_finished != null){
			_finished();
		}
		InvertroyManager.OnCloseItemInfo();
		// targetSlot is cleared after the listeners run, so _finished handlers still see the old
		// target.
		targetSlot = null;
	}
	
	public static void OnShowItemInfo(Vector3 pos,Equips equip,Vector3 _cameraPos,int _star = 0){
		if(_showItemInfo != null){
			_showItemInfo(pos,equip,_cameraPos,_star);
		}
	}
	
	public static void OnCloseItemInfo(){
		if(_closeItemInfo != null){
			_closeItemInfo();
		}
	}
	
	public static void OnRefreshEquipInfo(){
		if(_refreshEquipInfo != null){
			_refreshEquipInfo();
		}
	}
	
	public static void OnRefreshSlots(){
		if(_refreshSlots != null){
			_refreshSlots();
		}
	}
	
	public static void OnCanUpgrade(int price){
		if(_canUpgrade != null){
			_canUpgrade(price);
		}
	}
	
	public static void OnResetUpgrade(){
		if(_resetUpgrade != null){
			_resetUpgrade();
		}
	}
	public static void OnShowResetButton(){
		if(_showResetButton != null){
			_showResetButton();
		}
	}
}
