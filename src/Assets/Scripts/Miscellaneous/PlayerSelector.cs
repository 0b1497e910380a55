/*
 * Shows or hides the character selector by setting the parent camera's depth to 5 or -1.
 * _playerSelector passes its flag straight through, while _playerSet applies the opposite. After
 * each of these events and on _refreshData, CheckPlayerLevelUp keeps one LevelUpWarning marker on
 * every active "Player"-tagged object with unspent stat points and removes it from those with
 * none. PlayButton loads the "Level" scene directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelector : MonoBehaviour
{
    public GameObject canvas;
	public GameObject playerGroup;
    public Text levelName;
    //未升级状态
    public GameObject levelUpWarning;
    new Camera camera;

	void Awake()
	{
        // The camera is looked up on this object or its parents.
        camera = GetComponentInParent<Camera>();

        //发生在PlayerSet之前，保证角色预设选择界面关闭
        SwitchPlayerSelector(false);
	}

	void OnEnable()
	{
		//响应PlayerSelector委托
		MenuManager._playerSelector += Handle_playerSelector;

        //响应PlayerSet委托
        MenuManager._playerSet += Handle_playerSet;

        PotionManager._openPotionShop += Handle_openPotionShop;

        MenuManager._refreshData += Handle_refreshData;
	}

    void Handle_refreshData(Players player)
    {
        CheckPlayerLevelUp(); 
    }

    void Handle_openPotionShop(bool open)
    {
    }

    void Handle_playerSet (bool isOpen)
    {
        //当PlayerSet开启（即是单机模式时），PlayerSelector关闭
        if (isOpen == true)
        {
            SwitchPlayerSelector(false);
        }
        else
        {
            SwitchPlayerSelector(true);
        }

        CheckPlayerLevelUp();
    }

	void Handle_playerSelector (bool isOpen)
	{
        //根据PlayerSelector的不同委托，激活失活界面
        SwitchPlayerSelector(isOpen);

        //刷新激活的角色升级显示
        CheckPlayerLevelUp();
	}

	private void OnDisable()
	{
		//注销委托
		MenuManager._playerSelector -= Handle_playerSelector;

        MenuManager._playerSet -= Handle_playerSet;

        PotionManager._openPotionShop -= Handle_openPotionShop;

        MenuManager._refreshData -= Handle_refreshData;
	}

    void SwitchPlayerSelector(bool isShow)
    {
        if (isShow)
        {
            //切换时相机切换遮挡层级
            camera.depth = 5;
        }
        else
        {
            camera.depth = -1;
        }
    }

    //播放按钮
    public void PlayButton()
    {
        Application.LoadLevel("Level");
    }

    //刷新已经激活的角色是否升级提示
    void CheckPlayerLevelUp()
    {
        // Only active tagged objects are returned; each must carry Players, and also a Collider2D
        // when a marker is added.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        foreach (GameObject player in players)
        {
            Players thisPlayer = player.GetComponent<Players>();
            if (thisPlayer.player.spPoints > 0)
            {
                LevelUpWarning cacheLevelWarning = player.GetComponentInChildren<LevelUpWarning>();

                if (!cacheLevelWarning)
                {
                    // The marker is placed at bounds.max, the top-right corner of the collider. It
                    // is then parented to the player so it follows the player and the
                    // GetComponentInChildren check finds it next time instead of adding a
                    // duplicate.
                    GameObject warning = Instantiate(levelUpWarning, player.GetComponent<Collider2D>().bounds.max, Quaternion.identity) as GameObject;

                    warning.transform.SetParent(player.transform);
                }
            }
            else
            {
                LevelUpWarning cacheLevelWarning = player.GetComponentInChildren<LevelUpWarning>();
                if (cacheLevelWarning)
                {
                    Destroy(cacheLevelWarning.gameObject);
                }
            }
        }
    }
}
