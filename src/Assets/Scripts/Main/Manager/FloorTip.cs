/*
 * Builds a row of numbered floor markers for the current level and moves a "current" indicator
 * along them as floors are cleared. Awake reads the floor count and lays out markers only when
 * there are at least two floors. Each dead-enemy cleanup event then hides the reached marker,
 * plays an effect and a sound, and slides the indicator to the next marker. Opening the potion bag
 * or the settings hides the row by scaling it to zero. A full victory deactivates the row, which
 * also drops every subscription through OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Holoville.HOTween;


public class FloorTip : MonoBehaviour
{

    public int count;
    public int distance;
    /// <summary>
    /// Index into floors of the floor the player is on; it starts at 0, only grows, and stops at
    /// count - 1.
    /// </summary>
    int currentNumber;
    public GameObject skull;
    public GameObject line;
    public GameObject current;

    public List<GameObject> floors;

    public ParticleSystem clearEffect;

    void Awake()
    {
        //构建地图标识
        count = Manager.levelInfo.floorCount;
        // With one floor or none, no markers are built, so Handle_destroyDeadEnemy's guard never
        // indexes floors.
        if (count>1)
        {
            CreateFloors();
        }

    }
    



    void OnEnable()
    {
        Manager.Level._destroyDeadEnemy += Handle_destroyDeadEnemy;
        Manager.Level._victroy += Handle_victroy;

        Manager.Level._showEnemyInfo += Handle_showEnemyInfo;
        Manager.Level._showEnemySmallInfo += Handle_showEnemySmallInfo;

        MenuManager._settings += Handle_settings;
        Manager.Level._openPotionBag += Handle_openPotionBag;

    }


    /// <summary>
    /// Hiding by scale rather than SetActive(false) keeps the object enabled, so OnDisable does not
    /// unsubscribe and the closing event can still bring the row back.
    /// </summary>
    void Handle_openPotionBag(bool isOpen)
    {

            if (isOpen)
            {
                transform.localScale = Vector3.zero;
            }
            else
            {
                transform.localScale = Vector3.one;
            }

    }

    void Handle_settings(bool isOpen)
    {
        if (isOpen)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    void Handle_showEnemySmallInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos, bool isFinished)
    {
    }

    void Handle_showEnemyInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos)
    {

    }




    void Handle_victroy(victroyType type)
    {
        if (type == victroyType.victroy)
        {
            gameObject.SetActive(false);
        }
    }

    void Handle_destroyDeadEnemy()
    {
        // Runs only while a next marker exists; on the last floor the indicator stays put. With
        // count 3, the calls at currentNumber 0 and 1 advance it, and a third call does nothing.
        if (count > 0 && currentNumber < count-1)
        {
            floors[currentNumber].gameObject.SetActive(false);
            // z is forced to -5 so the effect sits in front of the marker it replaces.
            clearEffect.transform.position = new Vector3(floors[currentNumber].transform.position.x, floors[currentNumber].transform.position.y,-5);
            clearEffect.Play();
            AudioManager.OnAudioPlay("SwordShing", 0.6f, 3, false);
            currentNumber++;

            // The indicator starts moving 0.5 s after the marker is hidden and reaches the next
            // marker 0.2 s later.
            HOTween.To(current.transform, 0.2f, new TweenParms().Prop("position", floors[currentNumber].transform.position).Ease(EaseType.EaseOutQuad).Delay(0.5f));

        }

    }


    void OnDisable()
    {
       
        Manager.Level._destroyDeadEnemy -= Handle_destroyDeadEnemy;
        Manager.Level._victroy -= Handle_victroy; 

        Manager.Level._showEnemyInfo -= Handle_showEnemyInfo;
        Manager.Level._showEnemySmallInfo -= Handle_showEnemySmallInfo;


        MenuManager._settings -= Handle_settings;
        Manager.Level._openPotionBag -= Handle_openPotionBag;

    }



    void CreateFloors()
    {
        Vector3 pos = Vector3.zero;
        int a;
        // Markers are centred on this object, so the first x is minus half the total span. Even
        // count 4 with distance 100 gives -(200 - 50) = -150, so markers sit at -150, -50, 50 and
        // 150. Odd count 3 gives -((3 - 1) / 2) * 100 = -100, so markers sit at -100, 0 and 100.
        a = count % 2;
        if (a == 0)
            pos = new Vector3(-((count / 2) * distance - distance * 0.5f), transform.FindChild("Lines").localPosition.y, transform.FindChild("Lines").localPosition.z);
        else
        {
            pos = new Vector3(-((count - 1) / 2) * distance, transform.localPosition.y, transform.localPosition.z);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject newSkull = Instantiate(skull);
            newSkull.transform.SetParent(transform);
            newSkull.transform.localScale = Vector3.one;
            newSkull.transform.localPosition = pos + new Vector3(distance*i, 0, 0);
            // After local placement, world y and z are pinned to this object's, so every marker
            // lies on one line whatever the prefab or parent offsets.
            newSkull.transform.position = new Vector3(newSkull.transform.position.x, transform.position.y, transform.position.z);
            floors.Add(newSkull.gameObject);
            newSkull.GetComponentInChildren<Text>().text = (i + 1).ToString();

            // Connector lines go between markers, so there is one fewer line than markers, and
            // line i starts at marker i.
            if (i + 1 < count)
            {
                GameObject newLine = Instantiate(line);
                newLine.transform.SetParent(transform.FindChild("Lines"));
                newLine.transform.localScale = Vector3.one;
                newLine.transform.localPosition = pos + new Vector3(distance * i, 0, 0);
                newLine.transform.position = new Vector3(newSkull.transform.position.x, transform.position.y, transform.position.z);
            }
        }

        current.transform.SetParent(transform);
        // The indicator starts on the first marker; floors[0] exists here because CreateFloors
        // only runs when count > 1.
        current.transform.localPosition = floors[0].transform.localPosition;

    }
}
