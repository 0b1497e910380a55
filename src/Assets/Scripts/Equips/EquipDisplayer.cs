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
        int modValue = equip.colorType == EquipColorType.Yellow || equip.colorType == EquipColorType.Red ? 3 : 2;
        ExtraProperty p = equip.propertys;
        string info = string.Empty;
        if (p.danmage.x > 0)
            info += "ATK " + (p.danmage.x + star * modValue) + " - " + (p.danmage.y + star * modValue) + "\n";
        if (p.magicDanmage.x > 0)
            info += "MAG ATK " + (p.magicDanmage.x + star * modValue) + " - " + (p.magicDanmage.y + star * modValue) + "\n";
        if (p.hp > 0)
            info += "HP +" + (p.hp + modValue * 5 * star) + "\n";
        if (p.str > 0)
            info += "STR +" + (p.str + modValue * star) + "\n";
        if (p.agi > 0)
            info += "AGI +" + (p.agi + modValue * star) + "\n";
        if (p.mag > 0)
            info += "MAG +" + (p.mag + modValue * star) + "\n";
        if (p.sta > 0)
            info += "STA +" + (p.sta + modValue * star) + "\n";
        if (p.cirtRate > 0)
            info += "CRIT +" + p.cirtRate * star + "%\n";
        if (p.expMult > 0)
            info += "EXP +" + (p.expMult + 5 * star) + "%\n";
        icon.sprite = equip.GetComponent<Image>().sprite;
        nameText.text = equip.name + (star > 0 ? " +" + star : "");
        infoText.text = info.TrimEnd('\n');
    }
}
