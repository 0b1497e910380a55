/*
 * Tracks the enemies on the field and runs their side of the turn order. Awake disables the
 * instance whose _type does not match the level type and activates the EnemyCreartor child picked
 * by Manager.levelId. On each enemy turn it gathers every object tagged Enemy, moves the unfrozen
 * ones into enemyActivates and lets the first one act; with none active, the turn goes to the pet
 * if one is set and otherwise to the player. Update shows the next-floor button once enemys is
 * empty after a spawn completes, and nextSwitch keeps it to once per floor.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public type _type;
    private List<Transform> rect;

    /// <summary>
    /// Every enemy object gathered so far; Update treats an empty list as a cleared floor.
    /// </summary>
    public List<GameObject> enemys;
    /// <summary>
    /// Enemies allowed to act, filled by GetEnemys and taken from index 0.
    /// </summary>
    public List<GameObject> enemyActivates;
    /// <summary>
    /// Guard for the next-floor button: true blocks it; it is cleared when a floor finishes
    /// spawning and set again once the button is shown.
    /// </summary>
    public bool nextSwitch;
    public List<EnemyCreartor> levels;
    public List<Transform> enemyPos;

    /// <summary>
    /// 敌人管理系统的类型，分为 1 ：任务系统 2：竞技场
    /// </summary>
    public enum type
    {
        Normal,
        Arena
    }
    private void Awake()
    {
        switch (_type)
        {
            case type.Normal:
                if(Manager.levelInfo.levelType == LevelInfos.LevelType.Arena)
                {
                    gameObject.SetActive(false);
                }
                break;
            case type.Arena:
                if (Manager.levelInfo.levelType != LevelInfos.LevelType.Arena)
                {
                    gameObject.SetActive(false);
                }
                break;
        }
        // Starts true so the button cannot appear before the first spawn completes.
        nextSwitch = true;
        GetLevels();        
    }

    private void Start()
    {
        GetEnemys(); 
    }

    private void OnEnable()
    {
        Manager.Level._playerTrun += new Manager.Level.PlayerTrunHandler(Handle_playerTrun);
        Manager.Level._enemyTrun += new Manager.Level.EnemyTrunHandler(Handle_enemyTrun);
        Manager.Level.moveNextFloor += new Manager.Level.MoveNextFloorHandler(OnMoveNextFloor);
        Manager.Level._spawnEnemyComplate += new Manager.Level.SpawnEnemyComplate(Handle_spawnEnemyComplate);
    }

    private void Handle_spawnEnemyComplate()
    {
        nextSwitch = false;
    }

    private void Handle_playerTrun()
    {
        
    }


    //敌人队伍发现玩家所作的动作
    private void Handle_enemyTrun()
    {        
        GetEnemys();
        if(enemyActivates.Count > 0) {
            OnEnemyFight();
        }
        else if (PetsManager.GetTargetPet() == PetsType.None)
            Manager.Level.OnPlayerTrun();
        else
            PetsManager.OnPetTurn();
    }

    private void OnMoveNextFloor(int id)
    {
    }

    private void OnDisable()
    {
        Manager.Level._enemyTrun -= new Manager.Level.EnemyTrunHandler(Handle_enemyTrun);
        Manager.Level._playerTrun -= new Manager.Level.PlayerTrunHandler(Handle_playerTrun);
        Manager.Level.moveNextFloor -= new Manager.Level.MoveNextFloorHandler(OnMoveNextFloor);
        Manager.Level._spawnEnemyComplate -= new Manager.Level.SpawnEnemyComplate(Handle_spawnEnemyComplate);
    }


    private void Update()
    {
        if(enemys.Count <= 0 && !nextSwitch) { Manager.Level.OnShowNextFloorButton(); nextSwitch = true; }
    }

    private void GetLevels()
    {
        EnemyCreartor[] allLevels = GetComponentsInChildren<EnemyCreartor>(true);
        // Only the child at index Manager.levelId is activated; an out-of-range id activates none.
        if(allLevels.Length> Manager.levelId)
        allLevels[Manager.levelId].gameObject.SetActive(true);       
    }

    private void GetEnemys()
    {
        // Tagged objects are added once each; Contains prevents duplicates across turns.
        GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject i in enemy)
        {
            if (!enemys.Contains(i.gameObject))
            {
                enemys.Add(i.gameObject);
            }
        }

        for (int i = 0; i < enemys.Count; i++)
        {
            Enemys _enemy = enemys[i].GetComponent<Enemys>();
            // Frozen enemies are not added this turn and are unfrozen after the frame ends, so
            // they can be added on a later turn.
            if (_enemy.isFrozen == false)
            {
                if (!enemyActivates.Contains(enemys[i]))
                {
                    enemyActivates.Add(enemys[i]);
                }                
            }
            else
            {
                StartCoroutine(ResetFrozen(_enemy));
            }
        }
    }

    private IEnumerator ResetFrozen(Enemys enemy)
    {
        yield return new WaitForEndOfFrame();
        enemy.isFrozen = false;
    }

    //由游戏控制者管理的敌人的行动！
    public void OnEnemyFight()
    {
        if (enemyActivates.Count > 0)
        {
            // Only the first active enemy acts per call; an entry without an Enemys component is
            // removed from both lists instead.
            Enemys _enemy = enemyActivates[0].GetComponent<Enemys>();
            if (_enemy)
            {
                _enemy.Action();
            }
            else
            {
                enemys.Remove(enemyActivates[0]);
                enemyActivates.Remove(enemyActivates[0]);
            }
        }
    }
    public void SpawnEnemyInAction(GameObject enemy, int count)
    {
        // Fills up to count spawn points in order, using empty points or points holding a dead
        // enemy, which is destroyed after its replacement is created. Any count left when the
        // points run out is dropped, and a point whose child has no Enemys component throws on
        // isDead.
        for(int i = 0; i < enemyPos.Count; i++)
        {
            if(count > 0)
            {
                if(enemyPos[i].childCount == 0)
                {
                    SpawnEnemy(enemy, i);
                    count -= 1;
                }else
                {
                    Enemys dieEnemy = enemyPos[i].GetComponentInChildren<Enemys>();
                    if (dieEnemy.isDead)
                    {
                        SpawnEnemy(enemy, i);
                        count -= 1;
                        Destroy(dieEnemy.gameObject);
                    }
                }
            }
        }
    }

    public void SpawnEnemy(GameObject enemy,int id)
    {
        // New instances are parented to the spawn point but not added to enemys here; GetEnemys
        // picks them up if they are tagged Enemy.
        GameObject instance = Instantiate(enemy, enemyPos[id].position, Quaternion.identity) as GameObject;
        instance.transform.SetParent(enemyPos[id]);
    }
}
