/*
 * Keeps a character's hat, body, weapon, shield and ring in step with PlayerPrefs, the Spine
 * skeleton and the character's stat bonus. ReCreateEquips reads saved prefab names under keys made
 * of the character name plus the slot name, loads each prefab from Resources, and routes it
 * through SetEquip. SetEquip changes the skin or attachment, saves the key, sets the slot field
 * and calls RefreshPropertys. RefreshPropertys sums every equipped item's base stats and per-star
 * growth into an ExtraProperty. Rebuilds happen in Start, on later enables, on MenuManager player
 * events, and on the T key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerEquips : MonoBehaviour 
{
    private Players player;
    private CharacterLocalization localization;
    /// <summary>
    /// Searched by equipType in hasThisTypeItem and ReplaceItem.
    /// </summary>
    public List<Equips> items;
    /// <summary>
    /// Set after Start. The first OnEnable runs before Start, so this keeps the equipment from
    /// being rebuilt twice on first activation.
    /// </summary>
    private bool isStart;

    public Equips hat;
    public Equips body;
    public Equips weapon;
    public Equips shield;
    public Equips ring;

    void Awake()
    {
        player = GetComponent<Players>();
        localization = GetComponent<CharacterLocalization>();
    }

    void Start()
    {
        ReCreateEquips();
        isStart = true;
    }

    void OnEnable()
    {
        if (isStart)
        {
            ReCreateEquips();
        }
        MenuManager._playerSelector += Handle_playerSelector;
        MenuManager._playerSet += Handle_playerSet;
    }

    /// <summary>
    /// Rebuilds whether the player panel is opening or closing.
    /// </summary>
    void Handle_playerSet(bool isOpen)
    {
        ReCreateEquips();
        if (isOpen)
        {
        }
    }

    void Handle_playerSelector(bool isOpen)
    {
        if (isOpen)
            ReCreateEquips();
    }

    void OnDisable()
    {
        MenuManager._playerSelector -= Handle_playerSelector;
        MenuManager._playerSet -= Handle_playerSet;
    }

    /// <summary>
    /// Waits until the end of the current frame, then rebuilds the equipment.
    /// </summary>
    IEnumerator CreateEquips()
    {
        yield return new WaitForEndOfFrame();
        ReCreateEquips();
    }

    /// <summary>
    /// A Body item replaces the whole Spine skin with its SpineName, a Ring changes no visuals, and
    /// every other type sets the attachment in the Spine slot named slotName. The prefab's
    /// GameObject name is saved so ReCreateEquips can reload it from "Equips/". slotName must be
    /// one of the five exact slot strings for a field to be set.
    /// </summary>
    public void SetEquip(Equips item,string slotName)
    {
        if (item.equipType == EquipType.Body)
        {
            player.ani.skeleton.SetSkin(item.SpineName);
        }
        else if (item.equipType == EquipType.Ring)
        {

        }
        else
        {
            player.ani.skeleton.SetAttachment(slotName, item.SpineName);
        }
        PlayerPrefs.SetString(player.character.ToString() + slotName, item.gameObject.name);
        if (slotName == "Hat")
            hat = item;
        if (slotName == "Body")
            body = item;
        if (slotName == "Weapon")
            weapon = item;
        if (slotName == "Shield")
            shield = item;
        if (slotName == "Ring")
            ring = item;
        MenuManager.OnPlayerSwitch(player,localization);
        // Stats are recomputed on every call, so a full ReCreateEquips refreshes them once per
        // saved slot.
        RefreshPropertys();
    }

    /// <summary>
    /// Clears the slot field and restores the default look: a Body resets the skin to "Body", and
    /// other types reset the attachment to the one named after the slot, such as "Weapon" in slot
    /// "Weapon". Deleting the key makes ReCreateEquips skip this slot afterwards. Unlike SetEquip,
    /// this also raises MenuManager.OnRefreshData.
    /// </summary>
    public void RemoveEquip(Equips item,string slotName)
    {

        if (slotName == "Hat")
            hat = null;
        if (slotName == "Body")
            body = null;
        if (slotName == "Weapon")
            weapon = null;
        if (slotName == "Shield")
            shield = null;
        if (slotName == "Ring")
            ring = null;

        if (item.equipType == EquipType.Body)
        {
            player.ani.skeleton.SetSkin(item.equipType.ToString());
        }
        else if (item.equipType == EquipType.Ring)
        {

        }
        else
        {
            player.ani.skeleton.SetAttachment(slotName, slotName);
        }
        PlayerPrefs.DeleteKey(player.character.ToString() + slotName);
        MenuManager.OnPlayerSwitch(player, localization);
        RefreshPropertys();
        MenuManager.OnRefreshData(player);
    }

    /// <summary>
    /// Starts from a fresh ExtraProperty on every call so bonuses never accumulate across calls.
    /// Each item's star comes from the key character + slot + "Star", which reads as 0 when
    /// missing. Growth uses modValue (2, or 3 for Yellow and Red): a Red hat with strength 8 at
    /// star 2 gives 8 + 3 × 2 = 14, and a Blue item with 100 HP at star 3 gives 100 + 2 × 5 × 3 =
    /// 130. A stat is added only when its base is positive; damage is tested on x.
    /// </summary>
    public void RefreshPropertys()
    {
        ExtraProperty extraProp = new ExtraProperty();

        if (hat != null)
        {
            float star = PlayerPrefs.GetInt(player.character.ToString() + "HatStar");
            int modValue = 2;
            if (hat.colorType == EquipColorType.Yellow || hat.colorType == EquipColorType.Red)
            {
                modValue += 1;
            }
            if (hat.propertys.danmage.x > 0)
                extraProp.danmage += hat.propertys.danmage + new Vector2(modValue, modValue) * star;
            if (hat.propertys.magicDanmage.x > 0)
                extraProp.magicDanmage += hat.propertys.magicDanmage + new Vector2(modValue, modValue) * star;
            if (hat.propertys.str > 0)
                extraProp.str += (int)(hat.propertys.str + modValue * star);
            if (hat.propertys.agi > 0)
                extraProp.agi += (int)(hat.propertys.agi + modValue * star);
            if (hat.propertys.mag > 0)
                extraProp.mag += (int)(hat.propertys.mag + modValue * star);
            // Crit rate here is the base multiplied by star, so an unupgraded hat adds no crit.
            if (hat.propertys.cirtRate > 0)
                extraProp.cirtRate += hat.propertys.cirtRate * star;
            if (hat.propertys.expMult > 0)
                extraProp.expMult += hat.propertys.expMult + 5 * star;
            if (hat.propertys.hp > 0)
                extraProp.hp += (int)(hat.propertys.hp + modValue * 5 * star);
            if (hat.propertys.sta > 0)
                extraProp.sta += (int)(hat.propertys.sta + modValue * star);
        }
        if (body != null)
        {
            float star = PlayerPrefs.GetInt(player.character.ToString() + "BodyStar");
            int modValue = 2;
            if (body.colorType == EquipColorType.Yellow || body.colorType == EquipColorType.Red)
            {
                modValue += 1;
            }
            if (body.propertys.danmage.x > 0)
                extraProp.danmage += body.propertys.danmage + new Vector2(modValue, modValue) * star;
            if (body.propertys.magicDanmage.x > 0)
                extraProp.magicDanmage += body.propertys.magicDanmage + new Vector2(modValue, modValue) * star;
            if (body.propertys.str > 0)
                extraProp.str += (int)(body.propertys.str + modValue * star);
            if (body.propertys.agi > 0)
                extraProp.agi += (int)(body.propertys.agi + modValue * star);
            if (body.propertys.mag > 0)
                extraProp.mag += (int)(body.propertys.mag + modValue * star);
            if (body.propertys.cirtRate > 0)
                extraProp.cirtRate += body.propertys.cirtRate * star;
            if (body.propertys.expMult > 0)
                extraProp.expMult += body.propertys.expMult + 5 * star;
            if (body.propertys.hp > 0)
                extraProp.hp += (int)(body.propertys.hp + modValue * 5 * star);
            if (body.propertys.sta > 0)
                extraProp.sta += (int)(body.propertys.sta + modValue * star);
        }
        if (weapon != null)
        {
            float star = PlayerPrefs.GetInt(player.character.ToString() + "WeaponStar");
            int modValue = 2;
            if (weapon.colorType == EquipColorType.Yellow || weapon.colorType == EquipColorType.Red)
            {
                modValue += 1;
            }
            if (weapon.propertys.danmage.x > 0)
                extraProp.danmage += weapon.propertys.danmage + new Vector2(modValue, modValue) * star;
            if (weapon.propertys.magicDanmage.x > 0)
                extraProp.magicDanmage += weapon.propertys.magicDanmage + new Vector2(modValue, modValue) * star;
            if (weapon.propertys.str > 0)
                extraProp.str += (int)(weapon.propertys.str + modValue * star);
            if (weapon.propertys.agi > 0)
                extraProp.agi += (int)(weapon.propertys.agi + modValue * star);
            if (weapon.propertys.mag > 0)
                extraProp.mag += (int)(weapon.propertys.mag + modValue * star);
            // Weapon crit rate is added at its base value, independent of star.
            if (weapon.propertys.cirtRate > 0)
                extraProp.cirtRate += weapon.propertys.cirtRate;
            if (weapon.propertys.expMult > 0)
                extraProp.expMult += weapon.propertys.expMult + 5 * star;
            if (weapon.propertys.hp > 0)
                extraProp.hp += (int)(weapon.propertys.hp + modValue * 5 * star);
            if (weapon.propertys.sta > 0)
                extraProp.sta += (int)(weapon.propertys.sta + modValue * star);
        }
        if (shield != null)
        {
            float star = PlayerPrefs.GetInt(player.character.ToString() + "ShieldStar");
            int modValue = 2;
            if (shield.colorType == EquipColorType.Yellow || shield.colorType == EquipColorType.Red)
            {
                modValue += 1;
            }
            if (shield.propertys.danmage.x > 0)
                extraProp.danmage += shield.propertys.danmage + new Vector2(modValue, modValue) * star;
            if (shield.propertys.magicDanmage.x > 0)
                extraProp.magicDanmage += shield.propertys.magicDanmage + new Vector2(modValue, modValue) * star;
            if (shield.propertys.str > 0)
                extraProp.str += (int)(shield.propertys.str + modValue * star);
            if (shield.propertys.agi > 0)
                extraProp.agi += (int)(shield.propertys.agi + modValue * star);
            if (shield.propertys.mag > 0)
                extraProp.mag += (int)(shield.propertys.mag + modValue * star);
            if (shield.propertys.cirtRate > 0)
                extraProp.cirtRate += shield.propertys.cirtRate * star;
            if (shield.propertys.expMult > 0)
                extraProp.expMult += shield.propertys.expMult + 5 * star;
            if (shield.propertys.hp > 0)
                extraProp.hp += (int)(shield.propertys.hp + modValue * 5 * star);
            if (shield.propertys.sta > 0)
                extraProp.sta += (int)(shield.propertys.sta + modValue * star);
        }
        if (ring != null)
        {
            float star = PlayerPrefs.GetInt(player.character.ToString() + "RingStar");
            int modValue = 2;
            if (ring.colorType == EquipColorType.Yellow || ring.colorType == EquipColorType.Red)
            {
                modValue += 1;
            }
            if (ring.propertys.danmage.x > 0)
                extraProp.danmage += ring.propertys.danmage + new Vector2(modValue, modValue) * star;
            if (ring.propertys.magicDanmage.x > 0)
                extraProp.magicDanmage += ring.propertys.magicDanmage + new Vector2(modValue, modValue) * star;
            if (ring.propertys.str > 0)
                extraProp.str += (int)(ring.propertys.str + modValue * star);
            if (ring.propertys.agi > 0)
                extraProp.agi += (int)(ring.propertys.agi + modValue * star);
            if (ring.propertys.mag > 0)
                extraProp.mag += (int)(ring.propertys.mag + modValue * star);
            if (ring.propertys.cirtRate > 0)
                extraProp.cirtRate += ring.propertys.cirtRate * star;
            if (ring.propertys.expMult > 0)
                extraProp.expMult += ring.propertys.expMult + 5 * star;
            if (ring.propertys.hp > 0)
                extraProp.hp += (int)(ring.propertys.hp + modValue * 5 * star);
            if (ring.propertys.sta > 0)
                extraProp.sta += (int)(ring.propertys.sta + modValue * star);
        }

        // Pushes the combined bonus to the character, then notifies the menu to redraw.
        player.player.SetExtraProperty(extraProp);
        MenuManager.OnPlayerSwitch(player, localization);
    }

    /// <summary>
    /// Compares the enum name with slotName, so EquipType.Weapon matches "Weapon".
    /// </summary>
    public bool hasThisTypeItem(string slotName)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].equipType.ToString() == slotName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces every entry of the same type, not just the first one found.
    /// </summary>
    void ReplaceItem(Equips item)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].equipType == item.equipType)
            {
                items[i] = item;
            }
        }
    }

    /// <summary>
    /// Loads slots in the order weapon, shield, body, hat, ring. A missing weapon key resets the
    /// weapon attachment to its default. For the other slots, a missing key leaves the skeleton and
    /// the slot field as they were. Saved names must match prefabs under Resources/Equips.
    /// </summary>
    void ReCreateEquips()
    {
        if (PlayerPrefs.HasKey(player.character.ToString() + "Weapon"))
        {
            GameObject tmpItemPrefab = Resources.Load<GameObject>("Equips/" + PlayerPrefs.GetString(player.character.ToString() + "Weapon"));
            SetEquip(tmpItemPrefab.GetComponent<Equips>(), "Weapon");
        }
        else
            player.ani.skeleton.SetAttachment("Weapon", "Weapon");

        if (PlayerPrefs.HasKey(player.character.ToString() + "Shield"))
        {
            GameObject tmpItemPrefab = Resources.Load<GameObject>("Equips/" + PlayerPrefs.GetString(player.character.ToString() + "Shield"));
            SetEquip(tmpItemPrefab.GetComponent<Equips>(), "Shield");
        }
        if (PlayerPrefs.HasKey(player.character.ToString() + "Body"))
        {
            GameObject tmpItemPrefab = Resources.Load<GameObject>("Equips/" + PlayerPrefs.GetString(player.character.ToString() + "Body"));
            SetEquip(tmpItemPrefab.GetComponent<Equips>(), "Body");
        }
        if (PlayerPrefs.HasKey(player.character.ToString() + "Hat"))
        {
            GameObject tmpItemPrefab = Resources.Load<GameObject>("Equips/" + PlayerPrefs.GetString(player.character.ToString() + "Hat"));
            SetEquip(tmpItemPrefab.GetComponent<Equips>(), "Hat");
        }
        if (PlayerPrefs.HasKey(player.character.ToString() + "Ring"))
        {
            GameObject tmpItemPrefab = Resources.Load<GameObject>("Equips/" + PlayerPrefs.GetString(player.character.ToString() + "Ring"));
            SetEquip(tmpItemPrefab.GetComponent<Equips>(), "Ring");
        }
    }

    void Update()
    {
        // Pressing T rebuilds the equipment from PlayerPrefs at any time.
        if (Input.GetKeyDown("t"))
        {
            ReCreateEquips();
        }
    }
}
