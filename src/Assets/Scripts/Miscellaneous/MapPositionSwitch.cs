/*
 * Saves the map's local position to a static field on the battle button event and restores it in
 * Awake, so the position survives scene reloads.
 */
using UnityEngine;

public class MapPositionSwitch : MonoBehaviour
{
    //用于记录玩家上次查看MapSelector的位置
    public static Vector3 targetPos;

    void Awake()
    {
        //切换到战斗中回来的时候如果已经游玩过，targetPos已经获得，MapSelector进入复原
        if (targetPos.x != 0)
        {
            // A saved x of exactly 0 is treated as nothing saved.
            transform.localPosition = targetPos;
        }
    }

	private void OnEnable()
	{
		MenuManager._toBattleButton += Handle_toBattleButton;
	}

	void Handle_toBattleButton ()
	{
        targetPos = transform.localPosition;
	}

	private void OnDisable()
	{
		MenuManager._toBattleButton -= Handle_toBattleButton;
	}
}
