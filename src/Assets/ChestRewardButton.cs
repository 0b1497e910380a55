/*
 * Shows a stage's small chest as locked, claimable or opened, with the opened state kept per
 * difficulty in PlayerPrefs. Start picks the state from a key built from the object name and the
 * current difficulty, and from whether `lastLevel` is cleared. Closing the difficulty menu reruns
 * Start. ButtonClick stores the key, disables the button and raises the open-chest event that
 * ChestRewardAnimation listens for.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class ChestRewardButton : MonoBehaviour {
    public LevelButton lastLevel;
    public Image line;
    Image chest;
    public Transform glow;
    void Awake()
    {
        chest = GetComponent<Image>();
    }

    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    void Handle_difficulty(bool isOpen)
    {
        if (!isOpen)
        {
            // Start is deferred by 0.01s, so it runs after the current event dispatch rather than
            // inside it.
            Invoke("Start", 0.01f);
        }
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }

    void Start()
    {
        chest.color = line.color = Color.white;
        // Key example: an object named "Chest3" at difficulty 2 reads "Chest32". A value of 0,
        // also returned when the key is absent, means unopened.
        if (PlayerPrefs.GetInt(gameObject.name + Manager.levelInfo.difficultyLevel.ToString()) == 0)
        {
            SlashTools.SetSprite(chest, "SmallChest");

            // Locked state: the chest dims to 0.75 alpha, the line to 0.5, and the button is
            // disabled.
            if (!lastLevel.infos.IsClear())
            {
                Color c = Color.white;
                c.a = 0.75f;
                chest.color = c;
                c.a = 0.5f;
                line.color = c;

                GetComponent<Button>().enabled = false;
                if (glow)
                {
                    glow.gameObject.SetActive(false);
                }
            }
            else
            {
                if (glow)
                {
                    glow.gameObject.SetActive(true);

                    // Killing existing glow tweens before starting the endless 1 to 1.3 yoyo keeps
                    // loops from stacking when Start reruns.
                    HOTween.Kill(glow);
                    glow.transform.localScale = Vector3.one;
                    HOTween.To(glow, 1, new TweenParms().Prop("localScale", Vector3.one * 1.3f).Loops(-1, LoopType.Yoyo));
                }
                GetComponent<Button>().enabled = true;
            }
        }
        else
        {
            SlashTools.SetSprite(chest, "SmallChestOpen");
            GetComponent<Button>().enabled = false;
            if (glow)
            {
                glow.gameObject.SetActive(false);
            }
        }
    }

    public void ButtonClick()
    {
        SlashTools.SetSprite(chest, "SmallChestOpen");       
        // Writing 1 makes every later Start show the opened sprite for this difficulty.
        PlayerPrefs.SetInt(gameObject.name + Manager.levelInfo.difficultyLevel.ToString(), 1);
        GetComponent<Button>().enabled = false;
        MenuManager.OnOpenChest(transform.position);
        if (glow)
        {
            glow.gameObject.SetActive(false);
        }
    }
}
