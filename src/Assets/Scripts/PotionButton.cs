/*
 * Lets the player drag a potion from the in-battle bag onto a character to use it. Awake shows the
 * saved count and picks a localized description. Down opens the shared tip panel with that text.
 * Drag, once the tip is showing, swaps it for a clone of the button that follows the cursor, while
 * a 2D raycast stores whatever collider is under the cursor in targetPlayer. Up removes the clone
 * and, if the target has a Players component, applies the potion, takes one from PotionManager's
 * stored count and closes the bag.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Holoville.HOTween;

public class PotionButton : MonoBehaviour {
	//这里不可以使用静态的变量
	
	public PotionType _type;

	Transform potionTip;
	GameObject tipObj;
	Camera thisCamera;
	public GameObject targetPlayer;//选择要使用的目标

	public int hpCount;

	Text count;
	EffectManager effectManager;

	public string info;
	public List<PotionLocalization> localizations;

	bool isDraging;


	void Awake()
	{
		effectManager = GameObject.Find ("EffectManager").GetComponent<EffectManager> ();

		potionTip = GameObject.Find ("PotionTip").transform;

		thisCamera = GetComponentInParent<Camera> ();

		count = GetComponentInChildren<Text>();
		// Counts are read from PlayerPrefs through PotionManager, so this shows saved stock, for
		// example "x3".
		count.text = "x" + PotionManager.GetPotionCount (_type).ToString ();



		if (PotionManager.GetPotionCount (_type) <= 0) {
			GetComponent<Image> ().color = Color.gray;
			count.color = Color.gray;
		}



		// Each matching language overwrites info, so the last matching entry wins; with no match,
		// info keeps its inspector value.
		for (int i = 0; i < localizations.Count; i++) {
			if(Application.systemLanguage == localizations[i].language && !SlashTools.cancelLocalization)
			{
				info=localizations[i].potionInfo;
			}
		}
	}

	public void Down ()
	{
		potionTip.localScale = Vector3.one;
		potionTip.position = transform.position;
		potionTip.GetComponentInChildren<Text> ().text = info;

		// The font path is built from the language enum name, but the font is applied only when
		// the language is Chinese.
		var font=Resources.Load<Font>("Font/"+Application.systemLanguage);
		if(font!=null && Application.systemLanguage==SystemLanguage.Chinese && !SlashTools.cancelLocalization)
		{
			potionTip.GetComponentInChildren<Text> ().font=font;
		}


		Manager.Level.OnShowPotionTip ();



	}

	public void Up ()
	{
		potionTip.localScale = Vector3.zero;
		Destroy (tipObj);
		isDraging = false;

		if (targetPlayer != null) {
			Players p=targetPlayer.GetComponent<Players>();
			if(p!=null)
			{
				if(_type == PotionType.HpPotion_Small ||_type == PotionType.HpPotion_Middle || _type== PotionType.HpPotion_Big)//回血
				{
					if(targetPlayer.tag=="Player")
					{
						// The property starts as an attack and is then retyped to heal, with
						// hpCount as the amount.
						HitProptery hp=new HitProptery(HitType.attack);
						hp.danmage=hpCount;
						hp.type=HitType.heal;

						p.SetHp(hp);
						
						// The arguments are (add, subtract), so this removes one potion.
						PotionManager.SetPotionCount(_type , 0, 1);
					}
				}

				if(_type==PotionType.SpPotion && targetPlayer.tag=="Player")
				{
					p.SetSp(true,(int)p.player.hpMax);
					effectManager.SpawnEffect(EffectsType.SpPotionEffect,p.targetPos(),false,null);
					PotionManager.SetPotionCount(_type , 0, 1);

					Manager.Level.OnUseSpPotion();
				}

				// Unlike the other branches, Cross checks no tag and acts only on a target whose
				// hp is 0 or below.
				if(_type==PotionType.Cross && p.player.hp<=0)
				{
					p.SaveMe();
					
					PotionManager.SetPotionCount(_type , 0, 1);
					
					effectManager.SpawnEffect(EffectsType.SmallHeal,p.CenterPos(),false,null);
				}

				// This refresh, the target reset and the bag close run for any target with a
				// Players component, even when no branch used a potion.
				count.text = "x" + PotionManager.GetPotionCount (_type).ToString ();

				targetPlayer = null;
				
				Manager.Level.OnOpenPotionBag(false);
			}
		}

		
	}

	public void Drag()
	{
		if (PotionManager.GetPotionCount (_type) > 0) {

			if(!isDraging)
			{
				AudioManager.OnAudioPlay("PotionDrag",1,1);
				isDraging=true;
			}

			// A scale of exactly 1 means Down opened the tip and this drag has no clone yet;
			// hiding the tip here makes sure only one clone is made per drag.
			if(potionTip.localScale.x==1)
			{
				GameObject obj = Instantiate (gameObject, transform.position, Quaternion.identity) as GameObject;
				tipObj = obj;
				potionTip.localScale = Vector3.zero;

				tipObj.transform.SetParent(transform.parent);
				tipObj.transform.localScale=Vector3.one;

				tipObj.transform.GetChild(0).gameObject.SetActive(false);
			}

			
			Vector3 point = thisCamera.ScreenToWorldPoint(Input.mousePosition);
			tipObj.transform.position = point;

			// A ray with a zero direction only tests the point under the cursor; over empty space
			// the target is cleared, so releasing there uses nothing.
			var hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (hit.collider != null) {
				Debug.Log (hit.collider.gameObject.name);
				targetPlayer = hit.collider.gameObject;
			} else {
				targetPlayer = null;
			}
		} 
		else {
			potionTip.localScale = Vector3.zero;
		}
	}
}
