/*
 * Holds one character's combat stats, built from base values passed to the constructor plus level,
 * experience, unspent points and point allocations read from PlayerPrefs under keys prefixed by
 * the character name. RefreshData always rebuilds in a fixed order: base plus ExtraProperty
 * bonuses, then saved allocations through LoadDate, then health, damage ranges and crit chance
 * derived from them. Level-ups, point spending and resets write PlayerPrefs first and then
 * refresh, so the saved values are what the fields are rebuilt from. The hit builders roll crits
 * and damage into HitProptery objects, which SetHp applies to health.
 */
using UnityEngine;

/// <summary>
/// 玩家整体属性
/// </summary>
[System.Serializable]
public class PlayerProptery
{
    /// <summary>
    /// Selects the PlayerPrefs key prefix, the unlock rule, the unlock price and which
    /// per-character skill formula SkillHit uses.
    /// </summary>
    private Characters characters;      //玩家角色类型

    /// <summary>
    /// Base stats as given to the constructor; RefreshData restarts from these so saved allocations
    /// and bonuses are added once instead of piling up on every refresh.
    /// </summary>
    private int def_str;        //初始力量
    private int def_agi;
    private int def_mag;
    private int def_Sta;        //..耐力

    /// <summary>
    /// Bonuses added in RefreshData and counted in the combat power sum; SetExtraProperty replaces
    /// the whole object.
    /// </summary>
    public ExtraProperty extraProperty = new ExtraProperty();   //额外属性

    /// <summary>
    /// Effective stats: base value plus ExtraProperty bonus plus points saved in PlayerPrefs,
    /// rebuilt by code rather than edited in the Inspector.
    /// </summary>
    [HideInInspector]
    public int strength;        //力量
    [HideInInspector]
    public int agility;         //敏捷
    [HideInInspector]
    public int magic;           //魔力
    [HideInInspector]
    public int stamina;         //耐力

    /// <summary>
    /// Starts at 1; PlayerPrefs stores lv - 1, so a missing key loads as level 1.
    /// </summary>
    public int lv;              //等级
    /// <summary>
    /// Experience toward targetExp; saved truncated to int when ExpResult finishes.
    /// </summary>
    public float exp;           //经验
    public float hp;            //生命
    public float hpMax;         //最大生命
    /// <summary>
    /// x is the low end and y the high end of the normal attack roll; y also starts the crit range,
    /// which runs up to x + y.
    /// </summary>
    public Vector2 danmage;     //普攻伤害
    /// <summary>
    /// Percent chance, compared against Random.Range(0, 100).
    /// </summary>
    public float critRate;      //暴击率
    public float dodgeRate;     //闪避率
    public Vector2 magicDanmage;//法术伤害
    /// <summary>
    /// Ultimate gauge from 0 to 100, capped in SetSp.
    /// </summary>
    public float sp;            //大招cd
    /// <summary>
    /// Unspent attribute points: one gained per level, one spent by each successful AddStr, AddAgi,
    /// AddMag or AddSta call.
    /// </summary>
    public int spPoints;        //属性点

    public float shield;        //护盾
    /// <summary>
    /// Cumulative threshold from SetTargetExp, equal to 15 * lv * (lv + 1) / 2.
    /// </summary>
    public int targetExp;       //要升级所需的经验
    /// <summary>
    /// Multiplier looked up by SkillHit and read by the per-skill helpers during that same call.
    /// </summary>
    [HideInInspector]
    public float skillMult;          //技能倍率

    /// <summary>
    /// 玩家初始化（动态属性）
    /// </summary>
    /// <param name="_characters">角色名称</param>
    /// <param name="defaultStr">默认力量</param>
    /// <param name="defaultAgi">默认敏捷</param>
    /// <param name="defaultMag">默认魔力</param>
    /// <param name="defaultSta">默认耐力</param>
    /// <param name="refreshCombatPower">是否刷新战力，只有刷新战力才能看到战力值，刷新战力有一定消耗</param>
    public PlayerProptery(Characters _characters, int defaultStr, int defaultAgi, int defaultMag, int defaultSta, bool refreshCombatPower = true)
    {
        // Keep the base values so later refreshes can restart from them.
        def_str = defaultStr;
        def_agi = defaultAgi;
        def_mag = defaultMag;
        def_Sta = defaultSta;

        strength = defaultStr;
        agility = defaultAgi;
        magic = defaultMag;
        stamina = defaultSta;

        characters = _characters;
        // LoadDate must run before the derived values below, because it adds the saved allocations
        // those formulas read.
        LoadDate(refreshCombatPower);

        // Integer division shapes the ranges: strength 11 gives damage (5, 11); agility 10 gives
        // 5% crit and 4% dodge; stamina 20 gives 100 hp.
        hp = stamina * 5;
        hpMax = hp;
        danmage = new Vector2(strength / 2, strength / 1);
        critRate = 2 + agility * 0.3f;
        dodgeRate = 2 + agility * 0.2f;
        magicDanmage = new Vector2(magic / 2, magic / 1);
    }

    /// <summary>
    /// 设置要升级所需的经验
    /// </summary>
    private void SetTargetExp()
    {
        // Sums i * 15 from lv down to 0: level 1 needs 15, level 2 needs 45, level 3 needs 90.
        // ExpResult subtracts the threshold on each level-up, so exp restarts near zero for the
        // next one.
        targetExp = 0;
        for (int i = lv;i >=0;i--)
            targetExp += i*15;
    }

    /// <summary>
    /// 载入数据（所有的数据收集）
    /// </summary>
    /// <param name="refreshCombatPower"></param>
    private void LoadDate(bool refreshCombatPower = true)
    {
        // Saved allocations are added to whatever the stat fields already hold, so callers must
        // first reset them to base values, as the constructor and RefreshData do.
        lv = 1 + GetInt(PlayerKeyType.lv);
        strength = strength + GetInt(PlayerKeyType.str);
        agility = agility + GetInt(PlayerKeyType.agi);
        magic = magic + GetInt(PlayerKeyType.mag);
        stamina = stamina + GetInt(PlayerKeyType.sta);
        exp = GetInt(PlayerKeyType.exp);
        spPoints = GetInt(PlayerKeyType.spPoint);

        SetTargetExp();

        if (refreshCombatPower)
        {
            // Sums the four stats, the bonus damage and magic maxima and a fifth of bonus hp,
            // truncated to int: stats of 10 each with a 25 hp bonus give 45.
            int _power = strength + agility + magic + stamina + (int)(extraProperty.danmage.y) + extraProperty.hp / 5 + (int)(extraProperty.magicDanmage.y);
            CombatPowerManager.SetCombatPower(characters, _power);
        }
    }

    /// <summary>
    /// 刷新全部在战斗中使用到的属性
    /// </summary>
    private void RefreshData()
    {
        // Restart from base plus bonus; LoadDate then adds saved allocations and reloads level,
        // exp and spPoints from PlayerPrefs.
        strength = def_str + extraProperty.str;
        agility = def_agi + extraProperty.agi;
        magic = def_mag + extraProperty.mag;
        stamina = def_Sta + extraProperty.sta;
        LoadDate();
        // Health is refilled to the new maximum on every refresh.
        hp = stamina * 5 + extraProperty.hp;
        hpMax = hp;
        danmage = new Vector2(strength / 2, strength / 1) + extraProperty.danmage;
        critRate = 2 + agility * 0.3f + extraProperty.cirtRate;
        dodgeRate = 2 + agility * 0.2f;
        magicDanmage = new Vector2(magic / 2, magic / 1) + extraProperty.magicDanmage;
    }

    /// <summary>
    /// 获得经验结算
    /// </summary>
    /// <param name="_exp">增量经验</param>
    /// <param name="duration">用于结算展示的持续时间</param>
    /// <param name="LevelUpCallBack">经验结算用于显示升级ui的委托函数</param>
    /// <returns></returns>
    public System.Collections.IEnumerator ExpResult(float _exp, float duration, System.Action LevelUpCallBack)
    {
        // Coroutine that spreads _exp over duration seconds by adding _exp * deltaTime / duration
        // each frame, so 100 exp over 2 seconds arrives at about 50 per second. The inner loop
        // allows several level-ups in one frame, and the callback fires before LevelUp raises lv
        // and targetExp. Level is saved at each level-up but exp only after the loop ends.
        float targetTime = duration;
        while (duration>0) {
            duration -= Time.deltaTime;
            exp += (_exp * Time.deltaTime/targetTime);
            while (exp >= targetExp)
            {
                LevelUpCallBack();
                exp -= targetExp;
                LevelUp();
            }
            yield return null;
        }
        SetInt(PlayerKeyType.exp, (int)exp);
    }

    /// <summary>
    /// 是否能闪避成功
    /// </summary>
    /// <returns></returns>
    public bool HasDodgeWork()
    {
        // dodgeRate is a percent: a value of 4 returns true about 4% of the time.
        return Random.Range(0f, 100f) < dodgeRate ? true : false;
    }
    
    /// <summary>
    /// 返回玩家的解锁价格
    /// </summary>
    /// <returns></returns>
    public int UnlockPrice()
    {
        // Warrior and any character not listed cost 0.
        int price = 0;
        switch (characters)
        {
            case Characters.Archer: price = 2000; break;
            case Characters.Mage: price = 2000; break;
            case Characters.Assassin: price = 2000; break;
        }
        return price;
    }

    /// <summary>
    /// 玩家是否解锁
    /// </summary>
    /// <returns></returns>
    public bool IsUnlock()
    {
        // Warrior is always unlocked; others need their key set to 1 by UnlockPlayer, and a
        // missing key reads as 0, meaning locked.
        if (characters == Characters.Warrior)
            return true;
        if (PlayerPrefs.GetInt(characters.ToString() + "isUnlock") == 1)
            return true;
        return false;
    }

    /// <summary>
    /// 玩家解锁
    /// </summary>
    public void UnlockPlayer()
    {
        PlayerPrefs.SetInt(characters.ToString() + "isUnlock", 1);
        Debug.Log(characters.ToString() + " is unlocked!");
        // Recompute stats after unlocking, which also recalculates the stored combat power.
        RefreshData();
    }

    /// <summary>
    /// 升级
    /// </summary>
    private void LevelUp()
    {
        AudioManager.OnAudioPlay("PlayerLevelUp");
        // Level is saved as lv - 1 to match the 1 + offset in LoadDate.
        lv++;
        spPoints++;
        SetInt(PlayerKeyType.lv, lv - 1);
        SetInt(PlayerKeyType.spPoint, spPoints);
        // Raise the threshold for the new level; ExpResult's inner loop checks exp against it
        // again.
        SetTargetExp();
        SpTipManager.SetSp(1, 0);
        // HighestLevel is one key shared by all characters and carries no character prefix.
        if (lv > PlayerPrefs.GetInt("HighestLevel"))
        {
            PlayerPrefs.SetInt("HighestLevel", lv);
            MyGameCenter.ReportHighestLevel(lv);
        }
    }

    /// <summary>
    /// 设置大招槽
    /// </summary>
    /// <param name="isHurt">是否是受伤类型SP值</param>
    /// <param name="_danmage">伤害值</param>
    public void SetSp(bool isHurt = false, int _danmage = 0)
    {
        if (isHurt)
        {
            // Hurt gain is the damage as a percent of half of max hp: hpMax 100 and damage 10 give
            // 10 / 50 * 100 = 20. The division is in float because spMax is float.
            float spMax = hpMax / 2;
            float spTmp = (_danmage / spMax) * 100;
            sp += spTmp;
        }
        else
        {
            // Every call that is not a hurt gain adds a flat 30.
            sp += 30;
        }
        if (sp >= 100)
        {
            sp = 100;
        }
    }

    /// <summary>
    /// 更改HP
    /// </summary>
    /// <param name="hit"></param>
    public void SetHp(HitProptery hit)
    {
        // Attack hits subtract at least 1 and have no lower clamp, so hp can go below zero; every
        // other type adds and is capped at hpMax. The floor of 1 is written back into the passed
        // hit.
        switch (hit.type)
        {
            case HitType.attack:
                if (hit.danmage <= 0)//所有 <x =0的都是没有暴击的，暴击必然大于1伤害
                    hit.danmage = 1;
                hp -= (hit.danmage);
                break;
            default:
                hp += (hit.danmage);
                if (hp >= hpMax)
                {
                    hp = hpMax;
                }
                break;
        }
    }

    /// <summary>
    /// 设置额外属性（额外属性来自于坐骑和宠物以及buff之类的）
    /// </summary>
    /// <param name="extra">额外属性</param>
    public void SetExtraProperty(ExtraProperty extra)
    {
        // Replaces the bonus set instead of adding to it, then rebuilds all stats and refills hp.
        extraProperty = extra;
        RefreshData();
    }

    /// <summary>
    /// Keys are the character name followed by the key name, so each character has its own save
    /// slots.
    /// </summary>
    private int GetInt(PlayerKeyType key)
    {
        return PlayerPrefs.GetInt(characters.ToString() + key.ToString());
    }

    private void SetInt(PlayerKeyType key, int value)
    {
        PlayerPrefs.SetInt(characters.ToString() + key.ToString(), value);
    }

    /// <summary>
    /// 增加属性点
    /// </summary>
    public void AddStr()
    {
        // Spend a point: save the incremented allocation, rebuild stats from it, then decrement.
        // The decrement has to follow RefreshData, because LoadDate reloads spPoints from
        // PlayerPrefs and would overwrite an earlier unsaved change. With no points left the call
        // does nothing.
        if (spPoints > 0)
        {
            int value = GetInt(PlayerKeyType.str);
            SetInt(PlayerKeyType.str, ++value);
            RefreshData();
            spPoints--;
            SetInt(PlayerKeyType.spPoint,spPoints);
        }

    }
    /// <summary>
    /// Same spend order as AddStr, applied to agility.
    /// </summary>
    public void AddAgi()
    {
        if (spPoints > 0)
        {
            int value = GetInt(PlayerKeyType.agi);
            SetInt(PlayerKeyType.agi, ++value);
            RefreshData();
            
            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }

    }
    /// <summary>
    /// Same spend order as AddStr, applied to magic.
    /// </summary>
    public void AddMag()
    {
        if (spPoints > 0)
        {
            int value = GetInt(PlayerKeyType.mag);
            SetInt(PlayerKeyType.mag, ++value);
            RefreshData();
            
            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }

    }
    /// <summary>
    /// Same spend order as AddStr, applied to stamina.
    /// </summary>
    public void AddSta()
    {
        if (spPoints > 0)
        {
            int value = GetInt(PlayerKeyType.sta);
            SetInt(PlayerKeyType.sta, ++value);
            RefreshData();

            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }

    }
    /// <summary>
    /// 重置属性点
    /// </summary>
    /// <param name="defaultStr"></param>
    /// <param name="defaultAgi"></param>
    /// <param name="defaultMag"></param>
    /// <param name="defaultSta"></param>
    public void ResetSp(int defaultStr, int defaultAgi, int defaultMag, int defaultSta)
    {
        // Clears every saved allocation and refunds one point per level above 1, so level 5 gets 4
        // points; RefreshData then rebuilds the stats from base plus bonuses alone.
        SetInt(PlayerKeyType.str, 0);
        SetInt(PlayerKeyType.agi, 0);
        SetInt(PlayerKeyType.mag, 0);
        SetInt(PlayerKeyType.sta, 0);
        spPoints = lv - 1;

        strength = 0;
        agility = 0;
        magic = 0;
        stamina = 0;

        SetInt(PlayerKeyType.spPoint, spPoints);
        RefreshData();
    }

    /// <summary>
    /// 玩家的攻击属性（属性只包含伤害值和普通的伤害类型）
    /// </summary>
    public HitProptery Hit
    {
        get
        {
            // Each read rolls again. Normal damage is drawn between x and y and crit damage
            // between y and x + y, then truncated: range (5, 11) gives about 5 to 11 normally and
            // 11 to 16 on a crit.
            HitProptery _hit = new HitProptery(HitType.attack);

            _hit.isCrit = Random.Range(0f, 100f) < critRate ? true : false;
            if (_hit.isCrit)//计算是否暴击，暴击的话伤害为最小伤害+伤害差异值0-乱数1
            {
                _hit.danmage = (int)(Random.Range(danmage.y, danmage.x + danmage.y));
            }
            else //不暴击最小伤害到最大伤害的中间
            {
                _hit.danmage = (int)Random.Range(danmage.x, danmage.y);
            }
            return _hit;
        }
    }

    /// <summary>
    /// 玩家的法术属性（属性只包含伤害值和普通的伤害类型）
    /// </summary>
    public HitProptery MagicHit()
    {
        // Same crit and range rules as Hit, using magicDanmage.
        HitProptery _hit = new HitProptery(HitType.attack);

        _hit.isCrit = Random.Range(0f, 100f) < critRate ? true : false;
        if (_hit.isCrit)//计算是否暴击，暴击的话伤害为最小伤害+伤害差异值0-乱数1
        {
            _hit.danmage = (int)(Random.Range(magicDanmage.y, magicDanmage.x + magicDanmage.y));
        }
        else //不暴击最小伤害到最大伤害的中间
        {
            _hit.danmage = (int)Random.Range(magicDanmage.x, magicDanmage.y);
        }
        return _hit;
    }

    /// <summary>
    /// 玩家的治疗属性（属性只包含治疗值和普通的伤害类型）
    /// </summary>
    /// <returns></returns>
    public HitProptery HealthHit()
    {
        // Uses the magic range but with HitType.heal, so SetHp adds it to hp and caps the result
        // at hpMax.
        HitProptery _hit = new HitProptery(HitType.heal);
        _hit.isCrit = Random.Range(0f, 100f) < critRate ? true : false;
        if (_hit.isCrit)//计算是否暴击，暴击的话伤害为最小伤害+伤害差异值0-乱数1
        {
            _hit.danmage = (int)(Random.Range(magicDanmage.y, magicDanmage.x + magicDanmage.y));
        }
        else //不暴击最小伤害到最大伤害的中间
        {
            _hit.danmage = (int)Random.Range(magicDanmage.x, magicDanmage.y);
        }
        return _hit;
    }

    /// <summary>
    /// 玩家的技能攻击属性
    /// </summary>
    /// <param name="type">替换技能类型</param>
    /// <returns></returns>
    public HitProptery SkillHit(SkillType type)
    {
        // skillMult is set before dispatching because every per-skill helper reads it. Warrior
        // Skill02, and any character or skill not matched below, return the fresh attack hit with
        // 0 damage.
        skillMult = new SkillData(characters,type).skill;
        Debug.Log(type.ToString() + ": " +skillMult);
        HitProptery _hit = new HitProptery(HitType.attack);
        switch (characters)
        {
            case Characters.Warrior:
                switch (type)
                {
                    case SkillType.Skill01: _hit = WarriorSkill01Hit(); break;
                    case SkillType.Skill02: break;
                    case SkillType.Skill03: _hit = WarriorSkill03Hit(); break;
                }
                break;
            case Characters.Archer:
                switch (type)
                {
                    case SkillType.Skill01: _hit = ArcherSkill01Hit(); break;
                    case SkillType.Skill02: _hit = ArcherSkill02Hit(); break;
                    case SkillType.Skill03: _hit = ArcherSkill03Hit(); break;
                }
                break;
            case Characters.Mage:
                switch (type)
                {
                    case SkillType.Skill01: _hit = MageSkill01Hit(); break;
                    case SkillType.Skill02: _hit = MageSkill02Hit(); break;
                    case SkillType.Skill03: _hit = MageSkill03Hit(); break;
                }
                break;
            case Characters.Assassin:
                switch (type)
                {
                    case SkillType.Skill01: _hit = AssassinSkill01Hit(); break;
                    case SkillType.Skill02: _hit = AssassinSkill02Hit(); break;
                    case SkillType.Skill03: _hit = AssassinSkill03Hit(); break;
                }
                break;
        }
        return _hit;
    }

    //战士-摔地式
    private HitProptery WarriorSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        // Rolls a normal hit and scales it by skillMult, truncating to int.
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);

        return _hit;
    }

    //战士-横劈
    private HitProptery WarriorSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);

        return _hit;
    }

    //魔箭
    private HitProptery ArcherSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        // Half of agility is added to critRate only while Hit rolls and removed afterwards:
        // agility 10 lifts a 5% crit chance to 10% for this shot.
        float agiRate = agility * 0.5f;       //增加一份敏捷对暴击的加权
        critRate += agiRate;
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        critRate -= agiRate;
        return _hit;
    }

    //5重箭
    private HitProptery ArcherSkill02Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        float agiRate = agility * 0.5f;       //增加一份敏捷对暴击的加权
        critRate += agiRate;
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        critRate -= agiRate;
        return _hit;
    }

    //魔弹箭
    private HitProptery ArcherSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        float agiRate = agility * 0.5f;       //增加一份敏捷对暴击的加权
        critRate += agiRate;
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        critRate -= agiRate;
        return _hit;
    }

    //分析魔法
    private HitProptery MageSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        // Magic roll scaled by skillMult and truncated to int.
        _hit = MagicHit();
        float sourceDanmage = _hit.danmage;
        _hit.danmage = (int)(sourceDanmage * skillMult);
        return _hit;
    }

    //分析治疗
    private HitProptery MageSkill02Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = MagicHit();
        _hit.danmage = (int)(_hit.danmage * skillMult);
        // Flag carried on the hit for whatever receives it.
        _hit.isFrozen = true;       //冻结敌人（*・_・*）
        return _hit;
    }

    //绚彩魔法
    private HitProptery MageSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = MagicHit();
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    //背刺
    private HitProptery AssassinSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    //二重奏
    private HitProptery AssassinSkill02Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    //直面审判
    private HitProptery AssassinSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }
}

/// <summary>
/// 伤害属性
/// </summary>
public class HitProptery
{
    /// <summary>
    /// SetHp subtracts attack hits; any other type heals.
    /// </summary>
    public HitType type;                    //伤害类型：1.普攻2.治疗
    public HitEffectType effectType;        //被伤害方的受伤效果：1.刀砍等等 2． 箭 3辣
    public bool isCrit;                     //是否暴击
    public bool isFrozen;                   //是否被冻结
    public bool isKill;                     //是否一击必杀
    /// <summary>
    /// Whole-number amount, used for both damage and healing.
    /// </summary>
    public int danmage = 0;                 //伤害值

    public HitProptery(HitType hitType = HitType.attack)
    {
        type = hitType;
    }
}

/// <summary>
/// 额外属性，用来在战斗中实时刷新人物属性进行战斗的
/// </summary>
[System.Serializable]
public class ExtraProperty
{
    /// <summary>
    /// Added after the stat-based part of the damage range in RefreshData.
    /// </summary>
    public Vector2 danmage;     //伤害
    public Vector2 magicDanmage;//魔法伤害
    public int hp;              //生命值
    public float cirtRate;      //暴击率
    public float expMult;       //经验倍率

    /// <summary>
    /// Added to the base stats in RefreshData, before the saved allocations.
    /// </summary>
    public int str;
    public int agi;
    public int mag;
    public int sta;
}
