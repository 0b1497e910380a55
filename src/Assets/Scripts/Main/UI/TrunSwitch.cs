/*
 * Animates the "your turn" and "enemy turn" banners in response to the level's turn events. Their
 * panel slides in at start and slides out when victory reaches the auto-pick stage. SwitchText
 * cross-fades a banner by killing its running tweens and then tweening alpha and scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class TrunSwitch : MonoBehaviour {

    public Text yourTrun;
    public Text enemyTrun;

    Vector3 trunStartPos;
    public Transform trunGround;

    void Awake()
    {
        // Captured in Awake, before Start tweens the panel to local zero, so it holds the
        // off-screen start position used to slide the panel back out.
        trunStartPos = trunGround.position;

    }

    void Start() 
    {
        HOTween.To(trunGround, 0.3f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutSine));
    }



    void OnEnable()
    {
        Manager.Level._playerTrun += Handle_playerTrun;
        Manager.Level._enemyTrun += Handle_enemyTrun;
        Manager.Level._victroy += Handle_victroy;
    }

     void Handle_victroy(victroyType type)
    {
        if (type == victroyType.autoPickItem)
            HOTween.To(trunGround, 0.3f, new TweenParms().Prop("position", trunStartPos).Ease(EaseType.EaseInSine));
    }


     void Handle_playerTrun()
     {
         SwitchText(yourTrun, true);
         SwitchText(enemyTrun, false);
     }

     void Handle_enemyTrun()
     {
         // While the player banner's fade is still running the enemy banner is not shown, so a
         // quick enemy turn cannot cut short the player banner's entrance.
         if (!HOTween.IsTweening(yourTrun))
         {
             SwitchText(yourTrun, false);
             SwitchText(enemyTrun, true);
         }


     }

    void OnDisable()
    {
        Manager.Level._playerTrun -= Handle_playerTrun;
        Manager.Level._enemyTrun -= Handle_enemyTrun;
        Manager.Level._victroy -= Handle_victroy;
    }

    void SwitchText(Text text, bool isShow)
    {
        // Earlier tweens on the same text and transform are killed first, so a show and a hide
        // never run against each other.
        HOTween.Kill(text);
        HOTween.Kill(text.transform);
        Color c = text.color;
        if (isShow)
        {
            c.a = 1;
            HOTween.To(text, 0.2f, "color", c);
            // Shown text snaps to 3x scale and shrinks back to 1 with a back ease; hidden text
            // grows to 3x while fading out over 0.5 s.
            text.transform.localScale = Vector3.one * 3;
            HOTween.To(text.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        }
        else
        {
            c.a = 0;
            HOTween.To(text, 0.5f, "color", c);
            HOTween.To(text.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one*3).Ease(EaseType.EaseInBack));
        }
    }

}
