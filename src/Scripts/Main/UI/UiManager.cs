/*
 * Drives the battle HUD: counters for coins, skill stones, keys and experience, plus the
 * auto-fight toggle and the speed button. Awake picks either the arena layout, with AP shown and
 * coins and experience hidden, or the normal layout. Turning auto-fight on sets the game to the
 * last saved speed and widens the speed panel; turning it off resets to normal speed and narrows
 * the panel. While the toggle stays on, each move to a new floor re-applies the auto-fight state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class UiManager : MonoBehaviour {
    public Toggle autoFightSwitch;
    Image autoFightButtonGround;
 
    public Text coinsText;
    public Text expText;
    public Text skillStoneText;
    public Text keyText;

    /// <summary>
    /// Displayed experience, which Update counts up toward Manager.exp instead of jumping straight
    /// to it.
    /// </summary>
    float exp;

    public GameObject expUpIcon;

    public RectTransform speedGround;
    public Image speedButton;
    public GameObject optionButton;
    public GameObject coinsGroup;
    public GameObject expGroup;
    public GameObject apGroup;

    void Awake()
    {
        speedGround.gameObject.SetActive(false);
        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Arena)
        {
            apGroup.SetActive(true);
            coinsGroup.SetActive(false);
            expGroup.SetActive(false);
            coinsText.gameObject.SetActive(false);
        }
        else
        {
            apGroup.SetActive(false);
            coinsGroup.SetActive(true);
            expGroup.SetActive(true);
            coinsText.gameObject.SetActive(true);
        }
    }

	// Use this for initialization
    void Start()
    {


        autoFightButtonGround = autoFightSwitch.transform.FindChild("Background").gameObject.GetComponent<Image>();

        if (Manager.hasExpMult())
        {
            expUpIcon.SetActive(true);
        }
    }


    void OnEnable()
    {
        Manager.Level.moveNextFloor += HandlemoveNextFloor;
        Manager.Level._victroy += Handle_victroy;
    }



    void Handle_victroy(victroyType type)
    {
        // Every victory stage instantly narrows the speed panel to its collapsed width of 71.
        speedGround.sizeDelta = new Vector2(71, speedGround.sizeDelta.y);
    }

    void HandlemoveNextFloor(int id)
    {
        if (autoFightSwitch.isOn)
        {
            // Delayed half a second so speed and auto-fight are re-applied after the floor change.
            Invoke("OnAutoFightCheck", 0.5f);
        }
    }
    

    IEnumerator AddExp(int _exp)
    {
        float exp = Manager.exp;
        HOTween.To(this, 1, "exp", _exp);
        while (HOTween.IsTweening(this))
        {
            expText.text = exp.ToString();
        }

        yield return null;

    }




    void OnDisable()
    {
        Manager.Level.moveNextFloor -= HandlemoveNextFloor;
        Manager.Level._victroy -= Handle_victroy;
    }



    public void OnAutoFightCheck()
    {
        Manager.Level.OnAutoFight(autoFightSwitch.isOn);
        if (!autoFightSwitch.isOn)
        {
            autoFightButtonGround.color = Color.white;
            // Cancels a pending delayed recheck so auto-fight is not switched back on.
            CancelInvoke("OnAutoFightCheck");
            Time.timeScale = 1;
            HOTween.To(speedGround, 0.3f, new TweenParms().Prop("sizeDelta", new Vector2(71, speedGround.sizeDelta.y)));
        }
        else
        {
            autoFightButtonGround.color = Color.clear;
            speedGround.gameObject.SetActive(true);
            // The stored value is 0 or 1, so speed becomes 1x or 2x and the sprite name "X1" or
            // "X2".
            int _defaultSpeed = PlayerPrefs.GetInt("defaulSpeed") + 1;
            Time.timeScale = _defaultSpeed;
            HOTween.To(speedGround, 0.3f, new TweenParms().Prop("sizeDelta", new Vector2(180, speedGround.sizeDelta.y)));
            SlashTools.SetSprite(speedButton, "X"+_defaultSpeed);
        }


    }

    public void OnSpeedButtonClick()
    {
        // Toggles between 1x and 2x and saves 0 or 1, which OnAutoFightCheck reads back the next
        // time auto-fight is enabled.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 2;
            PlayerPrefs.SetInt("defaulSpeed", 1);
        }
        else
        {
            Time.timeScale = 1;
            PlayerPrefs.SetInt("defaulSpeed", 0);
        }
        SlashTools.SetSprite(speedButton, "X"+Time.timeScale );

    }


    // Update is called once per frame
    void Update()
    {
        // Each counter is written only when its text field is assigned.
        if (coinsText)
        {
            coinsText.text = "+ " + Manager.coins.ToString("0");
        }

        if (skillStoneText)
        {
            skillStoneText.text = "+ " + Manager.skillStones;
        }


        if (keyText)
        {
            keyText.text = "+ " + Manager.keys;
        }
  
        // deltaTime is scaled, so at 2x speed the counter climbs twice as fast. The value is
        // clamped to Manager.exp and shown rounded, so 12.6 appears as "x13".
        exp += Manager.expAddSpeed * Time.deltaTime;
        if (exp >= Manager.exp)
            exp = Manager.exp;

        expText.text = "x"+exp.ToString("0");
    }


}
