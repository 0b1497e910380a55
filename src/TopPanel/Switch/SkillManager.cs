/*
 * Slides the skill panel in when a touched character has full SP and snaps it back when the touch
 * ends. The three icons are filled from that character's SkillData. The class reacts only to the
 * Skills touch event, which it subscribes to while enabled.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;
public class SkillManager : MonoBehaviour {
    Characters myCharacter;
    Vector3 startPos;
    public Image skill01;
    public Image skill02;
    public Image skill03;
    void Awake()
    {
        // Home position the panel returns to; its shown position is local zero.
        startPos = transform.localPosition;
    }
    void OnEnable()
    {
        Manager.Skills._touchPlayer += Handle_touchPlayer;
    }

    void Handle_touchPlayer(Characters character, PlayerProptery player = null)
    {
        myCharacter = character;
        // Characters.none means the touch ended, and player may then be null, so it is read only
        // in the other branch. The return tween has zero duration, so the panel jumps back at
        // once.
        if (character == Characters.none)
        {
            HOTween.Kill(transform);
            HOTween.To(transform, 0, new TweenParms().Prop("localPosition", startPos).Ease(EaseType.EaseInBack));
        }
        else
        {
            // Below 100 SP the panel stays hidden, so skills can be picked only with full SP.
            if (player.sp >= 100)
            {
                GetSkillIcon();
                HOTween.To(transform, 0.3f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutBack));
            }
        }
    }

    void OnDisable()
    {
        Manager.Skills._touchPlayer -= Handle_touchPlayer;
    }
    void GetSkillIcon()
    {
        if (skill01)
        {
            SkillData _skill01 = new SkillData(myCharacter, SkillType.Skill01);
            SlashTools.SetSprite(skill01, _skill01.spriteName);
        }
        if (skill02)
        {
            SkillData skill02data = new SkillData(myCharacter, SkillType.Skill02);
            // Skill 1 is always shown. Skills 2 and 3 show a lock sprite and lose their collider
            // while locked, so the drag raycast in Players can't select them.
            if (!skill02data.isLock)
            {
                SlashTools.SetSprite(skill02, skill02data.spriteName);
                skill02.GetComponent<Collider2D>().enabled = true;
            }
            else
            {
                SlashTools.SetSprite(skill02, "SkillLocked");
                skill02.GetComponent<Collider2D>().enabled = false;
            }
        }
        if (skill03)
        {
            SkillData skill03data = new SkillData(myCharacter, SkillType.Skill03);
            if (!skill03data.isLock)
            {
                SlashTools.SetSprite(skill03, skill03data.spriteName);
                skill03.GetComponent<Collider2D>().enabled = true;
            }
            else
            {
                SlashTools.SetSprite(skill03, "SkillLocked");
                skill03.GetComponent<Collider2D>().enabled = false;

            }
        }
    }
}
