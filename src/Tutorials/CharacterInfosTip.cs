/*
 * Guides the first level (TargetLevel 0) through inspecting the player, then the enemy, then
 * attacking. A bobbing pointer starts above the player while the enemy's collider is off. An info
 * event with a non-zero position hides the pointer. A player-info event with zero position moves
 * the pointer above the enemy and swaps which collider is enabled. An enemy-info event with zero
 * position shows the attack hint, with a hand sliding from player to enemy, and clears
 * HelpManager.isCharacterInfoTip, the shared flag both handlers check.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class CharacterInfosTip : MonoBehaviour
{
    public GameObject group;
    public GameObject attackGroup;
    public GameObject text1;
    public GameObject text2;
    GameObject _player;
    GameObject _enemy;

    public GameObject[] buttons;
    public Transform hand;

    Vector3 startPos;

    void Awake()
    {
    }

    void Start()
    {
        if (SlashTools.cancelTutorial)
            return;

        // startPos keeps the tip's scene position, which the enemy step restores.
        startPos = transform.position;
        if (Manager.TargetLevel == 0)
        {
            HelpManager.DisableButtons(buttons);
            group.SetActive(true);
            _player = GameObject.FindGameObjectWithTag("Player");
            // Places the pointer 1.5 units above the top of the player's collider, with z set to 0
            // by the two-argument constructor.
            transform.position = new Vector3(_player.transform.position.x, _player.GetComponent<Collider2D>().bounds.max.y + 1.5f);

            Hold();
            StartCoroutine(DisableEnemy());
            HelpManager.isCharacterInfoTip = true;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits until the end of the frame, then finds the enemy and turns its collider off so it
    /// can't be tapped before the player's info has been viewed.
    /// </summary>
    IEnumerator DisableEnemy()
    {
        yield return new WaitForEndOfFrame();
        _enemy = GameObject.FindGameObjectWithTag("Enemy");
        _enemy.GetComponent<Collider2D>().enabled = false;
    }

    void OnEnable()
    {
        Manager.Level._showPlayerInfo += Handle_showPlayerInfo;
        Manager.Level._showEnemyInfo += Handle_showEnemyInfo;
        HelpManager._disableTip += Handle_disableTip;
        Manager.Level._victroy += Handle_victroy;
    }

    void Handle_victroy(victroyType type)
    {
        if (SlashTools.cancelTutorial)
            return;

        // Any victory hides the whole tip.
        gameObject.SetActive(false);
    }

    void Handle_disableTip(MouseType type)
    {
        if (SlashTools.cancelTutorial)
            return;

        // The first mouse release swaps to the second text and hides the hand. The text2 check
        // makes later releases do nothing.
        if (type == MouseType.mouseUp && !text2.activeSelf)
        {
            text1.SetActive(false);
            text2.SetActive(true);
            hand.gameObject.SetActive(false);
        }
    }

    void Handle_showEnemyInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos)
    {
        if (SlashTools.cancelTutorial)
            return;

        if (pos != Vector3.zero)
        {
            group.SetActive(false);
        }
        else
        {
            if (HelpManager.isCharacterInfoTip)
            {
                _player.GetComponent<Collider2D>().enabled = true;
                attackGroup.SetActive(true);

                // Kill stops the Hold/Up loop before resetting the position; otherwise the loop
                // would keep moving the pointer away from startPos.
                HOTween.Kill(transform);
                transform.position = startPos;
                HelpManager.isCharacterInfoTip = false;

                hand.gameObject.SetActive(true);
                hand.transform.position = _player.transform.position;
                // Loops(-1) repeats forever, restarting at the player's position each cycle.
                HOTween.To(hand, 2f, new TweenParms()
                    .Prop("position", _enemy.transform.position)
                    .Loops(-1, LoopType.Restart));
            }
        }
    }

    void Handle_showPlayerInfo(CharacterLocalization localization, Characters character, PlayerProptery player, Vector3 pos)
    {
        if (SlashTools.cancelTutorial)
            return;

        if (pos != Vector3.zero)
        {
            group.SetActive(false);
        }
        else
        {
            if (HelpManager.isCharacterInfoTip)
            {
                group.SetActive(true);

                HOTween.Kill(transform);
                // The enemy collider is enabled and the player's disabled, so the next tap reaches
                // the enemy rather than the player.
                _enemy.GetComponent<Collider2D>().enabled = true;
                transform.position = new Vector3(_enemy.transform.position.x, _enemy.GetComponent<Collider2D>().bounds.max.y + 1.5f);
                Hold();
                _player.GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    void OnDisable()
    {
        Manager.Level._showPlayerInfo -= Handle_showPlayerInfo;
        Manager.Level._showEnemyInfo -= Handle_showEnemyInfo;
        HelpManager._disableTip -= Handle_disableTip;
        Manager.Level._victroy -= Handle_victroy;
    }

    /// <summary>
    /// Hold and Up call each other through OnStepComplete: down 0.5 over 1 s, then a 0.5 s pause,
    /// then up 0.5 over 0.35 s. This repeats until the tween is killed or the tutorial is
    /// cancelled.
    /// </summary>
    void Hold()
    {
        if (SlashTools.cancelTutorial)
            return;

        HOTween.To(transform, 1, new TweenParms().Prop("position", transform.position - new Vector3(0, 0.5f, 0)).OnStepComplete(Up));
    }

    void Up()
    {
        if (SlashTools.cancelTutorial)
            return;

        HOTween.To(transform, 0.35f, new TweenParms().Prop("position", transform.position + new Vector3(0, 0.5f, 0)).Delay(0.5f).OnStepComplete(Hold));
    }
}
