/*
 * Slides the in-battle potion bag panel in and out and stores potion counts in PlayerPrefs. The
 * panel opens on the level's open-bag event and moves back to its start position when the bag is
 * closed or a turn changes, then hides its contents once that tween ends. Static events tell the
 * shop and the upgrade panel when to open or close, and the static count methods are used by the
 * potion buttons and the shop.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class PotionManager : MonoBehaviour {

	Vector3 startPos;
	public GameObject group;

	Image thisImage;

	void Awake()
	{
		// The panel starts with its contents and background hidden until the bag is opened.
		group.SetActive (false);

		thisImage = GetComponent<Image> ();
		thisImage.enabled = false;
	}

	void Start()
	{
		startPos = transform.position;
	}

	void OnEnable()
	{
		Manager.Level._openPotionBag += Handle_openPotionBag;
		Manager.Level._enemyTrun+=Handle_enemyTrun;
		Manager.Level._playerTrun+=Handle_playerTrun;
	}

	void Handle_playerTrun ()
	{
		// startPos is still zero before Start, so a player-turn event that early would slide the
		// panel to the origin; this check skips it.
		if(startPos.x!=0)
		{
			HOTween.To (transform, 0.25f, new TweenParms ().Prop ("position", startPos).Ease (EaseType.EaseInSine).OnStepComplete (DisableGroup));
		}
	}

	void Handle_enemyTrun ()
	{
		HOTween.To (transform, 0.25f, new TweenParms ().Prop ("position", startPos).Ease (EaseType.EaseInSine).OnStepComplete (DisableGroup));
	}

	void Handle_openPotionBag (bool isOpen)
	{
		if (isOpen) {
			group.SetActive (true);
			thisImage.enabled = true;
			float width = GetComponent<RectTransform> ().sizeDelta.x;
			
			// The target is the current local position minus the panel width, so the slide is
			// relative to where the panel is at that moment.
			HOTween.To (transform, 0.25f, new TweenParms ().Prop ("localPosition", transform.localPosition - new Vector3 (width, 0, 0)).Ease (EaseType.EaseOutSine));
			
			
		} else {
			HOTween.To (transform, 0.25f, new TweenParms ().Prop ("position", startPos).Ease (EaseType.EaseInSine).OnStepComplete (DisableGroup));
			
			
		}
	}

	void OnDisable()
	{
		Manager.Level._openPotionBag -= Handle_openPotionBag;
		Manager.Level._enemyTrun-=Handle_enemyTrun;
		Manager.Level._playerTrun-=Handle_playerTrun;
	}

	public void CloseButton()
	{
		Manager.Level.OnOpenPotionBag (false);

		AudioManager.OnAudioPlay("BagClose",1,1);
	}

	void DisableGroup()
	{

		group.SetActive(false);
		thisImage.enabled = false;

	}



	public delegate void OpenPotionShop(bool open);
	/// <summary>
	/// Raising a static event with no subscribers is skipped by the null check.
	/// </summary>
	public static event OpenPotionShop _openPotionShop;
	
	public static void OnOpenPotionShop(bool open)
	{
		if (_openPotionShop != null) {
			_openPotionShop(open);
		}
	}

	public delegate void OpenPotionUpgrade(bool isOpen);
	public static event OpenPotionUpgrade _openPotionUpgrade;

	public static void OnOpenPotionUpgrade(bool isOpen)
	{
		if (_openPotionUpgrade != null) {
			_openPotionUpgrade(isOpen);
		}
	}

	/// <summary>
	/// The stored value becomes stored + adj - sdj, with no clamping. For example, with 3 stored,
	/// (type, 0, 1) gives 2 and (type, 1, 0) gives 4.
	/// </summary>
	public static void SetPotionCount(PotionType type,int adj,int sdj)
	{
		// The key is the enum member's name; a key that has never been saved reads as 0.
		int c = PlayerPrefs.GetInt (type.ToString ());
		c += adj;
		c -= sdj;
		
		PlayerPrefs.SetInt (type.ToString (), c);
	}
	
	public static int GetPotionCount(PotionType type)
	{
		int c = PlayerPrefs.GetInt (type.ToString ());
		return c;
	}


}
