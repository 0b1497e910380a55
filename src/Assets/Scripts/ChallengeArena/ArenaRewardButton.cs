/*
 * Exchanges arena points for one reward. On enable it fills the price and count labels and finds
 * the shared ArenaPurchaseEffect particle system by name. On click it checks the point balance,
 * grants coins, skill stones or the gear named after rewardGear, deducts arenaPoints and plays the
 * effect at this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaRewardButton : MonoBehaviour
{
    public enum type
    {
        Coins,
        SkillStones,
        Gear
    }
    public type _type;
    public int arenaPoints;
    public int rewardCount;
    public GameObject rewardGear;
    public Text rewardCountText;
    public Text arenaPointsText;
    private ParticleSystem arenaPurchaseEffect;

    void OnEnable()
    {
        // rewardCountText may be left unassigned, but arenaPointsText is used without a check.
        if (rewardCountText)
        {
            rewardCountText.text = "x" + rewardCount.ToString();
        }
        arenaPointsText.text = arenaPoints.ToString();
        // GameObject.Find runs on every enable and needs an active object with exactly this name;
        // otherwise GetComponent is called on null and throws.
        arenaPurchaseEffect = GameObject.Find("ArenaPurchaseEffect").GetComponent<ParticleSystem>();
    }

    //按钮被按下,兑换奖励
    public void ButtonClick()
    {
        if (PlayerData.GetArenaPoints() >= arenaPoints)
        {
            switch (_type)
            {
                case type.Coins:
                    PlayerData.SaveCoins(rewardCount, 0);
                    break;
                case type.Gear:
                    InvertroyManager.AddItem(rewardGear.name, false);
                    break;
                case type.SkillStones:
                    PlayerData.SaveSkillStone(rewardCount, 0);
                    break;
            }
            //展示特效,扣除竞技场积分
            PlayerData.SetArenaPoints(0, arenaPoints);
            // Only x and y follow the button; the effect keeps its own z depth.
            arenaPurchaseEffect.transform.position = new Vector3(transform.position.x, transform.position.y, arenaPurchaseEffect.transform.position.z);
            arenaPurchaseEffect.Play();
            AudioManager.OnAudioPlay("Purchase", 1f, 2f, false);
        }
        else
        {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughArenaPoints);
        }
    }
}
