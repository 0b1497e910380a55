/*
 * Pops up a small enemy card at a given position on the level's show-enemy-small-info event. It
 * fills in the name, an HP text and an HP fill bar while isFinished is false, and it hides by zero
 * scale once isFinished is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySmallInfoSwitch : MonoBehaviour {

    public Text name;
    public Text hp;
    public Image slider;

    void OnEnable()
    {
        Manager.Level._showEnemySmallInfo += Handle_showEnemySmallInfo;
    }

    void Handle_showEnemySmallInfo(CharacterLocalization localization , Enemys enemy , Vector3 pos, bool isFinished)
    {
        if (!isFinished)
        {
            // Loads a font named after the system language and applies it to the name only for
            // non-English languages where such a font resource exists.
            Font font = Resources.Load<Font>("Font/" + Application.systemLanguage.ToString());
            if (font && Application.systemLanguage != SystemLanguage.English)
            {
                name.font = font;
            }

            transform.localScale = Vector3.one;
            transform.position = pos;
            name.text = localization.playerName;
            hp.text = enemy.hp.ToString() + " / " + enemy.hpMax.ToString();
            // The float casts keep the ratio fractional; 30 of 120 HP fills a quarter of the bar.
            slider.fillAmount = (float)enemy.hp / (float)enemy.hpMax;
        }


        else
        {
            transform.localScale = Vector3.zero;
        }
    }

    void OnDisable()
    {
        Manager.Level._showEnemySmallInfo -= Handle_showEnemySmallInfo;
    }
}
