/*
 * Plays a short entry animation each time the object is enabled, after the configured delay. It
 * either shrinks from 110% scale back to normal, or slides in horizontally from x = 0 to the local
 * position it had.
 */
using UnityEngine;
using Holoville.HOTween;

public class ButtonEnableAni : MonoBehaviour
{
    public enum type
    {
        scale,
        moveTo
    }

    public type _type;
    public float delay;

    void OnEnable()
    {
        switch (_type)
        {
            case type.scale:
                transform.localScale = Vector3.one * 1.1f;
                HOTween.To(transform, 0.25f, new TweenParms()
                    .Prop("localScale", Vector3.one)
                    .Ease(EaseType.EaseInBack)
                    .Delay(delay));
                break;
            case type.moveTo:
                // Completing any running tween first makes the stored localPosition the finished
                // target; otherwise a quick re-enable would capture a mid-slide position as the
                // new destination.
                HOTween.Complete(transform);
                Vector3 tmp = transform.localPosition;
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
                HOTween.To(transform, 0.25f, new TweenParms()
                    .Prop("localPosition", tmp)
                    .Ease(EaseType.EaseOutSine)
                    .Delay(delay));
                break;
        }
    }
}
