/*
 * Holds the state of one run and a static event hub for the level flow. Rewards picked up this run
 * are tallied here while PlayerData saves them; SetTotalFloor starts a run by zeroing those
 * tallies and the floor counter. OnMoveNextFloor advances the floor and then starts the player's
 * turn, and OnShowNextFloorButton chooses between victory and the next-floor door from floor and
 * totalFloor. Each On method raises its event only if something is subscribed, so raising with no
 * subscribers does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

//一局游戏的数据和关卡事件
public static class Manager
{
    //当前选择的关卡和难度（选择前也不为空）
    public static LevelInfos levelInfo = new LevelInfos();
    public static int levelId;

    //本局获得的经验、金币、技能石、钥匙
    public static int exp;
    public static int coins;
    public static int skillStones;
    public static int keys;
    public static float expAddSpeed = 100;
    /// <summary>
    /// Read from the saved flag once, when Manager is first used; PurchaseMoreExp and ClearExpMult
    /// set it directly afterwards.
    /// </summary>
    public static float ExpMult = PlayerData.HasPurchaseMoreEXP() ? 1 : 0;

    public static bool hasPlayerLevelUp;
    public static bool isOpenBox;

    /// <summary>
    /// Zero-based index of the current floor; totalFloor is the floor count of the run.
    /// </summary>
    static int floor;
    static int totalFloor;

    //下一个要打的关卡（按已通关的普通难度关卡）
    public static int TargetLevel
    {
        get
        {
            // Counts up from 0 to the first uncleared level: with 0, 1 and 2 cleared the result is
            // 3; if 1 is not cleared the result is 1 even when 2 is.
            int level = 0;
            while (PlayerData.HasClearLevel(level)) level++;
            return level;
        }
    }

    public static bool hasExpMult()
    {
        return ExpMult > 0;
    }

    public static void ClearExpMult()
    {
        ExpMult = 0;
    }

    public static void AddExp(int value)
    {
        exp += value;
    }

    /// <summary>
    /// Matches by GameObject name, so the list may hold several objects or none.
    /// </summary>
    public static List<GameObject> players(string name)
    {
        List<GameObject> list = new List<GameObject>();
        foreach (Players player in Object.FindObjectsOfType<Players>())
        {
            if (player.gameObject.name == name)
            {
                list.Add(player.gameObject);
            }
        }
        return list;
    }

    //设置总层数，新的一局从第一层开始
    public static void SetTotalFloor(int count)
    {
        // Must be called when a run starts; otherwise floor and reward tallies carry over from the
        // previous run.
        totalFloor = count;
        floor = 0;
        exp = coins = skillStones = keys = 0;
        hasPlayerLevelUp = false;
        isOpenBox = false;
    }

    /// <summary>
    /// Events of the battle level; handlers run synchronously in subscription order.
    /// </summary>
    public static class Level
    {
        public delegate void PlayerTrunHandler();
        public static event PlayerTrunHandler _playerTrun;
        public static void OnPlayerTrun()
        {
            if (_playerTrun != null) _playerTrun();
        }

        public delegate void EnemyTrunHandler();
        public static event EnemyTrunHandler _enemyTrun;
        public static void OnEnemyTrun()
        {
            if (_enemyTrun != null) _enemyTrun();
        }

        public delegate void MoveNextFloorHandler(int id);
        public static event MoveNextFloorHandler moveNextFloor;
        public static void OnMoveNextFloor()
        {
            // The floor is increased before handlers run, so they receive the new index, 1 on the
            // first move.
            floor++;
            if (moveNextFloor != null) moveNextFloor(floor);
            // The player's turn begins only after the floor handlers have run.
            OnPlayerTrun();
        }

        public delegate void DestroyDeadEnemysHandler();
        public static event DestroyDeadEnemysHandler _destroyDeadEnemy;
        public static void OnDestroyDeadEnemy()
        {
            if (_destroyDeadEnemy != null) _destroyDeadEnemy();
        }

        public delegate void SpawnEnemyComplate();
        public static event SpawnEnemyComplate _spawnEnemyComplate;
        public static void OnSpawnEnemyComplate()
        {
            if (_spawnEnemyComplate != null) _spawnEnemyComplate();
        }

        public delegate void VictroyHandler(victroyType type);
        public static event VictroyHandler _victroy;
        public static void OnVictroy(victroyType type)
        {
            if (_victroy != null) _victroy(type);
        }

        public delegate void GameOverHandler();
        public static event GameOverHandler _gameOver;
        public static void OnGameOver()
        {
            if (_gameOver != null) _gameOver();
        }

        public delegate void AutoFightHandler(bool isAuto);
        public static event AutoFightHandler _autoFight;
        public static void OnAutoFight(bool isAuto)
        {
            if (_autoFight != null) _autoFight(isAuto);
        }

        //最后一层打完就胜利，否则显示下一层的门
        public delegate void ShowNextFloorButtonHandler();
        public static event ShowNextFloorButtonHandler _showNextFloorButton;
        public static void OnShowNextFloorButton()
        {
            // With totalFloor 3, floors 0 and 1 show the door and floor 2 ends in victory; with 0
            // or 1 floors, victory comes on floor 0.
            if (floor >= totalFloor - 1)
            {
                // The victory path does not raise _showNextFloorButton.
                OnVictroy(victroyType.victroy);
            }
            else if (_showNextFloorButton != null) _showNextFloorButton();
        }

        public delegate void OpenChestHandler();
        public static event OpenChestHandler _openChest;
        public static void OnOpenChest()
        {
            if (_openChest != null) _openChest();
        }

        public delegate void ShowChestFinishedHandler();
        public static event ShowChestFinishedHandler _showChestFinished;
        public static void OnShowChestFinished()
        {
            if (_showChestFinished != null) _showChestFinished();
        }

        public delegate void ShowVictroyButtonFinishedHandler();
        public static event ShowVictroyButtonFinishedHandler _showVictroyButtonFinished;
        public static void OnShowVictroyButtonFinished()
        {
            if (_showVictroyButtonFinished != null) _showVictroyButtonFinished();
        }

        public delegate void OpenPotionBagHandler(bool isOpen);
        public static event OpenPotionBagHandler _openPotionBag;
        public static void OnOpenPotionBag(bool isOpen)
        {
            if (_openPotionBag != null) _openPotionBag(isOpen);
        }

        public delegate void ShowPotionTipHandler();
        public static event ShowPotionTipHandler _showPotionTip;
        public static void OnShowPotionTip()
        {
            if (_showPotionTip != null) _showPotionTip();
        }

        public delegate void UseSpPotionHandler();
        public static event UseSpPotionHandler _useSpPotion;
        public static void OnUseSpPotion()
        {
            if (_useSpPotion != null) _useSpPotion();
        }

        public delegate void ShowPlayerInfoHandler(CharacterLocalization localization, Characters character, PlayerProptery player, Vector3 pos);
        public static event ShowPlayerInfoHandler _showPlayerInfo;
        public static void OnShowPlayerInfo(CharacterLocalization localization, Characters character, PlayerProptery player, Vector3 pos)
        {
            if (_showPlayerInfo != null) _showPlayerInfo(localization, character, player, pos);
        }

        public delegate void ShowEnemyInfoHandler(CharacterLocalization localization, Enemys enemy, Vector3 pos);
        public static event ShowEnemyInfoHandler _showEnemyInfo;
        public static void OnShowEnemyInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos)
        {
            if (_showEnemyInfo != null) _showEnemyInfo(localization, enemy, pos);
        }

        public delegate void ShowEnemySmallInfoHandler(CharacterLocalization localization, Enemys enemy, Vector3 pos, bool isFinished);
        public static event ShowEnemySmallInfoHandler _showEnemySmallInfo;
        public static void OnShowEnemySmallInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos, bool isFinished)
        {
            if (_showEnemySmallInfo != null) _showEnemySmallInfo(localization, enemy, pos, isFinished);
        }

        public delegate void ExtraSkillFinishedHandler();
        public static event ExtraSkillFinishedHandler _extraSkillFinished;
        public static void OnExtraSkillFinished()
        {
            if (_extraSkillFinished != null) _extraSkillFinished();
        }
    }

    /// <summary>
    /// Events of skill use in battle.
    /// </summary>
    public static class Skills
    {
        /// <summary>
        /// player is optional and passed on as null when left out.
        /// </summary>
        public delegate void TouchPlayerHandler(Characters character, PlayerProptery player = null);
        public static event TouchPlayerHandler _touchPlayer;
        public static void OnTouchPlayer(Characters character, PlayerProptery player = null)
        {
            if (_touchPlayer != null) _touchPlayer(character, player);
        }

        public delegate void UseSkillHandler();
        public static event UseSkillHandler _useSkill;
        public static void OnUseSkill()
        {
            if (_useSkill != null) _useSkill();
        }
    }
}
