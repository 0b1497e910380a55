/*
 * Runs the difficulty menu. It opens and closes its panel on the shared difficulty event, unlocks
 * harder tiers by team level, and writes the chosen tier to Manager.levelInfo.difficultyLevel.
 * Tier buttons only set the level and raise the event with false; this class and the chest, shop
 * and level buttons then refresh on the close. A "DifficultyButton" object found by name mirrors
 * the tier, with levels 0–3 mapping to the sprites Easy, Normal, Hard and Hard1.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultySelector : MonoBehaviour
{
    public bool enableTest = false;
    public GameObject group;
    public Image backGround;
    Image difficultyButton;

    public Text teamLevelText;
    public Button hardButton1;
    public Button hardButton2;
    public Button hardButton3;
    public GameObject lock1;
    public GameObject lock2;
    public GameObject lock3;
    public GameObject tip1;
    public GameObject tip2;
    public GameObject tip3;

    void Awake()
    {
        // The object must exist in the scene at Awake; Find returns null otherwise, and
        // GetComponent on that null reference throws.
        difficultyButton = GameObject.Find("DifficultyButton").GetComponent<Image>();
        // Levels outside 0–3 leave the sprite unchanged.
        if (Manager.levelInfo.difficultyLevel == 0)
        {
            SlashTools.SetSprite(difficultyButton, "Easy");
        }
        if (Manager.levelInfo.difficultyLevel == 1)
        {
            SlashTools.SetSprite(difficultyButton, "Normal");
        }
        if (Manager.levelInfo.difficultyLevel == 2)
        {
            SlashTools.SetSprite(difficultyButton, "Hard");
        }
        if (Manager.levelInfo.difficultyLevel == 3)
        {
            SlashTools.SetSprite(difficultyButton, "Hard1");
        }
    }

    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    void Handle_difficulty(bool isOpen)
    {
        if (isOpen)
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
            
            teamLevelText.text = TeamLevelManager.teamLevel.ToString();
            int level = TeamLevelManager.teamLevel;
            // With enableTest set, no lock state is touched: buttons, locks and tips stay as
            // configured.
            if (!enableTest)
            {
                // Team level 20 unlocks tier 1, 45 unlocks tier 2 and 70 unlocks tier 3. For
                // example, level 50 unlocks the first two tiers and locks the third.
                if (level >= 20)
                {
                    hardButton1.enabled = true;
                    lock1.SetActive(false);
                }
                else if (!SlashTools.cancelTutorial)
                {
                    // When the tutorial is cancelled, a tier below its threshold keeps its current
                    // lock state instead of being locked.
                    hardButton1.enabled = false;
                    lock1.SetActive(true);
                }

                if (level >= 45)
                {
                    hardButton2.enabled = true;
                    lock2.SetActive(false);
                }
                else if (!SlashTools.cancelTutorial)
                {
                    hardButton2.enabled = false;
                    lock2.SetActive(true);
                }

                if (level >= 70)
                {
                    hardButton3.enabled = true;
                    lock3.SetActive(false);
                }
                else if (!SlashTools.cancelTutorial)
                {
                    hardButton3.enabled = false;
                    lock3.SetActive(true);
                }

                // Tips follow lock visibility, so they are set only after all three lock checks.
                tip1.SetActive(lock1.activeSelf);
                tip2.SetActive(lock2.activeSelf);
                tip3.SetActive(lock3.activeSelf);
            }                    
        }
        else
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0f));
        }        
        // Panel visibility follows the event argument in both branches.
        group.SetActive(isOpen);
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }

    /// <summary>
    /// Each tier button stores its level, sets the sprite to the same mapping Awake uses, closes
    /// the panel through the event and plays a click.
    /// </summary>
    public void NormalButton()
    {
        Manager.levelInfo.difficultyLevel = 0;
        MenuManager.OnDifficulty(false);
        SlashTools.SetSprite(difficultyButton, "Easy");
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2f);
    }

    public void Hard1Button()
    {
        Manager.levelInfo.difficultyLevel = 1;
        SlashTools.SetSprite(difficultyButton, "Normal");
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2f);
    }

    public void Hard2Button()
    {
        Manager.levelInfo.difficultyLevel = 2;
        SlashTools.SetSprite(difficultyButton, "Hard");
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2f);
    }

    public void Hard3Button()
    {
        Manager.levelInfo.difficultyLevel = 3;
        SlashTools.SetSprite(difficultyButton, "Hard1");
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2f);
    }

    public void OpenButton()
    {
        // Opening goes through the event, so every subscriber, this one included, reacts to it.
        MenuManager.OnDifficulty(true);
    }

    public void CloseButton()
    {
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f);
    }
}
