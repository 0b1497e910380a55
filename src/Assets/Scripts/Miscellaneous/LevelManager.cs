/*
 * Hides the levels object while the player selector is open and shows it again when it closes,
 * following MenuManager._playerSelector while this component is enabled.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	//选择角色时，关卡关闭
	public GameObject levels;

	private void OnEnable()
	{
        //响应PlayerSelector委托
        MenuManager._playerSelector += Handle_playerSelector;
	}

	void Handle_playerSelector (bool isOpen)
	{
        //如果选择角色界面激活时，关卡菜单关闭
        levels.SetActive(!isOpen);
	}

	private void OnDisable()
	{
		//注销委托
		MenuManager._playerSelector -= Handle_playerSelector;
	}
}
