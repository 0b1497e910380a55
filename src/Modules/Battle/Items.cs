/*
 * Drop left by an enemy: while enabled it listens for victory, and on the autoPickItem victory it
 * adds its value to this run's tally in Manager and to the saved balance in PlayerData, then
 * destroys itself.
 */
using UnityEngine;

//敌人掉落的金币、金币袋、技能石、钥匙：胜利时自动拾取
public class Items : MonoBehaviour
{
    public ResourceType type;
    public int value = 1;

    void OnEnable()
    {
        Manager.Level._victroy += Handle_victroy;
    }

    void Handle_victroy(victroyType victroy)
    {
        // Other victory types leave the drop in place.
        if (victroy != victroyType.autoPickItem)
            return;
        // A type not listed adds nothing but is still destroyed.
        switch (type)
        {
            case ResourceType.Coins:
                Manager.coins += value;
                PlayerData.SaveCoins(value);
                break;
            case ResourceType.SkillStone:
                Manager.skillStones += value;
                PlayerData.SaveSkillStone(value);
                break;
            case ResourceType.Keys:
                Manager.keys += value;
                PlayerData.SaveKeys(value);
                break;
        }
        // Destroying disables the object, so OnDisable removes the handler.
        Destroy(gameObject);
    }

    void OnDisable()
    {
        Manager.Level._victroy -= Handle_victroy;
    }
}
