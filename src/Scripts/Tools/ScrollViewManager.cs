//角色滑动列表的事件
public static class ScrollViewManager
{
    /// <summary>
    /// Each On method here raises its event only when a handler is subscribed, so calling it with
    /// no listeners does nothing.
    /// </summary>
    public delegate void ScrollStartHandler();
    public static event ScrollStartHandler _scrollStart;
    public static void OnScrollStart()
    {
        if (_scrollStart != null) _scrollStart();
    }

    //选中的角色放在中间
    public delegate void ScrollFinishedHandler(ScrollInfos infos);
    /// <summary>
    /// Every handler receives the very ScrollInfos object passed to OnScrollFinished, so they all
    /// share that one instance.
    /// </summary>
    public static event ScrollFinishedHandler _scrollFinished;
    public static void OnScrollFinished(ScrollInfos infos)
    {
        if (_scrollFinished != null) _scrollFinished(infos);
    }

    public delegate void MoveRightHandler();
    public static event MoveRightHandler _moveRight;
    public static void OnMoveRight()
    {
        if (_moveRight != null) _moveRight();
    }
}

//选中的角色
[System.Serializable]
public class ScrollInfos
{
    public string name = string.Empty;
}
