/*
 * Fills a skill card's name, description, level and icon from SkillData for a given character and
 * skill type. It also shows a usage tip the first ten times the card is enabled, counted in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillInfoSwitch : MonoBehaviour {

    public Text name;
    public Text info;
    public Text lv;
    public Image icon;

    public GameObject skillTip;

    void OnEnable()
    {
        // The counter only increases while it is under 10, so after ten enables it stops changing.
        if (PlayerPrefs.GetInt("UseSkillTipTimes") < 10)
        {
            skillTip.SetActive(true);
            PlayerPrefs.SetInt("UseSkillTipTimes", PlayerPrefs.GetInt("UseSkillTipTimes") + 1);
        }
        else
        {
            skillTip.SetActive(false);
        }
    }


    public void SetSkillInfos(Characters character, SkillType skillType)
    {
        SkillData data = new SkillData(character, skillType);
        

        name.text = data.name;
        info.text = data.info;
        // The level is padded to two digits, so 5 becomes "Lv.05".
        lv.text = "Lv."+data.level.ToString("00");
        SlashTools.SetSprite(icon, data.spriteName);
    }

}
