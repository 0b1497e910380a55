/*
 * Exchange button that spends a fixed number of keys for coins or skill stones, chosen by _type,
 * then plays the shared purchase effect and sound. With too few keys it shows a not-enough-keys
 * tip instead.
 */
using UnityEngine;

public class StoreKeySwitchButton : MonoBehaviour
{
    public enum type
    {
        coins, skillStones
    };
    public type _type;

    public int keys;
    public int receive;

    public void Click()
    {
        // A balance equal to the cost is enough: with 10 keys and keys set to 10, the exchange
        // runs and leaves 0.
        if (PlayerData.MyKeys >= keys)
        {
            PlayerData.SaveKeys(0, keys);
            switch (_type)
            {
                case type.coins:
                    PlayerData.SaveCoins(receive, 0);
                    break;
                case type.skillStones:
                    PlayerData.SaveSkillStone(receive, 0);
                    break;
                default:
                    break;
            }
            var effect = GameObject.Find("PurchaseEffect").GetComponent<ParticleSystem>();
            // Places the scene object named PurchaseEffect at the parent's x and y, keeping its
            // own z.
            effect.transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y, effect.transform.position.z);
            effect.Play();
            AudioManager.OnAudioPlay("Purchase", 1f, 2f);
        }
        else
        {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughKeys);
        }
    }
}
