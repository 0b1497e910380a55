/*
 * Fills an equipment info panel: one text line for each positive stat in the item's ExtraProperty,
 * in a fixed order, plus the item's Image sprite and its object name. A stat of zero or less
 * produces no line.
 */
using UnityEngine;
using UnityEngine.UI;

//装备属性面板
public class EquipDisplayer : MonoBehaviour
{
    public Image icon;
    public Text nameText;
    public Text infoText;

    public void Display(Equips equip, int star)
    {
        ExtraProperty p = equip.propertys;
        string info = string.Empty;
        // Damage prints as a min - max range from x and y, shown only when the minimum is
        // positive.
        if (p.danmage.x > 0)
            info += "ATK " + p.danmage.x + " - " + p.danmage.y + "\n";
        if (p.magicDanmage.x > 0)
            info += "MAG ATK " + p.magicDanmage.x + " - " + p.magicDanmage.y + "\n";
        if (p.hp > 0)
            info += "HP +" + p.hp + "\n";
        if (p.str > 0)
            info += "STR +" + p.str + "\n";
        if (p.agi > 0)
            info += "AGI +" + p.agi + "\n";
        if (p.mag > 0)
            info += "MAG +" + p.mag + "\n";
        if (p.sta > 0)
            info += "STA +" + p.sta + "\n";
        if (p.cirtRate > 0)
            info += "CRIT +" + p.cirtRate + "%\n";
        if (p.expMult > 0)
            info += "EXP +" + p.expMult + "%\n";
        icon.sprite = equip.GetComponent<Image>().sprite;
        nameText.text = equip.name;
        // Drops the final newline so the panel ends on the last stat; the text is empty when no
        // stat is positive.
        infoText.text = info.TrimEnd('\n');
    }
}
