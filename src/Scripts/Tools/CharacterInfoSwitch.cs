/*
 * Fills and positions a player info card on the level's show-player-info event. The card group
 * starts at zero scale. A nonzero x position opens it with name, level, HP and SP texts and bars,
 * a damage range and the first skill's description. An x of exactly zero closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class CharacterInfoSwitch : MonoBehaviour {

    public Transform group;
    public Text className;
    public Text hpText;
    public Text spText;
    public Text danmageText;
    public Text lvCount;
    public Text skillInfoText;
    public Image hpSlider;
    public Image spSlider;
    public Image danmageIcon;
    public Sprite danmageSprite;
    public Sprite magicDanmageSprite;


    void Awake()
    {
        group.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        Manager.Level._showPlayerInfo += Handle_showPlayerInfo;
    }

    void Handle_showPlayerInfo(CharacterLocalization localization, Characters character, PlayerProptery player, Vector3 pos)
    {
        // An x position of exactly 0 is the hide signal, so a card can never be shown at x = 0.
        if (pos.x != 0)
        {
            Font font = Resources.Load<Font>("Font/" + Application.systemLanguage.ToString());
            if (font && Application.systemLanguage != SystemLanguage.English)
            {
                className.font = font;
                skillInfoText.font = font;
            }

            // A zero-duration tween sets the scale at once, so the back easing has no visible
            // effect.
            HOTween.To(group, 0, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
            transform.position = pos;

            className.text = localization.playerName;
            // The "0" format prints values with no decimals, and SP is always shown against a
            // fixed maximum of 100, for example "45/100".
            hpText.text = player.hp.ToString("0") + "/" + player.hpMax.ToString("0");
            spText.text = player.sp.ToString("0") + "/100";
            lvCount.text = player.lv.ToString();

            hpSlider.fillAmount = player.hp / player.hpMax;
            spSlider.fillAmount = player.sp / 100;

            // Mages show the magic damage range and magic icon; every other character shows
            // physical damage.
            if (character == Characters.Mage)
            {
                danmageText.text = player.magicDanmage.x.ToString() + " - " + player.magicDanmage.y.ToString();
            }

            else
            {
                danmageText.text = player.danmage.x.ToString() + " - " + player.danmage.y.ToString();
            }

            // Only the first skill's description is shown; a character with no skills shows
            // dashes.
            if(localization.skillSet.Count > 0)
            {
                skillInfoText.text = localization.skillSet[0].SkillInfo;
            }
            else
            {
                skillInfoText.text = "------";
            }

            if(character == Characters.Mage)
            {
                danmageIcon.sprite = magicDanmageSprite;
            }

            else
            {
                danmageIcon.sprite = danmageSprite;
            }
        }

        else
        {
            HOTween.To(group, 0, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInBack));
        }
    }

    void OnDisable()
    {
        Manager.Level._showPlayerInfo -= Handle_showPlayerInfo;
    }
}
