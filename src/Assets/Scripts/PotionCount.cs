/*
 * Shows "x" and the stored count for one potion type. It is drawn in Start and again whenever
 * MenuManager raises its refresh event while this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionCount : MonoBehaviour {
	
	Text text;
	public PotionType type;
	
	void Awake()
	{
		text = GetComponentInChildren<Text> ();
	}

	void Start()
	{
		SwitchCount ();
	}

	void OnEnable()
	{
		MenuManager._refreshCount+= Handle_refreshCount;
	}

	void Handle_refreshCount ()
	{
		SwitchCount ();
	}
	
	void SwitchCount()
	{
		text.text = "x" + PotionManager.GetPotionCount (type).ToString("0");
	}

	void OnDisable()
	{
		MenuManager._refreshCount-= Handle_refreshCount;
	}
}
