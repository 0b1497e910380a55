/*
 * Shows the team combat power and opens the leaderboard from the menu. While enabled it redraws
 * the power label on CombatPowerManager's refresh event and reacts to MenuManager's
 * player-selector event. When the selector opens, the panel slides in from 10 units to the left
 * and swaps the rank label for a loading icon. It hides itself instead when TargetLevel is below 5
 * or the game runs as the macOS standalone player.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
public class CombatGroup : MonoBehaviour
{
    public Text combatPowerText;
    public Text leaderText;
    public Text rankCountText;
    public GameObject loadingIcon;

    void OnEnable()
    {
        CombatPowerManager._refreshCombatPower += Handle_refreshCombatPower;
        MenuManager._playerSelector += Handle_playerSelector;
    }

    void Handle_playerSelector(bool isOpen)
    {
        if (isOpen)
        {
            if (Manager.TargetLevel >= 5 && Application.platform != RuntimePlatform.OSXPlayer)
            {
                //位置动画
                HOTween.Kill(transform);
                Vector3 originalPos = transform.position - new Vector3(10, 0, 0);
                Vector3 targetPos = transform.position;
                transform.position = originalPos;
                HOTween.To(transform, 0.35f, new TweenParms().Prop("position", targetPos).Ease(EaseType.EaseOutSine));
                //更新排名
                loadingIcon.gameObject.SetActive(true);
                rankCountText.gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
    void Handle_refreshCombatPower()
    {
        combatPowerText.text = CombatPowerManager.GetCombatPower().ToString();
    }

    void OnDisable()
    {
        CombatPowerManager._refreshCombatPower -= Handle_refreshCombatPower;
        MenuManager._playerSelector -= Handle_playerSelector;
    }

    public void OpenLeaderBoard()
    {
        MyGameCenter.ShowLeaderboard();
    }
}
