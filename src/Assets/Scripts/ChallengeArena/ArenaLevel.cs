/*
 * Drives one arena challenge entry. It keeps a challenge count keyed by this GameObject's name,
 * shows that count in timesText and turns on buttonMask when none are left. On its first enable it
 * seeds the count once. While enabled it listens to ArenaManager's refresh event, which resets the
 * count. A click with enough keys hands levelinfo to Manager, starts loading the "Level" scene,
 * passes needKeys to PlayerData.SaveKeys and updates the challenge count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaLevel : MonoBehaviour
{
    public LevelInfos levelinfo;
    public int needKeys;
    public Text timesText;
    public GameObject buttonMask;

    void Awake()
    {
    }

    void OnEnable()
    {
        // The name + "Init" flag makes the seeding reset run only once per object name, so later
        // enables keep the saved count.
        if (PlayerPrefs.GetInt(gameObject.name + "Init") == 0)
        {
            PlayerData.ResetChallengeTimes(gameObject.name);
            PlayerPrefs.SetInt(gameObject.name + "Init", 1);
        }
        RefreshInfo();
        ArenaManager._refreshArena += Handle_refreshArena;
    }

    void Handle_refreshArena()
    {
        PlayerData.ResetChallengeTimes(gameObject.name);
        RefreshInfo();
    }

    void OnDisable()
    {
        ArenaManager._refreshArena -= Handle_refreshArena;
    }

    public void ButtonClick()
    {
        if (PlayerData.MyKeys >= needKeys)
        {
            levelinfo.Init();
            Manager.levelInfo = levelinfo;
            Manager.levelId = levelinfo.levelID;
            LoadingManager.LoadingLevel("Level");
            PlayerData.SaveKeys(0, needKeys);
            PlayerData.SetChallengeTimes(gameObject.name);
        }
        else
        {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughKeys);
        }
    }

    //挑战状态
    void DisableButton(bool isEnable)
    {
        buttonMask.SetActive(isEnable);
    }

    //更新Info
    void RefreshInfo()
    {
        // A count of 0 or less turns the mask on, and a positive count turns it off.
        timesText.text = PlayerData.GetChallengeTimes(gameObject.name).ToString("0");
        if (PlayerData.GetChallengeTimes(gameObject.name) <= 0)
        {
            DisableButton(true);
        }
        else
        {
            DisableButton(false);
        }
    }

    public void ResetChallengeTimes()
    {
        PlayerData.ResetChallengeTimes(gameObject.name);
        RefreshInfo();
    }
}
