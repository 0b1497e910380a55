using UnityEngine;

//关卡地图：Boss火焰和当前关卡提示
public class StageManager : MonoBehaviour
{
    public GameObject bossFire;
    public GameObject activateTip;

    public void SpawnBossFire(Vector3 pos)
    {
        Spawn(bossFire, pos);
    }

    public void SpawnActivateTip(Vector3 pos)
    {
        Spawn(activateTip, pos);
    }

    void Spawn(GameObject prefab, Vector3 pos)
    {
        GameObject item = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        item.transform.SetParent(transform);
    }
}
