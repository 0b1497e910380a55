/*
 * Draws the aiming line from an activated character to the cursor during a drag. The sprite and
 * transform live in static fields set by the single instance's Awake, so the static methods that
 * Players calls work only after that Awake has run.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class TargetIcon : MonoBehaviour {
    static tk2dSlicedSprite sprite;
    static Transform targetIcon;
    /// <summary>
    /// Original sliced size; LookAt stretches from it and the reset methods return to it.
    /// </summary>
    static Vector2 startDimension;

    void Awake()
    {
        sprite = GetComponentInChildren<tk2dSlicedSprite>();
        targetIcon = transform;
        startDimension = sprite.dimensions;
    }
    public static void LookAt(GameObject StartOBJ)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float distance = Vector3.Distance(StartOBJ.GetComponent<Collider2D>().bounds.center, mousePos);

        // Within 2 units of the character's centre the icon is hidden. Beyond that its width is
        // the original width times the distance, so 3 units gives triple width, and its forward
        // axis turns toward the cursor at the icon's own depth.
        if (distance > 2)
        {
            targetIcon.transform.localScale = Vector3.one;
            sprite.dimensions = new Vector2(startDimension.x * distance, sprite.dimensions.y);
            if (sprite.dimensions.x <= startDimension.x)
            {
                sprite.dimensions = startDimension;
            }
            Vector3 dir = new Vector3(mousePos.x, mousePos.y, targetIcon.transform.position.z);
            targetIcon.transform.LookAt(dir);
        }
        else
        {
            targetIcon.transform.localScale = Vector3.zero;
        }
    }

    public static void ResetTargetIconTransform(GameObject startOBJ)
    {
        // Hidden by zero scale and parked on the character's centre until LookAt shows it.
        targetIcon.transform.localScale = Vector3.zero;
        targetIcon.transform.position = startOBJ.GetComponent<Collider2D>().bounds.center;
        sprite.color = Color.yellow;
    }
    public static void ResetTargetIconDimensions()
    {
        // Tweens the width back over 0.2 s, then hides the icon through the step-complete
        // callback.
        HOTween.To(sprite, 0.2f, new TweenParms().Prop("dimensions", startDimension).OnStepComplete(new TweenDelegate.TweenCallback(SetTargetIconDisable)));
    }

    public static void SetTargetIconDisable()
    {
        sprite.dimensions = startDimension;
        targetIcon.transform.localScale = Vector3.zero;
    }

    public static void SwitchSpriteColor(Color color)
    {
        HOTween.To(sprite, 0.5f, "color", color);
    }
    void OnEnable()
    {
        Manager.Level._showNextFloorButton += Handle_showNextFloorButton;
    }

    void Handle_showNextFloorButton()
    {
        SetTargetIconDisable();
    }

    void OnDisable()
    {
        Manager.Level._showNextFloorButton -= Handle_showNextFloorButton;
    }
}
