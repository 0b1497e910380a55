/*
 * Enables the equipment shop button with a pulsing glow once `lastLevel` is cleared. Otherwise it
 * dims the button to half alpha and disables it, unless the tutorial is cancelled. Start reruns
 * 0.01s after the difficulty menu closes, so the state is recomputed then.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class EquipShopButton : MonoBehaviour {
    public LevelButton lastLevel;
    public Transform glow;
    public Image image1;

    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    void Handle_difficulty(bool isOpen)
    {
        if (!isOpen)
        {
            Invoke("Start", 0.01f);
        }
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }

    void Start()
    {
        // With no `lastLevel` assigned, nothing is changed.
        if (lastLevel)
        {
            if (lastLevel.infos.IsClear())
            {
                Color c = Color.white;
                c.a = 1;
                GetComponent<Image>().color = c;
                glow.gameObject.SetActive(true);
                // The glow resets to 1.2 and yoyos endlessly to 1.5 once per second. Killing
                // earlier glow tweens keeps reruns from stacking loops.
                glow.transform.localScale = Vector3.one * 1.2f;
                HOTween.Kill(glow);
                HOTween.To(glow, 1, new TweenParms().Prop("localScale", Vector3.one * 1.5f).Loops(-1, LoopType.Yoyo));
                GetComponent<Button>().enabled = true;
            }
            else
            {
                Color c = Color.white;
                c.a = 0.5f;
                GetComponent<Image>().color = c;
                glow.gameObject.SetActive(false);
                if (!SlashTools.cancelTutorial)
                {
                    GetComponent<Button>().enabled = false;
                }
            }
        }
    }
}
