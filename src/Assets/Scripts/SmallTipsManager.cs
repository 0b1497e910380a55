/*
 * Static hub for the two UI notice events: small tips keyed by SmallTipType, and "not enough"
 * groups keyed by resource type with an open flag. Raising either one with no listeners does
 * nothing.
 */
using UnityEngine;

public class SmallTipsManager : MonoBehaviour {

	public delegate void ShowSmallTipType(SmallTipType tipType);
	public static event ShowSmallTipType _showSmallTip;

	public delegate void ShowNotEnoughGroup(ResourceType _type,bool isOpen);
	public static event ShowNotEnoughGroup _showNotEnough;

	public static void OnShowSmallTip(SmallTipType tipType)
	{
		if (_showSmallTip != null) {
			_showSmallTip(tipType);
		}
	}

	public static void OnShowNotEnoughGroup(ResourceType _type,bool isOpen)
	{
		if (_showNotEnough != null) {
			_showNotEnough(_type,isOpen);
		}
	}
}
