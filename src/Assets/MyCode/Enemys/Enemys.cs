/*
 * Base behaviour for enemies: stat scaling on creation, taking hits, choosing attack or skill,
 * tweened movement, and coin, item and experience rewards on death. Awake runs Init, which scales
 * stats and caches components and managers. Start runs OnStart, which hooks the virtual Spine
 * handlers that subclasses override. Action picks a random player and calls Attack, or Skill once
 * sp reaches 100. The subclass's clips then call back into EnemyAttack, SetSp and AttackFinished,
 * and AttackFinished passes the turn once no enemy is still active. Enemy-turn ticks count down
 * the berserker state and tidy frozen effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Enemys : MonoBehaviour {
    [HideInInspector]
    public EffectManager effects;
    [HideInInspector]
    public int hpMax;
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public EnemyManager enemyManager;
    [HideInInspector]
    public HpSlider slider;
    [HideInInspector]
    public SpSlider spSlider;
    [HideInInspector]
    public Transform switchGroup;
    [HideInInspector]
    public SkeletonAnimation ani;
    /// <summary>
    /// Fraction of incoming damage removed in HurtHp; any value above zero also skips the Hurt
    /// flinch. Set through SetDefense.
    /// </summary>
    [HideInInspector]
    public float defenseMult;
    [HideInInspector]
    public CharacterLocalization localization;

    /// <summary>
    /// Players the current attack lands on; refilled by Action, EnemyAttackAll and
    /// MoveToCameraLeft, and the movement helpers read its first entry.
    /// </summary>
    public List<GameObject> attackTargets;

    public bool isFrozen;
    public bool isDead;
    public bool isBoss;

    public int exp;
    public int hp;
    /// <summary>
    /// x and y bound a normal hit; a crit rolls between y and x + y (see GetDanmage).
    /// </summary>
    public Vector2 danmage;
    public float critRate;
    public float dodgeRate;
    /// <summary>
    /// Skill points; Action uses Skill instead of Attack once this reaches 100.
    /// </summary>
    public float sp;
    /// <summary>
    /// Top of the coin count rolled in DropCoins, which covers this value and the two below it.
    /// </summary>
    public int coinsDropTimes;

    [HideInInspector]
    public int berserkerTimes;

    // Use this for initialization
    void Awake() {
        Init();
    }

    void Start() {
        OnStart();
    }

    public virtual void Init() {
        // Experience is copied from the unscaled hp, and difficulty then adds to both separately.
        exp = hp;
        if(Manager.levelInfo.levelType != LevelInfos.LevelType.Arena) {
            if(Manager.levelInfo.difficultyLevel > 0) {
                // times is the triangular number 0 + 1 + … + difficultyLevel; at level 3 it is 6,
                // so a boss gains 6000 hp, 1200 exp and 42 damage, and other enemies 1800 hp, 600
                // exp and 30 damage.
                int times = 0;

                for(int i = 0; i <= Manager.levelInfo.difficultyLevel; i++) {
                    times += i;
                }

                if(isBoss) {
                    hp = hp + (1000 * times);
                    exp += 200 * times;
                    danmage = new Vector2(danmage.x + 7 * times, danmage.y + 7 * times);
                }
                else {
                    // The scarecrow clone keeps its base stats but still gets the extra coin drops
                    // below.
                    if(gameObject.name != "Scarecrow(Clone)") {
                        hp = hp + (300 * times);
                        exp += 100 * times;
                        danmage = new Vector2(danmage.x + 5 * times, danmage.y + 5 * times);
                    }
                }

                coinsDropTimes += Manager.levelInfo.difficultyLevel * 2;
            }
        }

        ani = GetComponentInChildren<SkeletonAnimation>();
        switchGroup = transform.FindChild("SwitchGroup");
        effects = GameObject.Find("EffectManager").GetComponent<EffectManager>();
        slider = GetComponentInChildren<HpSlider>();
        spSlider = GetComponentInChildren<SpSlider>();
        startPos = transform.position;

        if(Manager.levelInfo.levelType == LevelInfos.LevelType.Arena) {
            enemyManager = GameObject.Find("ArenaManager").GetComponent<EnemyManager>();
        }
        else {
            enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        }

        // Taken after scaling, so the hp bar fraction and the hurt skill gain use the scaled
        // maximum.
        hpMax = hp;
        localization = GetComponent<CharacterLocalization>();

        // Adds this enemy's possible coin range to the level reward total: coinsDropTimes 8 adds
        // (6, 8).
        Manager.levelInfo.coinsReward += new Vector2(coinsDropTimes - 2, coinsDropTimes);
    }

    public virtual void OnStart() {
        if(spSlider) {
            spSlider.SetValue(0);
        }

        // Hooks the virtual handlers to the Spine state, so a subclass only overrides them to
        // react to clip starts, ends and events.
        ani.state.Event += HandleEvent;
        ani.state.Start += HandleStart;
        ani.state.End += HandleEnd;
    }

    public virtual void HandleEnd(Spine.AnimationState state, int trackIndex) {

    }

    public virtual void HandleStart(Spine.AnimationState state, int trackIndex) {

    }

    public virtual void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {
    }

    public virtual void Hurt(HitProptery hit) {
        // dodgeRate is a percentage: at 25 about one hit in four is dodged and shown as zero
        // damage.
        if(UnityEngine.Random.Range(0f, 100f) < dodgeRate) {
            Dodge(hit);
        }
        else {
            HurtHp(hit);
        }
    }

    public virtual void Dodge(HitProptery hit) {
        hit.danmage = 0;
        effects.SpawnEnemyHurtText(GetComponent<Collider2D>().bounds.center, hit);

        if(hit.effectType == HitEffectType.groundHitSmall) {
            effects.SpawnHitEffect(hit.effectType, BottomPos());
        }

        if(hp > 0) {
            ani.state.SetAnimation(0, "Dodge", false);
            ani.state.AddAnimation(0, "Idle", true, 0); ;
        }

        AudioManager.OnAudioPlay("Slash", 0.5f, 0.5f);
    }

    public virtual void HurtHp(HitProptery hit) {
        // Defense removes a truncated fraction: 100 damage at defenseMult 0.3 becomes 100 − 30 =
        // 70.
        hit.danmage = hit.danmage - (int)(hit.danmage * defenseMult);

        // Bosses cannot be killed outright; for others an isKill hit sets hp to zero and skips the
        // damage text.
        if(isBoss) {
            hit.isKill = false;
        }

        if(!hit.isKill) {
            effects.SpawnEnemyHurtText(GetComponent<Collider2D>().bounds.center, hit);
            hp -= hit.danmage;
        }
        else {
            hp = 0;
        }

        if(hit.effectType == HitEffectType.groundHitSmall) {
            effects.SpawnHitEffect(hit.effectType, BottomPos());
        }
        else {
            effects.SpawnHitEffect(hit.effectType, CenterPos());
        }

        // Skill points grow with damage taken; this call is gated on the hp slider, while SetSp
        // itself checks the sp slider.
        if(slider) {
            SetSp(true, hit.danmage);
        }

        Transform hurtEffect = switchGroup.FindChild("Hurt");

        if(hurtEffect) {
            hurtEffect.GetComponent<ParticleSystem>().Play();
        }

        if(hp > 0) {
            slider.SetValue((float)hp / (float)hpMax);

            // Defended enemies skip the Hurt flinch, so their current clip keeps playing.
            if(defenseMult <= 0) {
                ani.state.SetAnimation(0, "Hurt", false);
                ani.state.AddAnimation(0, "Idle", true, 0); ;
            }

            // Freezing sets the animation time scale to zero; CheckFrozen restores it and removes
            // the FrozenEffect child.
            if(hit.isFrozen && hp > 0 && !isFrozen) {
                effects.SpawnFrozenEffect(switchGroup.position, transform);

                isFrozen = true;
                ani.timeScale = 0;
            }
        }
        else {
            ani.state.SetAnimation(0, "Dead", false);

            // isDead guards Dead, so later hits that replay the Dead clip do not repeat rewards or
            // list removal.
            if(!isDead) {
                Dead();
                isDead = true;
            }
        }
    }

    public virtual void Action() {
        // Picks one random player; with no players the list is empty and neither Attack nor Skill
        // runs.
        attackTargets = GetAttackPlayer(true);

        if(attackTargets.Count > 0) {
            if(sp >= 100) {
                Skill();
            }
            else {
                Attack();
            }
        }
    }

    public virtual void Attack() {
    }

    public virtual void Skill() {
    }

    public virtual void Dead() {
        // Unfreezes first so the Dead clip can animate, then takes the enemy out of both manager
        // lists and hides its bars.
        CheckFrozen();

        GetComponent<Collider2D>().enabled = false;
        enemyManager.enemys.Remove(gameObject);
        enemyManager.enemyActivates.Remove(gameObject);
        gameObject.tag = "Dead";
        hp = 0;
        slider.gameObject.SetActive(false);
        if(spSlider) {
            spSlider.gameObject.SetActive(false);
        }
        // Arena kills award arena points at once with no drops; elsewhere DropCoins chooses
        // between an item and coins.
        if(Manager.levelInfo.levelType == LevelInfos.LevelType.Arena) {
            StartCoroutine(AddExp(0));
        }
        else {
            DropCoins();
        }
    }

    /// <summary>
    /// Removes this enemy from the active list; once that list is empty, the next turn goes to the
    /// chosen pet, or to the player when there is none.
    /// </summary>
    public void AttackFinished() {
        enemyManager.enemyActivates.Remove(gameObject);
        enemyManager.OnEnemyFight();

        if(enemyManager.enemyActivates.Count == 0) {
            if(PetsManager.GetTargetPet() == PetsType.None) {
                Manager.Level.OnPlayerTrun();
            }
            else {
                PetsManager.OnPetTurn();
            }
        }
    }

    /// <summary>
    /// Every target receives the same hit object, unlike EnemyAttackAll, which rolls per target.
    /// </summary>
    public void EnemyAttack(HitProptery hit) {
        for(int i = 0; i < attackTargets.Count; i++) {
            attackTargets[i].GetComponent<Players>().SetHp(hit);
        }
    }

    public void EnemyAttackAll(float skillMult = 1, HitEffectType effect = HitEffectType.slash) {
        attackTargets = GetAttackPlayer(false);

        for(int i = 0; i < attackTargets.Count; i++) {
            HitProptery hit = GetDanmage(skillMult, effect);
            attackTargets[i].GetComponent<Players>().SetHp(hit);
        }
    }

    /// <summary>
    /// Rolls one hit: with danmage (10, 20) a normal hit falls between 10 and 20 and a crit between
    /// 20 and 30, then skillMult scales it and the cast truncates, so 23 × 1.5 gives 34.
    /// </summary>
    public HitProptery GetDanmage(float skillMult = 1, HitEffectType effect = HitEffectType.slash) {
        HitProptery hit = new HitProptery(HitType.attack);

        hit.effectType = effect;
        hit.isCrit = UnityEngine.Random.Range(0f, 100f) < critRate ? true : false;
        hit.type = HitType.attack;

        if(berserkerTimes > 0) {
            hit.isCrit = true;
        }

        int danmageMax = (int)UnityEngine.Random.Range(danmage.y, danmage.x + danmage.y);
        int danmageMin = (int)UnityEngine.Random.Range(danmage.x, danmage.y);
        hit.danmage = hit.isCrit ? danmageMax : danmageMin;
        hit.danmage = (int)(hit.danmage * skillMult);

        return hit;
    }

    public void MoveToPlayer(float time, float offset = 0) {
        // Moves beside the first attack target; MoveToPlayerCallBack runs when the tween
        // completes, letting subclasses play an arrival sound.
        Vector3 pos = GetPlayerPos(attackTargets[0]);

        HOTween.To(transform, time, new TweenParms()
        .Prop("position", pos + new Vector3(offset, 0, 0))
        .Ease(EaseType.EaseOutSine)
        .OnStepComplete(new TweenDelegate.TweenCallback(MoveToPlayerCallBack)));
    }

    public void MoveBack(float time) {
        HOTween.To(transform, time, new TweenParms()
        .Prop("position", startPos)
        .Ease(EaseType.EaseOutSine)
        );
    }

    public void MoveToCenter(float time) {
        HOTween.To(transform, time, new TweenParms()
        .Prop("position", Vector3.zero - new Vector3(0, 2.4f, 0))
        .Ease(EaseType.EaseOutSine)
        );
    }

    public virtual void MoveToPlayerCallBack() {
    }

    public void MoveToCameraLeft(float time) {
        attackTargets = GetAttackPlayer(false);
        // Targets x at minus half the world x of the screen's right edge, keeping height and
        // depth; it also retargets every player for the attack that follows.
        Vector3 rightTopPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Vector3 pos = new Vector3(rightTopPos.x * -0.5f, transform.position.y, transform.position.z);

        HOTween.To(transform, time, new TweenParms()
        .Prop("position", pos)
        .Ease(EaseType.EaseOutQuint)
        );
    }

    public void MoveToZero(float time) {
        Vector3 pos = new Vector3(0, -1.8f, 0);

        HOTween.To(transform, time, new TweenParms()
        .Prop("position", pos)
        .Ease(EaseType.EaseOutSine)
        );
    }

    public void SetAnimation(string name) {
        ani.state.SetAnimation(0, name, false);
        ani.state.AddAnimation(0, "Idle", true, 0);
    }

    public void TargetRedSwitch(bool isShow, bool isStop = false) {
        // isStop removes the tip whatever isShow says; otherwise true spawns a red tip twice the
        // collider's width and false removes it.
        if(!isStop) {
            if(isShow) {
                effects.SpawnTargetTip(Color.red, GetComponent<Collider2D>().bounds.size.x * 2, transform, CenterPos());
            }
            else {
                Transform tip = transform.FindChild("TargetTip");
                if(tip) {
                    Destroy(tip.gameObject);
                }
            }
        }
        else {
            Transform tip = transform.FindChild("TargetTip");
            if(tip) {
                Destroy(tip.gameObject);
            }
        }
    }

    public Vector3 GetPlayerPos(GameObject target) {
        Players player = target.GetComponent<Players>();
        // Stands right of the target: its right edge plus half this enemy's width, 0.05 below its
        // bottom, at the target's depth.
        float x = target.GetComponent<Collider2D>().bounds.max.x + GetComponent<Collider2D>().bounds.size.x * 0.5f;

        Vector3 pos = new Vector3(x, target.GetComponent<Collider2D>().bounds.min.y - 0.05f, player.targetPos().z);
        return pos;
    }

    public Vector3 GetPlayerCenterPos() {
        Players player = attackTargets[0].GetComponent<Players>();
        Vector3 pos = player.CenterPos();
        return pos;
    }

    public Vector3 GetPlayerBottomPos() {
        Players player = attackTargets[0].GetComponent<Players>();
        Vector3 pos = player.targetPos();
        return pos;
    }

    public List<GameObject> GetAttackPlayer(bool isSingle) {
        List<GameObject> targets = new List<GameObject>();
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        // Single mode keeps only the random index; with no tagged players Range(0, 0) returns 0
        // and the list stays empty.
        int random = UnityEngine.Random.Range(0, players.Length);

        for(int i = 0; i < players.Length; i++) {
            if(isSingle) {
                if(random == i) {
                    targets.Add(players[i]);
                }
            }
            else {
                targets.Add(players[i]);
            }
        }

        return targets;
    }

    void CheckFrozen() {
        // A FrozenEffect child marks a frozen enemy; removing it also restores animation speed and
        // shows an ice hit.
        Transform frozenEffect = transform.FindChild("FrozenEffect");

        if(frozenEffect) {
            ani.timeScale = 1;
            Destroy(frozenEffect.gameObject);
            effects.SpawnHitEffect(HitEffectType.ice, CenterPos());
        }
    }

    public void SetDefense(float mult) {
        defenseMult = mult;
    }

    /// <summary>
    /// Grows the enemy, clears skill points when the tween ends, and forces crits for the next four
    /// enemy turns.
    /// </summary>
    public void BerserkerStart(float scaleTime) {
        HOTween.To(transform, scaleTime, new TweenParms()
        .Prop("localScale", Vector3.one * 1.15f)
        .Ease(EaseType.EaseInSine)
        .OnStepComplete(new TweenDelegate.TweenCallback(BerserkerStartCallBack))
        );

        berserkerTimes = 4;
    }

    public virtual void BerserkerStop() {
        HOTween.To(transform, 0.25f, new TweenParms()
        .Prop("localScale", Vector3.one)
        .Ease(EaseType.EaseInSine)
        );
    }

    public virtual void BerserkerStartCallBack() {
        ClearSp();
    }

    /// <summary>
    /// BottomPos is the transform origin and CenterPos the collider centre; both take their z from
    /// the SwitchGroup child.
    /// </summary>
    public Vector3 BottomPos() {
        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y, switchGroup.position.z);

        return effectPos;
    }

    public Vector3 CenterPos() {
        Vector3 effectPos = new Vector3(GetComponent<Collider2D>().bounds.center.x, GetComponent<Collider2D>().bounds.center.y, switchGroup.position.z);

        return effectPos;
    }

    public void SkillGlowAudioPlay() {
        AudioManager.OnAudioPlay("SkillGlow", 0.9f, 1.3f);
    }

    public void SetSp(bool isHurt = false, int _danmage = 0) {
        if(spSlider) {
            if(isHurt) {
                // Hurt gain compares damage with half of max hp: with hpMax 1000, 50 damage adds
                // 50 / 500 × 100 = 10; hpMax / 2 is integer division. Other calls add a flat 25.
                float damgeSpPos = hpMax / 2;
                float sp = ((float)_danmage / damgeSpPos) * 100;
                this.sp += sp;
            }
            else {
                sp += 25;
            }

            float value = sp / 100;
            spSlider.SetValue(value);
        }
    }

    public void ClearSp() {
        sp = 0;
        float value = sp / 100;
        spSlider.SetValue(value);
    }

    void DropCoins() {
        // On level 2, until the flag is stored, the kill drops a skill stone instead of coins.
        if(PlayerPrefs.GetInt("GetFirstSkillStone") == 0 && Manager.levelId == 2) {
            DropStoneOrKey();
        }
        else {
            float random = UnityEngine.Random.Range(0f, 100f);
            // Item chance in percent is 5% of exp, capped at 10: exp 120 gives 6%.
            float itemDrop = (exp * 0.05f);

            if(itemDrop >= 10) {
                itemDrop = 10;
            }

            if(random < itemDrop) {
                DropStoneOrKey();
            }
            else {
                // Integer Range excludes the maximum, so this covers coinsDropTimes − 2 to
                // coinsDropTimes: 8 gives 6, 7 or 8.
                int times = UnityEngine.Random.Range(coinsDropTimes - 2, coinsDropTimes + 1);

                if(PlayerData.HasPurchaseMoreCoins()) {
                    times *= 2;
                }

                PetsManager.OnPetSpawnCoins(times);
                // Every ten coins become one bag: 23 gives 2 bags and 3 coins. Both loops start
                // ids at 0, so bags and coins fall together, and experience waits 0.15 s per
                // spawned item.
                int bagTimes = times / 10;
                int coinTimes = times % 10;

                for(int i = 0; i < bagTimes; i++) {
                    StartCoroutine(DropCoin(i, times, true));
                }
                for(int i = 0; i < coinTimes; i++) {
                    StartCoroutine(DropCoin(i, times));
                }
                StartCoroutine(AddExp(bagTimes + coinTimes));
            }
        }
    }

    public void AssassinDropCoins(int times) {
        for(int i = 0; i < times; i++) {
            StartCoroutine(DropCoin(i, times, false, true));
        }
    }

    void DropStoneOrKey() {
        GameObject item = null;
        int random = UnityEngine.Random.Range(0, 100);

        // Range(0, 100) gives 0 to 99, so a key drops on 0 to 5 (6 in 100) and a skill stone
        // otherwise; the level 2 rule below overrides this and sets its flag so it applies once.
        if(random > 5) {
            item = Resources.Load<GameObject>("Items/SkillStone");
        }
        else {
            item = Resources.Load<GameObject>("Items/Key");
        }

        if(PlayerPrefs.GetInt("GetFirstSkillStone") == 0 && Manager.levelId == 2) {
            item = Resources.Load<GameObject>("Items/SkillStone");
            PlayerPrefs.SetInt("GetFirstSkillStone", 1);
        }

        GameObject coins = Instantiate(item, BottomPos(), Quaternion.identity) as GameObject;
        coins.transform.SetParent(transform.parent);
        StartCoroutine(AddExp(1));
    }

    IEnumerator DropCoin(int id, int times, bool isBag = false, bool isAddExp = true) {
        // Staggers drops by 0.04 s per id; the offset spreads items up to 2 units sideways and
        // places them at or below the bottom point.
        yield return new WaitForSeconds(0.04f * id);

        Vector3 randomSphere = UnityEngine.Random.insideUnitSphere;
        Vector3 randomPos = new Vector3(randomSphere.x * 2, Mathf.Abs(randomSphere.y), Mathf.Abs(randomSphere.y * 0.01f));

        GameObject coins = null;

        if(!isBag) {
            coins = Resources.Load<GameObject>("Items/Coin");
        }
        else {
            coins = Resources.Load<GameObject>("Items/CoinBag");
        }
       
        GameObject coin = Instantiate(coins, BottomPos() - randomPos, Quaternion.identity) as GameObject;

        coin.transform.SetParent(transform.parent);
    }

    IEnumerator AddExp(int times) {
        yield return new WaitForSeconds(0.15f * times);

        // Base exp plus the global multiplier share plus the pet bonus as a percentage: exp 200,
        // ExpMult 0.5 and pet value 20 give 200 + 100 + 40 = 340. The arena instead awards exp ×
        // 0.01 points, 2 for exp 200.
        int targetExp = exp + (int)(exp * Manager.ExpMult) + (int)((float)(exp * PetsManager.ExpMult.GetExpMult()) * 0.01f);

        if(Manager.levelInfo.levelType == LevelInfos.LevelType.Arena) {
            targetExp = (int)(exp * 0.01f);
        }

        effects.SpawnExpText(targetExp, CenterPos(), 2.5f);

        if(Manager.levelInfo.levelType == LevelInfos.LevelType.Arena) {
            PlayerData.SetArenaPoints(targetExp, 0);
        }
        else {
            Manager.AddExp(targetExp);
        }
    }

    void OnEnable() {
        // Paired with the removal in OnDisable, so a disabled enemy gets no enemy-turn ticks.
        Manager.Level._enemyTrun += Handle_enemyTrun;
    }

    void Handle_enemyTrun() {
        if(!isFrozen) {
            CheckFrozen();
        }

        // Counts down every enemy turn, and at zero or below BerserkerStop tweens the scale back
        // to one each time.
        berserkerTimes--;
        if(berserkerTimes <= 0) {
            BerserkerStop();
        }
    }

    void OnDisable() {
        Manager.Level._enemyTrun -= Handle_enemyTrun;
        ani.state.Event -= HandleEvent;
    }

    void OnMouseExit() {
        // Leaving the enemy resets the target icon to yellow, removes the red tip and refreshes
        // the small info panel.
        TargetIcon.SwitchSpriteColor(Color.yellow);
        TargetRedSwitch(false, false);
        Manager.Level.OnShowEnemySmallInfo(localization, this, Vector3.zero, true);
    }

    void OnMouseDown() {
        ShowEnemyInfo(true);
    }

    void OnMouseUp() {
        ShowEnemyInfo(false);
    }

    /// <summary>
    /// Pressing shows the full info panel at the collider's left edge and mid-height; releasing
    /// passes null to hide it.
    /// </summary>
    void ShowEnemyInfo(bool isShow) {
        if(isShow) {
            Manager.Level.OnShowEnemyInfo(GetComponent<CharacterLocalization>(), this, new Vector3(GetComponent<Collider2D>().bounds.min.x, CenterPos().y, transform.position.z));
        }
        else {
            Manager.Level.OnShowEnemyInfo(GetComponent<CharacterLocalization>(), null, Vector3.zero);
        }
    }
}
