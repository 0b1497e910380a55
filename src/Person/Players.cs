/*
 * Drives one party member both in battle and in the menu. It builds the character's stats and
 * wires up its HP, SP and experience bars, Spine animation and effects, then reacts to level and
 * menu events. In the Level scene the player drags from an active character onto an enemy, an ally
 * or a skill icon. OnMouseDrag fills attackTargets, buffTargets or skillType, and OnMouseUp picks
 * one of them and calls the virtual Attack, AddBuff or Skill. With auto fight on, Action picks a
 * random enemy or the default skill instead. Incoming hits go through SetHp to Dodge or Hurt, and
 * ActionFinished hands the turn to the enemies once no activated player remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine;
public class Players : MonoBehaviour
{
    public Characters character;
    public int baseStr;
    public int baseAgi;
    public int baseMag;
    public int baseSta;
    [HideInInspector]
    public HpSlider hpSlider;
    [HideInInspector]
    public SpSlider spSlider;
    [HideInInspector]
    public ExpSlider expSlider;
    [HideInInspector]
    public Transform switchGroup;
    [HideInInspector]
    public SkeletonAnimation ani;
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public PlayerManager playerManager;
    /// <summary>
    /// Runtime stats built in Init from the base values; the bars and the turn logic read hp, sp,
    /// hpMax and the level from here.
    /// </summary>
    public   PlayerProptery player;
    [HideInInspector]
    public float hpMax;
    [HideInInspector]
    public EffectManager effects;
    /// <summary>
    /// Filled by GetEnemys during auto fight or by dragging onto an enemy, where a manual drag
    /// keeps one entry by overwriting slot 0; emptied in ActionFinished.
    /// </summary>
    public   List<GameObject> attackTargets;
    public   List<GameObject> buffTargets;
    [HideInInspector]
    public Transform activateGlow;
    public SkillType skillType;
    /// <summary>
    /// Share of non-heal damage removed in Hurt, so 0.25 cuts a 100 hit to 75; 0 removes nothing.
    /// </summary>
    public  float shield;
    [HideInInspector]
    public ParticleSystem addBuffEffect;
    [HideInInspector]
    public ParticleSystem targetGreen;
    [HideInInspector]
    public bool isActioning;
    [HideInInspector]
    public bool isStart;
    [HideInInspector]
    public bool isFrozen;
    [HideInInspector]
    public GameObject shadow;
    [HideInInspector]
    public bool isDown;
    void Awake()
    {
        Init();
    }
 
    void Start()
    {
        OnStart();
    }
    /// <summary>
    /// Runs from Awake so references exist before any Start. It needs a SwitchGroup child with
    /// Shadow and TargetGreen, an Effects/AddBuffEffect child, and HP, SP and EXP bars plus an
    /// ActivateAni somewhere among the children. If one is missing, the chained lookup throws.
    /// </summary>
    public virtual void Init()
    {
        //基础属性
        player = new PlayerProptery(character, baseStr, baseAgi, baseMag, baseSta, true);
        //UI属性
        switchGroup = transform.FindChild("SwitchGroup");
        hpSlider = GetComponentInChildren<HpSlider>();
        spSlider = GetComponentInChildren<SpSlider>();
        expSlider = GetComponentInChildren<ExpSlider>();
        expSlider.gameObject.SetActive(false);
        //动画控件
        ani = GetComponentInChildren<SkeletonAnimation>();
        // The managers are looked up only in the Level scene; elsewhere playerManager and effects
        // stay unassigned, so battle methods can't run there.
        if (Application.loadedLevelName == "Level")
        {
            playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
            effects = GameObject.Find("EffectManager").GetComponent<EffectManager>();
        }
        hpMax = player.hp;
        activateGlow = GetComponentInChildren<ActivateAni>().transform;
        activateGlow.gameObject.SetActive(false);
        addBuffEffect = transform.FindChild("Effects").FindChild("AddBuffEffect").GetComponent<ParticleSystem>();
        targetGreen = transform.FindChild("SwitchGroup").FindChild("TargetGreen").GetComponent<ParticleSystem>();
        shadow = switchGroup.FindChild("Shadow").gameObject;
    }
    public virtual void OnStart()
    {
        // Runs after every Awake. It records the home position used by ResetPosition and victory,
        // shows SP as a 0–1 fill (sp 50 gives 0.5) and routes Spine events and animation ends to
        // the virtual handlers.
        startPos = transform.position;
        spSlider.SetValue(player.sp / 100f);
        ani.state.Event += new Spine.AnimationState.EventDelegate(HandleEvent);
        ani.state.End += new Spine.AnimationState.StartEndDelegate(HandleEnd);
        // In the menu the character is shown without its glow or bars.
        if (Application.loadedLevelName == "Menu")
        {
            SetActivate(false);
            hpSlider.gameObject.SetActive(false);
            spSlider.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Empty here; an override receives every animation end on this character's skeleton, and the
    /// handler below every Spine event.
    /// </summary>
    public virtual void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
    }
    public virtual void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

    }
    //自动战斗
    public void Action()
    {
        // Each call picks one random enemy. Below 100 SP it attacks only if an enemy exists and
        // otherwise does nothing; at 100 SP or more it casts the character's default skill as
        // mapped by PlayerData.
        if (playerManager.isAutoFight)
        {
            attackTargets = GetEnemys(true);
            if (player.sp < 100)
            {
                if (attackTargets.Count > 0)
                {
                    Attack();
                }
            }
            else
            {
                skillType = (SkillType)PlayerData.DefaultSkill(character);
                Skill(skillType);
            }
        }
    }
    public virtual void Attack()
    {
        // Base step shared with AddBuff and Skill: leaves the auto-fight queue, hides the glow and
        // marks the character as acting, which blocks input until the next player turn.
        playerManager.autoActivates.Remove(gameObject);
        SetActivate(false);
        isActioning = true;
    }
    public virtual void AddBuff()
    {
        playerManager.autoActivates.Remove(gameObject);
        SetActivate(false);
        isActioning = true;
    }
    public virtual void Skill(SkillType skillType)
    {
        playerManager.autoActivates.Remove(gameObject);
        SetActivate(false);
        isActioning = true;
    }
    //该角色死亡
    public virtual void Dead()
    {
        // Thaws first so the death animation isn't stuck at timeScale 0. Retagging to Dead removes
        // this character from the Player search below, so if it was the last one standing the list
        // is empty and game over follows one second later.
        UnFrozen();
        GetComponent<Collider2D>().tag = "Dead";
        ani.state.SetAnimation(0, "Dead", false);
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        if (players.Length == 0)
        {
            StartCoroutine(GameOver());
        }
    }
    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(1);
        Manager.Level.OnGameOver();
    }
    //复活
    public void SaveMe()
    {
        // Restoring the Player tag puts the character back into every Player search; HP is
        // refilled and the bar set full, while SP is left as it was.
        GetComponent<Collider2D>().tag = "Player";
        player.hp = player.hpMax;
        ani.state.SetAnimation(0, "Victroy", false);
        ani.state.AddAnimation(0, "Idle", true, 0);
        hpSlider.SetValue(1);
    }
    //行动结束
    public void ActionFinished()
    {
        // Re-enables the collider and empties both target lists for the next turn. The enemy turn
        // starts only when enemies remain and this was the last activated player.
        playerManager.playerActivates.Remove(gameObject);
        GetComponent<Collider2D>().enabled = true;
        attackTargets.Clear();
        buffTargets.Clear();

        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        if (enemys.Length > 0 && playerManager.playerActivates.Count == 0)
        {
            Manager.Level.OnEnemyTrun();
        }
    }
    public void CheckNextAutoFight()
    {
        if (playerManager.isAutoFight)
        {
            Manager.Level.OnAutoFight(true);
        }
    }
    //获取敌人 
    public  List<GameObject> GetEnemys(bool isSingle)
    {
        // With isSingle it returns at most one random enemy, or none if there are no enemies;
        // otherwise it returns all of them. Random.Range with ints excludes the upper bound, so
        // the index is valid whenever enemies exist.
        List<GameObject> temp = new List<GameObject>();
        GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
        int random = Random.Range(0, targets.Length);
        if (isSingle)
        {
            if (targets.Length > 0)
            {
                temp.Add(targets[random]);
            }
        }
        else
        {
            foreach (GameObject target in targets)
            {
                temp.Add(target);
            }
        }
        return temp;
    }
    //获取所有玩家
    public List<GameObject> GetPlayers()
    {
        List<GameObject> temp = new List<GameObject>();
        GameObject[] targets = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject target in targets)
        {
            temp.Add(target);
        }
        return temp;
    }
    public void AddBuffs(BuffType type)
    {
        // Spawns the buff effect once on each ally in buffTargets; an empty list spawns nothing.
        for (int i = 0; i < buffTargets.Count; i++)
        {
            effects.AddBuff(type, buffTargets[i].transform);
        }
    }
    //设置受伤
    public virtual void SetHp(HitProptery hit)
    {
        // Heals skip the dodge roll; any other hit may be dodged, as decided by
        // player.HasDodgeWork.
        if (hit.type == HitType.heal)
        {
            Hurt(hit);
        }
        else
        {
            if (player.HasDodgeWork())
            {
                Dodge(hit);
            }
            else
            {
                Hurt(hit);
            }
        }
    }
    //躲闪
    public virtual void Dodge(HitProptery hit)
    {
        // A dodge still shows a floating 0 and the small ground effect but leaves HP and SP
        // untouched; the dodge animation plays only for a living character.
        Vector3 point = targetPos();
        hit.danmage = 0;
        effects.SpawnEnemyHurtText(point, hit);
        if (hit.effectType == HitEffectType.groundHitSmall)
        {
            effects.SpawnHitEffect(hit.effectType, BottomPos());
        }
        if (player.hp > 0)
        {
            ani.state.SetAnimation(0, "Dodge", false);
            ani.state.AddAnimation(0, "Idle", true, 0);
            AudioManager.OnAudioPlay("Slash", 0.5f, 0.5f);
        }
    }
    //受伤
    public virtual void Hurt(HitProptery hit)
    {
        // The shield applies only to non-heal hits, and the removed share is truncated to int: 10
        // damage with shield 0.33 removes 3 and leaves 7.
        if (hit.type != HitType.heal) {
            hit.danmage -= (int)(hit.danmage * shield);
        }
        player.SetHp(hit);
        hpSlider.SetValue(player.hp / player.hpMax);

        Vector3 point = targetPos();
        effects.SpawnEnemyHurtText(point, hit);
        if (hit.effectType == HitEffectType.groundHitSmall)
        {
            effects.SpawnHitEffect(hit.effectType, BottomPos());
        }
        else
        {
            effects.SpawnHitEffect(hit.effectType, targetPos());
        }
        // Only attack hits can kill, play the hurt reaction and charge SP, and the charge uses the
        // damage left after the shield; heals and other types only update HP, text and effect.
        if (hit.type == HitType.attack)
        {
            if (player.hp <= 0)
            {
                Dead();
            }
            else
            {
                ani.state.SetAnimation(0, "Hurt", false);
                ani.state.AddAnimation(0, "Idle", true, 0);
                Transform hurt = transform.FindChild("Hurt");
                if (hurt)
                {
                    hurt.GetComponent<ParticleSystem>().Play();
                }
            }
            SetSp(true, hit.danmage);
        }
        else
        {
            Debug.Log("Healthy");
        }
    }
    public void AttackTargetEnemy()
    {
        // player.Hit is read once per target, so each enemy receives its own hit.
        for (int i = 0; i < attackTargets.Count; i++)
        {
            HitProptery hit = player.Hit;
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
    }
    //行动框显示
    public void SetActivate(bool isActivate)
    {
        activateGlow.gameObject.SetActive(isActivate);
    }
    public void SetSp(bool isHurt = false, int _danmage = 0)
    {
        // player.SetSp works out the gain from isHurt and the damage; the bar shows SP on a 0–100
        // scale.
        player.SetSp(isHurt, _danmage);
        spSlider.SetValue(player.sp / 100f);
    }
    public void ClearSp()
    {
        player.sp = 0;
        spSlider.SetValue(player.sp / 100f);
    }
    public void Frozen()
    {
        // The lookup happens before the new effect is spawned, so only a FrozenEffect child
        // already present is destroyed. A living target has its animation paused and its red and
        // green lowered to 0.8, which leaves it tinted blue.
        Transform frozen = transform.FindChild("FrozenEffect");
        if (player.hp > 0)
        {
            AudioManager.OnAudioPlay("IceFrozen");
            effects.SpawnEffect(EffectsType.FrozenEffect, BottomPos(), true, gameObject);
            ani.timeScale = 0f;
            isFrozen = true;
            ani.skeleton.R = 0.8f;
            ani.skeleton.G = 0.8f;
        }
        if (frozen)
        {
            Destroy(frozen.gameObject);
        }
    }
    public void UnFrozen()
    {
        // Acts only when a FrozenEffect child exists: restores normal animation speed and full red
        // and green, and plays the ice-break sound and effect.
        Transform frozen = transform.FindChild("FrozenEffect");
        if (frozen)
        {
            AudioManager.OnAudioPlay("IceBreak");
            Destroy(frozen.gameObject);
            ani.timeScale = 1;
            effects.SpawnHitEffect(HitEffectType.ice, targetPos());
            ani.skeleton.R = 1f;
            ani.skeleton.G = 1f;
        }
    }
    public void SwitchTargetGreen(bool isShow)
    {
        // Keeps at most one TargetTip child. Showing spawns a green tip three collider widths wide
        // only if none exists, and hiding destroys it if present.
        if (isShow)
        {
            Transform temp = transform.FindChild("TargetTip");
            if (temp == null)
            {
                effects.SpawnTargetTip(Color.green,GetComponent<Collider2D>().bounds.size.x*3, transform, CenterPos());
            }
        }
        else
        {
            Transform temp = transform.FindChild("TargetTip");
            if (temp)
            {
                Destroy(temp.gameObject);
            }
        }
    }
    //攻击的目标位置
    public Vector3 targetPos()
    {
        // Collider bounds centre in x and y, with depth taken from SwitchGroup.
        Vector3 temp = new Vector3(GetComponent<Collider2D>().bounds.center.x, GetComponent<Collider2D>().bounds.center.y, switchGroup.position.z);
        return temp;
    }
    //脚底位置
    public Vector3 BottomPos()
    {
        // Transform position in x and y with SwitchGroup's depth; ground hits, frozen ice and the
        // level-up glow are spawned here.
        Vector3 temp = new Vector3(transform.position.x, transform.position.y, switchGroup.position.z);
        return temp;
    }
    //中间位置
    public Vector3 CenterPos()
    {
        Vector3 temp = new Vector3(GetComponent<Collider2D>().bounds.center.x, GetComponent<Collider2D>().bounds.center.y, switchGroup.position.z);
        return temp;
    }
    public void ResetPosition()
    {
        transform.position = startPos;
    }
    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a disabled character stops receiving level
        // and menu events.
        Manager.Level._showNextFloorButton += Handle_showNextFloorButton;
        Manager.Level._playerTrun += Handle_playerTrun;
        Manager.Level._victroy += Handle_victroy;
        MenuManager._settings += Handle_settings;
        MenuManager._playerSelector += Handle_playerSet;
    }
    void Handle_playerSet(bool isOpen)
    {
        // Only characters under a PlayerCreatorManager refresh their locked look when the player
        // selector event fires.
        PlayerCreatorManager playerCreator = GetComponentInParent<PlayerCreatorManager>();
        if (playerCreator)
        {
            playerUnlockCheck();
        }
    }
    void playerUnlockCheck()
    {
        // A locked character is greyed to half brightness, made unclickable and given a single
        // Locked badge at its centre. An unlocked one loses the badge and gets its full colour and
        // clicks back.
        if (Application.loadedLevelName == "Menu")
        {
            if (!player.IsUnlock())
            {
                ani.skeleton.R = 0.5f;
                ani.skeleton.G = 0.5f;
                ani.skeleton.B = 0.5f;
                GetComponent<Collider2D>().enabled = false;
                Transform locked = transform.FindChild("Locked");
                if (!locked)
                {
                    GameObject _locked = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Locked"));
                    _locked.transform.position = CenterPos();
                    _locked.transform.SetParent(transform);
                    _locked.name = "Locked";
                }
            }
            else
            {
                Transform locked = transform.FindChild("Locked");
                if (locked)
                {
                    Destroy(locked.gameObject);
                }
                ani.skeleton.R = 1f;
                ani.skeleton.G = 1f;
                ani.skeleton.B = 1f;
                GetComponent<Collider2D>().enabled = true;
            }
        }
    }
    void Handle_settings(bool isOpen)
    {
        // Clicks on characters are blocked while settings are open.
        GetComponent<Collider2D>().enabled = !isOpen;
    }

    void Handle_victroy(victroyType type)
    {
        // Every victory stage disables clicks and thaws the character; each branch below applies
        // only to living characters.
        GetComponent<Collider2D>().enabled = false;
        UnFrozen();
        if (type == victroyType.autoPickItem)
        {
            if (player.hp > 0)
            {
                // Running tweens on the position and skeleton are killed before snapping home,
                // fully opaque and unflipped, so an unfinished move or fade can't override the
                // reset.
                HOTween.Kill(transform);
                HOTween.Kill(ani.skeleton);
                transform.position = startPos;
                ani.skeleton.A = 1;
                ani.skeleton.FlipX = false;
                ani.state.SetAnimation(0, "Victroy", false);
                SetActivate(false);
                hpSlider.gameObject.SetActive(false);
                spSlider.gameObject.SetActive(false);
            }
        }
        if (type == victroyType.moveToPos)
        {
            if (player.hp > 0)
            {
                HOTween.Kill(transform);
                ani.state.SetAnimation(0, "Idle", true);
                if (expSlider)
                {
                    expSlider.gameObject.SetActive(true);
                }
            }
        }
        if (type == victroyType.exp)
        {
            if (player.hp > 0)
            {
                if (gameObject.tag == "Player")
                {
                    // Experience is split evenly across characters still tagged Player, then
                    // raised by expMult percent: 300 over 3 players with expMult 20 gives 100 ×
                    // 1.2 = 120.
                    int num = GameObject.FindGameObjectsWithTag("Player").Length;
                    int _exp = (int)(Manager.exp / num * (1 + player.extraProperty.expMult * 0.01f));
                    effects.SpawnExpText(_exp, expSlider.transform.position, 1);
                    if (player.lv <= PlayerData.LevelMax())
                    {
                        // The callback shows the level-up glow and victory pose and sets the
                        // shared level-up flag; ExpResult decides when it runs.
                        StartCoroutine(player.ExpResult(_exp, 1, () =>
                        {
                            effects.SpawnEffect(EffectsType.LevelUpGlow, BottomPos());
                            ani.state.SetAnimation(0, "Victroy", false);
                            ani.state.AddAnimation(0, "Idle", true, 0);
                            Manager.hasPlayerLevelUp = true;
                        }));
                    }
                }
            }
        }
    }
    public void Test()
    {

    }
    public virtual void Handle_playerTrun()
    {
        // A new player turn lets this character act again.
        isActioning = false;
    }
    void Handle_showNextFloorButton()
    {
        // On floor clear the character leaves both the manual and the auto action queues and its
        // glow is hidden.
        SetActivate(false);
        playerManager.playerActivates.Remove(gameObject);
        playerManager.autoActivates.Remove(gameObject);
    }
    void OnDisable()
    {
        Manager.Level._showNextFloorButton -= Handle_showNextFloorButton;
        Manager.Level._playerTrun -= Handle_playerTrun;
        Manager.Level._victroy -= Handle_victroy;
        MenuManager._settings -= Handle_settings;
        MenuManager._playerSelector -= Handle_playerSet;
    }
    void OnMouseDown()
    {
        if (Application.loadedLevelName == "Level")
        {
            // Every press clears an earlier skill choice. Aiming starts only for an activated,
            // living character that isn't acting while auto fight is off, but the info panel is
            // queued for any press.
            skillType = SkillType.none;
            if (playerManager.playerActivates.Contains(gameObject) && !playerManager.isAutoFight && !isActioning)
            {
                if (player.hp > 0)
                {
                    TargetIcon.ResetTargetIconTransform(gameObject);
                    Manager.Skills.OnTouchPlayer(character, player);
                    isDown = true;
                }
            }
            SwitchPlayerInfo(true);
        }
    }
    void OnMouseDrag()
    {
        if (Application.loadedLevelName == "Level")
        {
            if (playerManager.playerActivates.Contains(gameObject) && !playerManager.isAutoFight && !isActioning && isDown)
            {
                if (player.hp > 0)
                {
                    TargetIcon.LookAt(gameObject);

                    Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // A zero-direction raycast returns the collider under the cursor point, if
                    // any.
                    RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);
                    if (hit.collider != null)
                    {
                        if (hit.collider.tag == "Enemy")
                        {
                            // Dragging onto a new enemy replaces the single attack target instead
                            // of adding one, then highlights it and shows its small info panel.
                            if (!attackTargets.Contains(hit.collider.gameObject))
                            {
                                if (attackTargets.Count <= 0)
                                {
                                    attackTargets.Add(hit.collider.gameObject);
                                }
                                else
                                {
                                    attackTargets[0] = hit.collider.gameObject;
                                }
                                Enemys enemys = hit.collider.gameObject.GetComponent<Enemys>();
                                if (enemys)
                                {
                                    enemys.TargetRedSwitch(true);
                                    Manager.Level.OnShowEnemySmallInfo(enemys.localization, enemys, new Vector3(enemys.transform.position.x, enemys.GetComponent<Collider2D>().bounds.max.y, enemys.transform.position.z), false);
                                }
                            }
                            TargetIcon.SwitchSpriteColor(Color.red);
                        }

                        if (hit.collider.tag == "Player")
                        {
                            // Allies other than itself become buff targets, except for Archer and
                            // Assassin; unlike enemies, several allies can accumulate.
                            if (hit.collider.gameObject != gameObject && character != Characters.Archer && character != Characters.Assassin)
                            {
                                if (!buffTargets.Contains(hit.collider.gameObject))
                                {
                                    buffTargets.Add(hit.collider.gameObject);
                                }
                                TargetIcon.SwitchSpriteColor(Color.green);
                                hit.collider.gameObject.GetComponent<Players>().SwitchTargetGreen(true);
                            }
                        }

                        if (hit.collider.gameObject.tag == "Skill")
                        {
                            // Skill icons are recognised by tag. The part of the object's name
                            // after its first five characters is parsed as the SkillType number,
                            // and a non-numeric tail throws.
                            skillType = (SkillType)int.Parse(hit.collider.gameObject.name.Substring(5));
                        }
                    }
                    else
                    {
                        // Dragging over empty space cancels every pending choice.
                        attackTargets.Clear();
                        buffTargets.Clear();
                        skillType = SkillType.none;
                    }
                }
            }
        }

    }
    void OnMouseUp()
    {
        if (Application.loadedLevelName == "Level")
        {
            // Release priority: a chosen skill beats an enemy target, which beats ally targets;
            // with nothing chosen, the aim line shrinks back and hides.
            if (playerManager.playerActivates.Contains(gameObject) && !playerManager.isAutoFight && !isActioning)
            {
                if (skillType != SkillType.none)//技能
                {
                    Skill(skillType);
                    TargetIcon.SetTargetIconDisable();
                    Manager.Skills.OnUseSkill();
                }
                else if (attackTargets.Count > 0)//攻击
                {
                    Attack();
                    TargetIcon.SetTargetIconDisable();
                    attackTargets[0].gameObject.GetComponent<Enemys>().TargetRedSwitch(false);
                    HelpManager.OnDisableTip(MouseType.mouseUp);
                }
                else if (buffTargets.Count > 0)//治疗 buff
                {
                    AddBuff();
                    TargetIcon.SetTargetIconDisable();
                    buffTargets[0].gameObject.GetComponent<Players>().SwitchTargetGreen(false);
                    Manager.Level.OnExtraSkillFinished();
                }
                else
                {
                    TargetIcon.ResetTargetIconDimensions();
                }
            }
            // Runs on every release in Level, even when no action was taken: closes the skill
            // panel, hides player info and ends the drag.
            Manager.Skills.OnTouchPlayer(Characters.none);
            SwitchPlayerInfo(false);
            isDown = false;
        }
        // The enemy info panel is hidden on release in any scene.
        Manager.Level.OnShowEnemySmallInfo(null, null, Vector3.zero, true);
    }
    void OnMouseExit()
    {
        if (Application.loadedLevelName == "Level")
        {
            TargetIcon.SwitchSpriteColor(Color.yellow);
            // Leaving while the button is held hides the player info, unless the character-info
            // help tip is showing.
            if (Input.GetMouseButton(0))
            {
                if (!HelpManager.isCharacterInfoTip)
                {
                    SwitchPlayerInfo(false);
                }
            }
            SwitchTargetGreen(false);
        }
    }
    void SwitchPlayerInfo(bool isShow)
    {
        if (isShow)
        {
            // Started by name so the string StopCoroutine below can cancel it. A release within
            // 0.15 s cancels it before the info appears, and hiding sends a zero position.
            StartCoroutine("ShowPlayerInfo");
        }
        else
        {
            StopCoroutine("ShowPlayerInfo");
            Manager.Level.OnShowPlayerInfo(GetComponent<CharacterLocalization>(), character, player, Vector3.zero);
        }
    }
    IEnumerator ShowPlayerInfo()
    {
        yield return new WaitForSeconds(0.15f);
        Manager.Level.OnShowPlayerInfo(GetComponent<CharacterLocalization>(), character, player, targetPos());
    }
}
