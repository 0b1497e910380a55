/*
 * Shows the level name as a fade-in title with an underline image and fades both out after two
 * seconds. On game over it reuses the same text to show a loss message chosen by system language.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Holoville.HOTween;

public class LevelNameSwitch : MonoBehaviour {

    Color startColor;
    Text levelNameText;
    Image line;

	void Awake () {
        SlashTools.SwitchFont(gameObject);
        levelNameText = GetComponent<Text>();
        startColor = levelNameText.color;
        line = GetComponentInChildren<Image>();
        levelNameText.text = Manager.levelInfo.levelName;
        Color c = startColor;
        c.a = 0;
        levelNameText.color = c;
        // Both start transparent; the line then fades to the text's colour, not to its own
        // original colour.
        line.color = Color.clear;
        HOTween.To(levelNameText, 0.5f, "color", startColor);
        HOTween.To(line, 0.5f, new TweenParms().Prop("color", startColor));

        StartCoroutine(Disappear());

	}

    void OnEnable()
    {
        Manager.Level._gameOver += Handle_gameOver;
    }


    void Handle_gameOver()
    {
        // A Chinese system language gets the Chinese message; any other language gets the English
        // one.
        if (Application.systemLanguage==SystemLanguage.Chinese)
            levelNameText.text = "你输了";
        else levelNameText.text = "You lose!";

        // Scale is restored because Disappear may already have collapsed it to zero.
        transform.localScale = Vector3.one;
        HOTween.To(levelNameText, 1, "color", startColor);
        HOTween.To(line, 0.5f, new TweenParms().Prop("color", startColor));
        Debug.Log("fefdadf");

    }


    void OnDisable()
    {
        Manager.Level._gameOver -= Handle_gameOver;
    }

	IEnumerator Disappear()
    {
        yield return new WaitForSeconds(2);
        Color c = startColor;
        c.a = 0;
        HOTween.To(levelNameText, 1, "color", c);
        HOTween.To(line, 1, new TweenParms().Prop("color", c).OnStepComplete(DisableGameObject));
    }


    void DisableGameObject()
    {
        // Collapsing the scale instead of deactivating keeps the object enabled, so the game-over
        // subscription stays live.
        transform.localScale = Vector3.zero;
    }

}
