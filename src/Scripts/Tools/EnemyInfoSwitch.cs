/*
 * Shows a large enemy info card on the level's show-enemy-info event. A non-null enemy moves the
 * card to the given position and fills the name, HP, SP, damage range and up to two skill names. A
 * null enemy sends it back to the position recorded in Start and hides it. Exactly two entries of
 * skillInfos are used, so the array needs at least two.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyInfoSwitch : MonoBehaviour {

    public Transform group;
    public Image namegGround;
    public Text className;
    public Text hpText;
    public Text spText;
    public Text danmageText;
    public Image hpSlider;
    public Image spSlider;
    public Text[] skillInfos;

    private Sprite defaultSprite;
    private Vector3 startPos;
    // Use this for initialization
    void Start()
    {
        group.localScale = Vector3.zero;
        // The position recorded here is where the card returns on each hide.
        startPos = transform.position;
    }

    void OnEnable()
    {
        Manager.Level._showEnemyInfo += Handle_showEnemyInfo;
    }

    void Handle_showEnemyInfo(CharacterLocalization localization , Enemys enemy, Vector3 pos)
    {
        if (enemy != null)
        {
            // Both this object and the inner group are set to unit scale, because hiding zeroes
            // this object's scale, not the group's.
            transform.localScale = Vector3.one;
            Font font = Resources.Load<Font>("Font/" + Application.systemLanguage.ToString());
            if (font && Application.systemLanguage != SystemLanguage.English)
            {
                className.font = font;
                // The language font is applied to the name and to the first two skill texts only.
                for(int i =0;i < 2; i++)
                {
                    skillInfos[i].font = font;
                }
            }

            transform.position = pos;

            group.localScale = Vector3.one;

            className.text = localization.playerName;
            hpText.text = enemy.hp.ToString() + "/" + enemy.hpMax.ToString();
            spText.text = enemy.sp.ToString("0") + "/100";
            hpSlider.fillAmount = (float)enemy.hp / (float)enemy.hpMax;
            spSlider.fillAmount = enemy.sp / 100;
            danmageText.text = enemy.danmage.x.ToString() + " - " + enemy.danmage.y.ToString();
            
            // Slots with no matching skill show dashes; with one skill, slot 0 gets its name and
            // slot 1 gets dashes.
            if(localization.skillSet.Count > 0)
            {
                for(int i =0;i<2;i++)
                {
                    if(i < localization.skillSet.Count)
                    {
                        skillInfos[i].text = localization.skillSet[i].skillName;
                    }

                    else
                    {
                        skillInfos[i].text = "--------";
                    }
                }

            }
            
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    skillInfos[i].text = "--------";
                }
            }
        }

        else
        {
            transform.position = startPos;
            transform.localScale = Vector3.zero;
        }
    }

    void OnDisable()
    {
        Manager.Level._showEnemyInfo -= Handle_showEnemyInfo;
    }
}
