/*
 * Runs the end-of-level presentation. On victory, a coroutine plays a slow-motion beat, fires the
 * level's later victory stages in timed order, and finally shows the reward chests. On game over,
 * it brings in the buttons and the background. Opening a chest swaps the chest prompt texts and,
 * after a short delay, slides in the buttons and marks the level cleared. The stages raised
 * through Manager.Level.OnVictroy also reach this class's own handler, but only the victroy type
 * starts the sequence, so they do not restart it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class VictroyGroup : MonoBehaviour {
    public Image backGround;
    public List<BoxAni> boxes;
    public Image rewardGround;
    public Transform buttons;
    public Transform victoryGround;
    public Transform keyGroup;

    public GameObject chestText1;
    public GameObject chestText2;



    void Awake()
    {
        // The reward panel starts hidden and is switched on only in ShowBoxes.
        rewardGround.gameObject.SetActive(false);
    }


    void OnEnable()
    {
        Manager.Level._victroy += Handle_victroy;
        Manager.Level._openChest += Handle_openChest;
        Manager.Level._gameOver += Handle_gameOver;

    }

    void Handle_gameOver()
    {
        GameOverShowButtons();
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.65f));
    }



    void Handle_openChest()
    {
        Invoke("ShowButtons",0.5f);
        chestText1.SetActive(false);
        chestText2.SetActive(true);
    }

    void Handle_victroy(victroyType type)
    {
        if (type==victroyType.victroy)
        {
            StartCoroutine(Victroy());
        }
    }

    IEnumerator Victroy()
    {
        // WaitForSeconds uses scaled time, so at scale 0.01 this 0.01 s wait lasts about one real
        // second.
        Time.timeScale = 0.01f;
        yield return new WaitForSeconds(0.01f);

        // Raises the scale by 0.01 per frame, about five frames from 0.01 to 0.06. It then holds
        // for roughly 0.17 real seconds (0.01 / 0.06) before returning to normal speed.
        while (Time.timeScale < .06f)
        {
            Time.timeScale += .01f;

            yield return null;
        }
        yield return new WaitForSeconds(0.01f);
        Time.timeScale = 1f;
        AudioManager.OnAudioPlay("Victory", 0.8f, 1, false);
        ShowVictoryGround();
        yield return new WaitForSeconds(1f);
        // Stage order matters to other listeners: auto item pickup first, then movement with
        // dead-enemy cleanup, then experience, each spaced by the waits here.
        Manager.Level.OnVictroy(victroyType.autoPickItem);
        yield return new WaitForSeconds(1.5f);
        Manager.Level.OnVictroy(victroyType.moveToPos);
        Manager.Level.OnDestroyDeadEnemy();
        yield return new WaitForSeconds(.5f);
        Manager.Level.OnVictroy(victroyType.exp);
        yield return new WaitForSeconds(1.5f);
        
        // If the player levelled up, an extra second passes before the chests appear.
        if (Manager.hasPlayerLevelUp)
        {
            yield return new WaitForSeconds(1f);
        }

        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.5f));
        ShowBoxes();

        // The experience multiplier is cleared after the level unless the extra-experience
        // purchase is owned.
        if (!PlayerData.HasPurchaseMoreEXP())
        {
            Manager.ClearExpMult();
        }
    }

    void OnDisable()
    {
        Manager.Level._victroy -= Handle_victroy;
        Manager.Level._openChest -= Handle_openChest;
        Manager.Level._gameOver -= Handle_gameOver;
    }


    void ShowBoxes()
    {
        rewardGround.gameObject.SetActive(true);

        Vector3 rewardEndPos = new Vector3(rewardGround.transform.localPosition.x, 0, rewardGround.transform.localPosition.z);
        // When the reward panel reaches local y = 0, the level is told the chests have finished
        // showing.
        HOTween.To(rewardGround.transform, 0.4f, new TweenParms().Prop("localPosition", rewardEndPos)
                                                                .Ease(EaseType.EaseOutQuad)
                                                                .OnStepComplete(RewardGroundSoundPlay));

        // Random.Range with ints excludes the upper bound, so exactly one index in 0..Count-1 is
        // flagged; with no boxes the loop does nothing.
        int r = Random.Range(0, boxes.Count);
        for (int i = 0; i < boxes.Count; i++)
        {
            if(r == i)
            {
                boxes[i].isReward = true;
            }
            // Boxes start one after another, 0.15 s apart: box 0 at 0.15 s, box 1 at 0.3 s, and so
            // on.
            StartCoroutine(BoxPlay((i+ 1) * .15f, boxes[i]));
        }
    }

    IEnumerator BoxPlay(float delay, BoxAni box)
    {
        yield return new WaitForSeconds(delay);
        box.Play();
    }


    void RewardGroundSoundPlay()
    {
        Manager.Level.OnShowChestFinished();
    }


    void ShowButtons()
    {
        HOTween.To(buttons, 0.35f, new TweenParms().Prop("localPosition", Vector3.zero)
                                                    .Ease(EaseType.EaseOutQuad)
                                                    .OnStepComplete(ShowVictroyButtonFinished));
        // The level is marked cleared as soon as the slide starts; the finished buttons are
        // reported only when the slide completes.
        Manager.levelInfo.LevelClear();
    }

    void GameOverShowButtons()
    {
        // Unlike the victory path, this slide waits 0.75 s and neither clears the level nor
        // reports completion.
        HOTween.To(buttons, 0.35f, new TweenParms().Prop("localPosition", Vector3.zero)
                                                    .Ease(EaseType.EaseOutQuad)
                                                    .Delay(0.75f));
    }


    void ShowVictroyButtonFinished()
    {
        Manager.Level.OnShowVictroyButtonFinished();
    }



    void ShowVictoryGround()
    {
        victoryGround.gameObject.SetActive(true);
    }



    void SwitchText(Text text, bool isShow)
    {
        HOTween.Kill(text);
        HOTween.Kill(text.transform);
        Color c = text.color;
        if (isShow)
        {
            c.a = 1;
            HOTween.To(text, 0.5f, "color", c);
            text.transform.localScale = Vector3.one * 3;
            HOTween.To(text.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        }
        else
        {
            c.a = 0;
            HOTween.To(text, 0.5f, "color", c);
            HOTween.To(text.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one * 3).Ease(EaseType.EaseInBack));
        }
    }
}
