/*
 * Fills a text with the per-potion carry limit, in Chinese when the system language is Chinese and
 * in English otherwise. It builds the text each time the object is enabled, and again whenever a
 * PotionCount small tip is raised, so it shows the current PotionMaximumLevel. Unlike
 * PotionButton, it does not check SlashTools.cancelLocalization.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class PotionMaximumTipSwitch : MonoBehaviour {

	Text thisText;
	void Awake()
	{
		thisText=GetComponent<Text>();
	}

	void OnEnable()
	{
		string _tip="You can carry "+PlayerData.PotionMaximumLevel()+" of each potion at most";
		if(Application.systemLanguage==SystemLanguage.Chinese)
		{
			_tip="现在每种药水最多只可携带"+PlayerData.PotionMaximumLevel()+"瓶";
		}

		thisText.text=_tip;
		// The subscription is removed in OnDisable.
		SmallTipsManager._showSmallTip+=Handle_showSmallTip;
	}

	void Handle_showSmallTip (SmallTipType tipType)
	{
		if (tipType == SmallTipType.PotionCount) {
			string _tip="You can carry "+PlayerData.PotionMaximumLevel()+" of each potion at most";
			if(Application.systemLanguage==SystemLanguage.Chinese)
			{
				_tip="现在每种药水最多只可携带"+PlayerData.PotionMaximumLevel()+"瓶";
			}
			
			thisText.text=_tip;
		}
	}

	void OnDisable()
	{
		SmallTipsManager._showSmallTip-= Handle_showSmallTip;
	}
}
