/*
 * Drives one level node on the stage map; its sprite, clickability and connecting line depend on
 * whether this level and the previous one are cleared. Awake reads the level id from the object
 * name and takes an optional "Image" child as the line. ResetLevel sets the state, from Start and
 * again 0.01s after the difficulty menu closes. Update hides the node and line outside an x range.
 * A click plays a sound and sends `infos` to MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
    public LevelInfos infos;

    Image buttonSprite;
    public GameObject lastLevel;  
    GameObject line;

    void Awake()
    {
        // `infos` is initialised before any field of it is read or written.
        infos.Init();
        buttonSprite = GetComponent<Image>();
        // The name needs a 5-character prefix followed by digits; for example "Level12" gives
        // levelID 12. int.Parse throws if the rest is not a number.
        infos.levelID = int.Parse(gameObject.name.Substring(5));
        infos.coinsReward = Vector2.zero;
        Transform a = transform.FindChild("Image");
        if (a)
        {
            line = a.gameObject;
        }
    }

    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    void Handle_difficulty(bool isOpen)
    {
        if (!isOpen)
        {
            // `infos` is reinitialised at once, while the visuals refresh 0.01s later.
            infos.Init();
            Invoke("ResetLevel", 0.01f);
        }
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }

    // Use this for initialization
    void Start()
    {
        ResetLevel();
    }

    void ResetLevel()
    {
        // Cleared levels get their type sprite, a full line and a live button.
        if (infos.IsClear())
        {
            if (infos.levelType == LevelInfos.LevelType.Normal)
            {
                SlashTools.SetSprite(buttonSprite, "LevelClear");
            }
            if (infos.levelType == LevelInfos.LevelType.Boss)
            {
                SlashTools.SetSprite(buttonSprite, "LevelBoss");
            }
            if (infos.levelType == LevelInfos.LevelType.Cave)
            {
                SlashTools.SetSprite(buttonSprite, "LevelCave");
            }
            SetLine(true);
            GetComponent<Button>().enabled = true;
        }
        else
        {
            if (lastLevel)
            {
                // The `lastLevel` object must carry a LevelButton; only its cleared state matters
                // here.
                bool isLastLevelClear = lastLevel.GetComponent<LevelButton>().infos.IsClear();
                if (isLastLevelClear)
                {
                    if (infos.levelType == LevelInfos.LevelType.Normal)
                    {
                        SlashTools.SetSprite(buttonSprite, "LevelActivate");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Boss)
                    {
                        SlashTools.SetSprite(buttonSprite, "LevelBoss");
                        // Boss fire spawns only for a boss that is unlocked but not yet cleared,
                        // and needs a StageManager among the parents.
                        GetComponentInParent<StageManager>().SpawnBossFire(transform.position);
                    }
                    if (infos.levelType == LevelInfos.LevelType.Cave)
                    {
                        SlashTools.SetSprite(buttonSprite, "LevelCave");
                    }
                    GetComponentInParent<StageManager>().SpawnActivateTip(transform.position);

                    SetLine(true);
                    GetComponent<Button>().enabled = true;
                }
                else
                {
                    // Locked: a dimmed line, and the button is disabled unless the tutorial is
                    // cancelled.
                    SlashTools.SetSprite(buttonSprite, "LevelLocked");
                    if (!SlashTools.cancelTutorial)
                    {
                        GetComponent<Button>().enabled = false;
                    }
                    SetLine(false);
                }
            }
            else
            {
                // With no previous level, this node is always playable and gets the activate tip.
                GetComponentInParent<StageManager>().SpawnActivateTip(transform.position);

                if (infos.levelType == LevelInfos.LevelType.Normal)
                {
                    SlashTools.SetSprite(buttonSprite, "LevelActivate");
                }
                if (infos.levelType == LevelInfos.LevelType.Boss)
                {
                    SlashTools.SetSprite(buttonSprite, "LevelBoss");
                }
                if (infos.levelType == LevelInfos.LevelType.Cave)
                {
                    SlashTools.SetSprite(buttonSprite, "LevelCave");
                }
                // The first level keeps its line dimmed even though it is playable.
                SetLine(false);
                GetComponent<Button>().enabled = true;
            }
        }
    }

    void Update()
    {
        // The node is visible only while x is strictly between -16 and 16; for example, x = 20
        // hides both sprite and line. The enabled checks make each change happen once per
        // crossing.
        if (transform.position.x < 16f && transform.position.x > -16f)
        {
            if (!buttonSprite.enabled)
            {
                buttonSprite.enabled = true;
                if (line)
                {
                    line.SetActive(true);
                }
            }
        }
        else
        if (buttonSprite.enabled)
        {
            buttonSprite.enabled = false;
            if (line)
            {
                line.SetActive(false);
            }
        }
    }

    void IconScaleAni()
    {
        transform.localScale = Vector3.one;
    }

    void SetLine(bool isEnable)
    {
        if (line)
        {
            Image lineImage = line.GetComponent<Image>();
            // The line is reparented under "LinesRoot", found by name on every call. The `line`
            // reference stays valid, so Update still toggles it.
            line.transform.SetParent(GameObject.Find("LinesRoot").transform);
            if (isEnable)
            {
                lineImage.color = Color.white;
            }
            else
            {
                // Half alpha marks a path that is not yet open.
                Color c = Color.white;
                c.a = 0.5f;
                lineImage.color = c;
            }
        }
    }

    public void OnButtonClick()
    {
        AudioManager.OnAudioPlay("CharacterButton", 1f, 2f);
        // The shared `infos` object is passed as is, so listeners see this button's current level
        // data.
        MenuManager.OnLevelInfo(infos);
    }
}
