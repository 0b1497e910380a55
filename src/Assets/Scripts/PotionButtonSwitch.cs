/*
 * Greys out and disables the potion bag button except during the player's turn with auto-fight
 * off. It also stays greyed on level 0 and in arena levels. It follows the turn and auto-fight
 * events raised by Manager.Level while enabled and opens the bag when clicked.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;
using Holoville.HOTween.Core;

/// <summary>
/// 药剂按钮的切换
/// </summary>
public class PotionButtonSwitch : MonoBehaviour {
	
	Vector3 startPos;
	bool isAutoFight;
	bool isPlayerTrun;
	Image image;
	Button thisButton;

	void Awake()
	{
		image = GetComponent<Image> ();
		thisButton = GetComponent<Button> ();

		if (Manager.TargetLevel == 0) {
			HideButton ();
		}
	}

	void Start () {
		startPos = transform.position;

		if (Manager.levelInfo.levelType == LevelInfos.LevelType.Arena) {
			HideButton();
		}
	}
	

	void OnEnable()
	{
		// These subscriptions are removed in OnDisable, so a disabled button ignores turn changes.
		Manager.Level._enemyTrun+= Handle_enemyTrun;
		Manager.Level._playerTrun+=Handle_playerTrun;
		Manager.Level._autoFight+=Handle_autoFight;
	}

	void Handle_autoFight (bool isAuto)
	{
		isAutoFight = isAuto;
		
		if (isAuto) {
			HideButton();
		} else {
			// isPlayerTrun is remembered so that turning auto-fight off partway through a player
			// turn shows the button again at once.
			if(isPlayerTrun)
			{
				ShowButton();
			}
		}
	}
	
	void Handle_playerTrun ()
	{
		
		// startPos is zero until Start runs, so a player-turn event that arrives before Start does
		// not show the button.
		if (!isAutoFight && startPos.x!=0) {
			ShowButton ();
		}
		isPlayerTrun = true;
		
	}
	
	void Handle_enemyTrun ()
	{
		if (!isAutoFight) {
			HideButton ();
		}
		isPlayerTrun = false;
	}

	void ShowButton()
	{
		if (Manager.levelInfo.levelType != LevelInfos.LevelType.Arena) {
			image.color = Color.white;
			thisButton.enabled = true;
		}
		
	}
	
	void HideButton()
	{
		// Hidden means half transparent and not clickable, not removed.
		image.color = new Color (1, 1, 1, 0.5f);
		thisButton.enabled = false;
	}

	public void OpenButton()
	{
		Manager.Level.OnOpenPotionBag(true);
	}

	void OnDisable()
	{
		Manager.Level._enemyTrun-= Handle_enemyTrun;
		Manager.Level._playerTrun-=Handle_playerTrun;
		Manager.Level._autoFight-=Handle_autoFight;
	}
}
