/*
 * Places a selection marker over the slot of the pet in battle, found by the GameObject named
 * after PetsManager's slot value. It replays a bounce each time a pet is sent to battle. When no
 * pet is chosen, the marker is hidden by scaling it to zero.
 */
using UnityEngine;
using Holoville.HOTween;

public class PetSelectLine : MonoBehaviour
{
    public PetSelectLine()
        : base()
    {
    }
    // Use this for initialization
    void Start()
    {
        CheckTargetSlot();
    }


    void OnEnable()
    {
        PetsManager._petToBattle += Handle_petToBattle;
    }

    void Handle_petToBattle()
    {
        CheckTargetSlot();
    }

    void OnDisable()
    {
        PetsManager._petToBattle -= Handle_petToBattle;
    }

    private void CheckTargetSlot()
    {
        if (PetsManager.GetTargetPet() != PetsType.None)
        {
            transform.localScale = Vector3.one;
            // Kills any running scale tween before restarting from 1.2, so repeated selections
            // don't stack tweens.
            HOTween.Kill(transform);
            transform.position = GameObject.Find(PetsManager.GetPetSlot().ToString()).transform.position;
            transform.localScale = Vector3.one * 1.2f;
            HOTween.To(transform, 0.35f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce));
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }
}
