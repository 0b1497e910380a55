/*
 * Gives each object tagged Player its own new HitProptery with the hit's type, danmage, crit flag
 * and effect type through SetHp, then destroys the wave one second later.
 */
using UnityEngine;

//冲击波，打中所有角色
public class ShockWave : MonoBehaviour
{
    public void Play(HitProptery hit)
    {
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            HitProptery playerHit = new HitProptery(hit.type);
            playerHit.danmage = hit.danmage;
            playerHit.isCrit = hit.isCrit;
            playerHit.effectType = hit.effectType;
            player.GetComponent<Players>().SetHp(playerHit);
        }
        Destroy(gameObject, 1f);
    }
}
