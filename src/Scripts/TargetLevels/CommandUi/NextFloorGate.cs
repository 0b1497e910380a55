/*
 * Plays the gate transition between floors. The next-floor button slides away, two gate halves and
 * a floor-number panel close over the screen, and after a pause they open again. Closing triggers
 * the level's dead-enemy cleanup, and the left gate finishing its reopening triggers the move to
 * the next floor.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class NextFloorGate : MonoBehaviour {
    public Transform nextFloorButton;
    Vector3 buttonStartPos;
    bool isClick;

    public Transform gate_L;
    public Transform gate_R;
    Vector3 gate_L_Pos;
    Vector3 gate_R_Pos;

    public Transform floorNumGround;
    public Text floorNumText;
    Vector3 floorNumGroundStartPos;
    
    public Image backGround;

	void Awake () {
        // The world positions captured here are the open, off-screen spots the pieces return to.
        buttonStartPos = nextFloorButton.position;
        gate_L_Pos = gate_L.position;
        gate_R_Pos = gate_R.position;
        floorNumGroundStartPos = floorNumGround.position;
	}

    void OnEnable()
    {
        Manager.Level._showNextFloorButton += Handle_showNextFloorButton;
    }

    void Handle_showNextFloorButton()
    {
        isClick = false;
        // isClick is reset so the new floor's transition can run once; if the button has not been
        // pressed, the transition starts by itself one second later.
        Invoke("NextFloorButton",1);
    }

    void OnDisable()
    {
        Manager.Level._showNextFloorButton -= Handle_showNextFloorButton;
    }

    public void NextFloorButton()
    {
        // Prevents a second run when both the click and the delayed call arrive.
        if (!isClick)
        {
            float vDis = 0.3f;
            float doorDelay = 1.5f;
            HOTween.To(nextFloorButton, vDis, new TweenParms().Prop("position", buttonStartPos).Ease(EaseType.EaseInQuad));
            HOTween.To(gate_L, vDis, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad));
            HOTween.To(gate_R, vDis, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad));
            // Dead enemies are cleared while the gates are shut.
            HOTween.To(floorNumGround, vDis, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).OnStepComplete(DestroyDeadEnemy));

            // These tweens start 1.5 s after the close begins, and the close takes 0.3 s, so the
            // gates stay shut about 1.2 s. The floor move is raised when the left gate finishes
            // opening.
            HOTween.To(gate_L, vDis, new TweenParms().Prop("position", gate_L_Pos).Ease(EaseType.EaseInQuad).OnStepComplete(MoveToNextFloor).Delay(doorDelay));
            HOTween.To(gate_R, vDis, new TweenParms().Prop("position", gate_R_Pos).Ease(EaseType.EaseInQuad).Delay(doorDelay));
            HOTween.To(floorNumGround, vDis, new TweenParms().Prop("position", floorNumGroundStartPos).Ease(EaseType.EaseInQuad).Delay(doorDelay));

            isClick = true; 
        }
    }

    void DestroyDeadEnemy()
    {
        Manager.Level.OnDestroyDeadEnemy();
    }

    void MoveToNextFloor()
    {

        Manager.Level.OnMoveNextFloor();

    }
}
