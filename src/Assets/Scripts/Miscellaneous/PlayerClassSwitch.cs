/*
 * Slides the class name banner. Show tweens it to its parent's origin over 0.3 s, and Close tweens
 * it back to the world position recorded in Awake. Each MenuManager._playerSwitch writes the
 * character's localized name into the first child Text.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class PlayerClassSwitch : MonoBehaviour
{
    Vector3 startPos;
    Text className;
    void Awake()
    {
        startPos = transform.position;
        className = GetComponentInChildren<Text>();
    }

    public void Show()
    {
        HOTween.To(transform, 0.30f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutSine));
    }

    public void Close()
    {
        HOTween.To(transform, 0.30f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseInSine));
    }

	void OnEnable()
	{
		MenuManager._playerSwitch += Handle_playerSwitch;
	}

	void Handle_playerSwitch(Players player, CharacterLocalization localization)
	{
        className.text = localization.playerName;
	}

	private void OnDisable()
	{
		MenuManager._playerSwitch -= Handle_playerSwitch;
	}
}
