/*
 * Hides the tap text for 1.5 seconds, then pulses it between 0.9 and full scale forever; a click
 * loads the Menu level.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using UnityEngine.UI;

public class TapToStart : MonoBehaviour {

    public Text text;

    void Awake()
    {
        text.transform.localScale = Vector3.zero;
        StartCoroutine(StartButton());
    }

    IEnumerator StartButton()
    {
        yield return new WaitForSeconds(1.5f);
        text.transform.localScale = Vector3.one * 0.9f;
        // A loop count of -1 with Yoyo repeats the 1.5 s pulse back and forth without end.
        HOTween.To(text.transform , 1.5f , new TweenParms().Prop("localScale", Vector3.one).Loops(-1 , LoopType.Yoyo).
            Ease(EaseType.EaseOutSine));
    }

    public void StartButtonClick()
    {
        LoadingManager.LoadingLevel("Menu");
    }
}
