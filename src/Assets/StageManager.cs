/*
 * Places map markers for boss fire and the current-level tip as children of this object and tracks
 * them in a list. When the difficulty panel is closed the markers are destroyed and the list
 * emptied, leaving the level buttons to spawn them again.
 */
using UnityEngine;
using System.Collections.Generic;

//关卡地图：Boss火焰和当前关卡提示（切换难度时清除，由关卡按钮重新生成）
public class StageManager : MonoBehaviour
{
    public GameObject bossFire;
    public GameObject activateTip;
    List<GameObject> markers = new List<GameObject>();

    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    void Handle_difficulty(bool isOpen)
    {
        // Only closing (false) clears the markers; opening keeps them.
        if (!isOpen)
        {
            foreach (GameObject marker in markers)
            {
                Destroy(marker);
            }
            markers.Clear();
        }
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }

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
        // Parented under the map with the world position kept, so the marker stays where it was
        // spawned.
        item.transform.SetParent(transform);
        // Tracked so Handle_difficulty can destroy it later.
        markers.Add(item);
    }
}
