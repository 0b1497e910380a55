/*
 * Enlarges a skill icon and shows its description while the cursor is over it, and shrinks it back
 * and hides the description when the cursor leaves. The character comes from the last Skills touch
 * event, whose end also closes the description.
 */
using UnityEngine;
using Holoville.HOTween;
public class SkillTrigger : MonoBehaviour {

    public SkillType skillType;
    Characters myCharacter;
    public SkillInfoSwitch infoGround;

    void Awake()
    {
        if (infoGround)
        {

        }
    }
    void OnEnable()
    {
        Manager.Skills._touchPlayer += Handle_touchPlayer;
    }
    void Handle_touchPlayer(Characters character,PlayerProptery player =null)
    {
        myCharacter = character;
        if (myCharacter == Characters.none)
        {
            infoGround.gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        Manager.Skills._touchPlayer -= Handle_touchPlayer;
    }
    void OnMouseEnter()
    {
        infoGround.SetSkillInfos(myCharacter, skillType);
        HOTween.Kill(transform);
        // Killing first stops a running shrink from fighting this 0.2 s grow to 110%.
        HOTween.To(transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one * 1.1f).Ease(EaseType.EaseOutSine));
        infoGround.gameObject.SetActive(true);
        AudioManager.OnAudioPlay("PickUp", 0.5f, 2f);
    }
    void OnMouseExit()
    {
        HOTween.Kill(transform);
        HOTween.To(transform, 0.1f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInSine));
        infoGround.gameObject.SetActive(false);
    }
}
