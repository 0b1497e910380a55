/*
 * Shows or hides a property tip panel from TipsManager broadcasts. It starts at zero scale and
 * subscribes while enabled. Any tip type other than None pops it open, and None shrinks it away.
 * Its close button broadcasts None, so every listening panel closes, not just this one.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class PropertyTipGroup : MonoBehaviour {

    public Image backGround;

    void Awake()
    {
        transform.localScale = Vector3.zero;
        SlashTools.SwitchFont(gameObject);
    }

    void OnEnable()
    {
        TipsManager._propertyTip += Handle_propertyTip;
    }

    void Handle_propertyTip(TipType _tipType)
    {
        // The panel reacts only to None versus not None and does not look at which tip type
        // arrived.
        if(_tipType != TipType.None)
        {
            SwitchGroup(true);
        }

        else
        {
            SwitchGroup(false);
        }
    }

    void OnDisable()
    {
        TipsManager._propertyTip -= Handle_propertyTip;
    }

    public void CloseButton()
    {
        TipsManager.OnPropertyTip(TipType.None);
        AudioManager.OnAudioPlay("Button01", 1.0f, 1.0f, false, 0.0f);
    }

    void SwitchGroup(bool isShow)
    {
        if(isShow)
        {
            HOTween.To(transform , 0.3f , new TweenParms().Prop("localScale" , Vector3.one).Ease(EaseType.EaseOutBack));
            // Runs the shared background switch coroutine with 0.5 when showing and 0.0 when
            // hiding, alongside a 0.3 s back-eased scale tween.
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.5f));
        }

        else
        {
            HOTween.To(transform , 0.3f , new TweenParms().Prop("localScale" , Vector3.zero).Ease(EaseType.EaseInBack));
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.0f));
        }
    }
}
