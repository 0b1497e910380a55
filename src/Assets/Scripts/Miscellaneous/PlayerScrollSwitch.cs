/*
 * Drives the character carousel. Each scroll-finished event from ScrollViewManager records the
 * selected name and greys every other character's skeleton to 0.5. For the selected character it
 * raises MenuManager.OnPlayerSwitch and sets the inventory character; if that character is still
 * locked, it is greyed too and lockText is shown. Scroll start hides lockText. The arrow buttons
 * and _playerSet pick a character through MoveTo, which reports the result as a new
 * scroll-finished event.
 */
using UnityEngine;

public class PlayerScrollSwitch : MonoBehaviour
{
    //记录该组件下的所有角色
    public Players[] players;
    public GameObject lockText;
    public ScrollInfos thisInfos = new ScrollInfos();

    void Awake()
    {
        //初始化角色信息
        players = GetComponentsInChildren<Players>();
    }

	void OnEnable()
	{
        //响应ScrollView委托
        ScrollViewManager._scrollFinished += Handle_scrollFinished;

        ScrollViewManager._scrollStart += Handle_scrollStart;

        //响应PlayerSet委托
        MenuManager._playerSet += Handle_playerSet;
	}

    /// <summary>
    /// With a name recorded, the selection is re-announced so the view recentres on it. Otherwise,
    /// when opening, MoveTo(0) picks the first character, because an unknown name gives index -1,
    /// which is clamped to 0.
    /// </summary>
    void Handle_playerSet(bool isOpen)
    {
        //每当PlayerSet打开时，立刻放置选择的预设在屏幕中间
        if (thisInfos.name != string.Empty)
        {
            ScrollViewManager.OnScrollFinished(thisInfos);
        }  
        else if (isOpen)
        {
            MoveTo(0);
        }
    }

    public void MoveRightButton()
    {
        ScrollViewManager.OnScrollStart();
        ScrollViewManager.OnMoveRight();
        MoveTo(1);
    }

    public void MoveLeftButton()
    {
        ScrollViewManager.OnScrollStart();
        MoveTo(-1);
    }

    //从选中的角色移动step个位置，放在屏幕中间
    void MoveTo(int step)
    {
        // If no player matches, id stays -1, so step 1 selects index 0. Clamping stops at the
        // ends: with four players at index 3, step 1 stays at 3.
        int id = -1;
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].gameObject.name == thisInfos.name) id = i;
        }
        id = Mathf.Clamp(id + step, 0, players.Length - 1);
        ScrollViewManager.OnScrollFinished(new ScrollInfos { name = players[id].gameObject.name });
    }

    void Handle_scrollStart()
    {
        lockText.transform.localScale = Vector3.zero;
    }

	/// <summary>
    /// 确认位置选中后执行的方法
	/// </summary>
	/// <param name="infos">Infos.</param>
	void Handle_scrollFinished (ScrollInfos infos)
	{
        //记录信息
        thisInfos = infos;

        foreach (Players player in players)
        {
            //改变滑动图片的颜色和是否解锁状态
            //初始化颜色数值为1

			float colorValue = 1.0f;

            //根据范围颜色改变为0.5
            if (player.gameObject.name != infos.name)
            {
                colorValue = 0.5f;

                //重新显示颜色变灰
                player.ani.skeleton.R = colorValue;
                player.ani.skeleton.G = colorValue;
                player.ani.skeleton.B = colorValue;
            }
            else
            {
                MenuManager.OnPlayerSwitch(player, player.GetComponent<CharacterLocalization>());

                //切换角色改变背包Slot Type
                InvertroyManager.SetCharacter(player.character);

                //是否解锁――加载Players的Boolean变量
                if (player.player.IsUnlock() == false)
                {
                    colorValue = 0.5f;

                    lockText.transform.localScale = Vector3.one;

                    //重新显示颜色变灰
                    player.ani.skeleton.R = colorValue;
                    player.ani.skeleton.G = colorValue;
                    player.ani.skeleton.B = colorValue;
                }
                else
                {
                    lockText.transform.localScale = Vector3.zero;

                    //取消变灰
                    player.ani.skeleton.R = colorValue;
                    player.ani.skeleton.G = colorValue;
                    player.ani.skeleton.B = colorValue;
                }
            }
        }
	}
	private void OnDisable()
	{
        //注销委托
        ScrollViewManager._scrollFinished -= Handle_scrollFinished;

        ScrollViewManager._scrollStart -= Handle_scrollStart;

        MenuManager._playerSet -= Handle_playerSet;
	}
}
