/*
 * In Awake, swaps the first SpriteRenderer on this object or its children to lockedCN when the
 * system language is Chinese and SlashTools.cancelLocalization is false.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

//角色未解锁提示按语言切换Sprite
public class LockedSwitch : MonoBehaviour
{
    public Sprite lockedCN;
    Players thisPlayer;

	void Awake()
	{
		//语言判断
		if (Application.systemLanguage == SystemLanguage.Chinese && SlashTools.cancelLocalization == false)
		{
			//Character未解锁提示中文
			GetComponentInChildren<SpriteRenderer>().sprite = lockedCN;
		}
	}
}
