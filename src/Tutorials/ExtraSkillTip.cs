/*
 * In level 4, waits until the end of the frame, then sorts the Player-tagged characters: the
 * warrior becomes the start and any other character the target, with the last one found winning
 * each role. If both are found, a hand loops from the warrior to the other character. The level's
 * extra-skill-finished event hides the tip.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ExtraSkillTip : MonoBehaviour
{
    public GameObject group;
    public GameObject hand;
    public GameObject startPlayer;
    public GameObject targetPlayer;

    void Start()
    {
        if (Manager.TargetLevel == 4 && !SlashTools.cancelTutorial)
        {
            StartCoroutine(SkillTip());
        }
    }

    IEnumerator SkillTip()
    {
        yield return new WaitForEndOfFrame();
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            Players s_player = player.GetComponent<Players>();
            // Each Player-tagged object must carry a Players component.
            if (s_player.character == Characters.Warrior)
            {
                startPlayer = s_player.gameObject;
            }
            else
            {
                targetPlayer = s_player.gameObject;
            }
        }

        // Without both a warrior and another character no hand is shown, yet the object stays
        // active and still listens for the finish event.
        if (startPlayer && targetPlayer)
        {
            group.SetActive(true);
            hand.SetActive(true);
            hand.transform.position = startPlayer.transform.position;
            HOTween.To(hand.transform, 2f, new TweenParms()
                .Prop("position", targetPlayer.transform.position)
                .Loops(-1, LoopType.Restart));
        }
    }

    void OnEnable()
    {
        Manager.Level._extraSkillFinished += Handle_extraSkillFinished;
    }

    void Handle_extraSkillFinished()
    {
        if (!SlashTools.cancelTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        Manager.Level._extraSkillFinished -= Handle_extraSkillFinished;
    }
}
