/*
 * Spawns one level's enemies floor by floor from floorSet, placing the i-th prefab of a floor at
 * the i-th spawn point below this object. Awake finds the manager object for the level type and
 * reports the floor count; Start hands the spawn points to EnemyManager and spawns floor 0. While
 * enabled, the moveNextFloor event spawns later floors and the _destroyDeadEnemy event clears
 * occupied spawn points.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


[Serializable]
public class EnemyCreartor : MonoBehaviour
{
    /// <summary>
    /// Spawn points: every descendant transform except this one, in hierarchy order.
    /// </summary>
    private List<Transform> rect;

    public List<EnemySetting> floorSet;         //出怪表
    private Transform enemyManager;

    private void Awake()
    {
        // Arena levels use the object named ArenaManager, others EnemyManager; if the named object
        // is absent, Awake throws on .transform.
        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Arena)
        {
            enemyManager = GameObject.Find("ArenaManager").transform;
        }else
        {
            enemyManager = GameObject.Find("EnemyManager").transform;
        }
        
        Manager.SetTotalFloor(floorSet.Count);//设置总层数
    }

    private void Start()
    {
        rect = GetRects();
        enemyManager.GetComponent<EnemyManager>().enemyPos = rect;
        // Floor 0 is spawned here; later floors arrive through HandlemoveNextFloor with their
        // floor index.
        SpawnEnemys(0);
    }
    private void OnEnable()
    {
        Manager.Level.moveNextFloor += new Manager.Level.MoveNextFloorHandler(HandlemoveNextFloor);
        Manager.Level._destroyDeadEnemy += new Manager.Level.DestroyDeadEnemysHandler(Handle_destroyDeadEnemy);
    }

    private void Handle_destroyDeadEnemy()
    {
        DestroyDeadEnemys();
    }

    //进入下一层
    private void HandlemoveNextFloor(int id)
    {
        SpawnEnemys(id);
    }

    private void OnDisable()
    {
        Manager.Level.moveNextFloor -= new Manager.Level.MoveNextFloorHandler(HandlemoveNextFloor);
        Manager.Level._destroyDeadEnemy -= new Manager.Level.DestroyDeadEnemysHandler(Handle_destroyDeadEnemy);
    }

    //生成怪物
    private void SpawnEnemys(int floor)
    {
        //开始清除屏幕的敌人
        GameObject enemyRoots = GameObject.Find("EnemyRoot");
        // Any object named EnemyRoot is removed before each floor spawns.
        if (enemyRoots)
        {
            Destroy(enemyRoots.gameObject);
        }

        EnemyCreartor floorEnemyCreartor = GetComponentInChildren<EnemyCreartor>();

        // Entry i of a floor goes to spawn point i, so a floor may list no more enemies than there
        // are spawn points. Null entries leave their point empty but still count toward the
        // completion check.
        for (int i = 0; i < floorEnemyCreartor.floorSet[floor].enemys.Count; i++)
        {
            GameObject enemy = floorSet[floor].enemys[i];
            if (enemy)
            {
                GameObject instance = Instantiate(enemy, rect[i].position, Quaternion.identity) as GameObject;
                instance.transform.SetParent(rect[i].transform);
                enemyManager.GetComponent<EnemyManager>().enemys.Add(instance.gameObject);
            }
            // Completion is raised after the last entry, so a floor with an empty list never
            // raises it.
            if (i == floorEnemyCreartor.floorSet[floor].enemys.Count-1)
            {
                Manager.Level.OnSpawnEnemyComplate();
            }
        }
        
    }
    
    //清除怪物
    private void DestroyDeadEnemys()
    {
        for (int i = 0; i < rect.Count; i++)
        {
            if (rect[i].childCount > 0)
            {
                // Only the first child of each occupied spawn point is destroyed.
                Destroy(rect[i].GetChild(0).gameObject);
            }
        }
    }
    private List<Transform> GetRects()
    {
        List<Transform> r = new List<Transform>();
        Transform[] components = GetComponentsInChildren<Transform>();
        foreach (Transform i in components)
        {
            if (i != transform)
            {
                r.Add(i);
            }
        }
        return r;
    }
}
[Serializable]
public class EnemySetting
{
    /// <summary>
    /// 敌人组的名字
    /// </summary>
    public string name;
    /// <summary>
    /// 敌人组
    /// </summary>
    public List<GameObject> enemys;
}
