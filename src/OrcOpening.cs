/*
 * Runs an orc's opening entrance. It plays Opening once and then loops Idle, while a position
 * tween slides the orc to targetPos over 0.85 s. A Spine event whose string form is "Cross"
 * freezes both the animation and the tween, and a coroutine resumes them one second later.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class OrcOpening : MonoBehaviour {

    public Transform targetPos;
    public SkeletonAnimation ani;

    // Use this for initialization
    void Start()
    {
        ani.state.SetAnimation(0 ,"Opening" , false);
        // AddAnimation queues Idle after Opening on the same track, so the loop starts with no
        // gap.
        ani.state.AddAnimation(0, "Idle", true, 0.0f);

        HOTween.To(transform , 0.85f , new TweenParms().Prop("position" , targetPos.position).Ease(EaseType.EaseOutSine));
        ani.state.Event += HandleEvent;
    }

    void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if(e.ToString() == "Cross")
        {
            StartCoroutine(Pause());
            // Setting the animation's own timeScale to 0 freezes only this skeleton; the
            // coroutine's WaitForSeconds still counts game time.
            ani.timeScale = 0;
            HOTween.Pause(transform);
        }
    }

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(1.0f);
        ani.timeScale = 1;
        HOTween.Play(transform);
    }
}
