/*
 * Drives one orc-type enemy whose variant, chosen in _type, decides which animations it plays and
 * how its attacks land. Attack and Skill start a one-shot Spine animation on track 0 and queue
 * Idle after it; named events inside those animations then call HandleEvent, which moves toward or
 * away from the player, deals damage, fills or clears the skill gauge and plays effects. HandleEnd
 * calls AttackFinished when an attack or skill animation ends. The mage variant lights its
 * particle systems when casting starts and stops each one when its fireball reaches the target.
 */
using UnityEngine;
using Spine;

public class BigOrc : Enemys
{
    public type _type;

    /// <summary>
    /// Hand effects for the mage variant; each one also serves as the starting point of a fireball.
    /// </summary>
    public ParticleSystem[] smallFires;
    public ParticleSystem[] bigFires;
    /// <summary>
    /// 怪物初始化
    /// </summary>
    public override void Init()
    {
        base.Init();        
    }

    /// <summary>
    /// 开始行动
    /// </summary>
    public override void OnStart()
    {
        base.OnStart();
    }

    /// <summary>
    /// 动画事件处理
    /// </summary>
    /// <param name="state"></param>
    /// <param name="trackIndex"></param>
    /// <param name="e"></param>
    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Events are matched by their string form, so these names must equal the event names in
        // the Spine animation data.
        if (e.ToString() == "MoveToTarget")
        {
            MoveToPlayer(0.35f,0);
        }
        if(e.ToString() == "MoveBack")
        {
            MoveBack(0.35f);
        }
        if (e.ToString() == "Attack")
        {
            switch (_type)
            {
                // Melee variant: damage factor 1, and the gauge fills on every hit.
                case type.warrior1: EnemyAttack(GetDanmage(1f, HitEffectType.groundHitSmall));SetSp();break;
                case type.mage1:
                    // Only the first attack target is aimed at. One fireball flies per entry in
                    // smallFires, each dealing factor 1 and filling the gauge when it lands, and
                    // each callback stops the particle system that fireball came from.
                    Players a = attackTargets[0].GetComponent<Players>();
                     if (state.ToString() == "MageAttack")
                    {
                        foreach (ParticleSystem i in smallFires)
                        {
                            ParticleSystem effect01 = i;
                            StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Small_R, i.transform.position, a.targetPos(), () =>
                            {
                                EnemyAttack(GetDanmage(1f, HitEffectType.fire));
                                effect01.Stop();
                                SetSp();
                            },true));
                        }
                    }
                    // Skill fireballs deal factor 3 and do not fill the gauge.
                    if(state.ToString() == "Mage1Skill01")
                    {
                        foreach (ParticleSystem i in bigFires)
                        {
                            ParticleSystem effect02 = i;
                            StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Big_Enemy, i.transform.position, a.targetPos(), () =>
                            {
                                EnemyAttack(GetDanmage(3f, HitEffectType.fire));
                                effect02.Stop();
                            },true));
                        }
                    }
                    break;
                // Bosses deal damage on every Attack event but fill the gauge only from their
                // basic attack animation, not from their skill.
                case type.boss1: EnemyAttack(GetDanmage(1f, HitEffectType.groundHitSmall)); if (state.ToString() == "WarriorAttack") { SetSp(); }break;
                case type.boss2: EnemyAttack(GetDanmage(1f, HitEffectType.groundHitSmall)); if (state.ToString() == "WarriorAttack01") { SetSp(); }break;
            }
        }
        if (e.ToString() == "IsGround")
        {
            AudioManager.OnAudioPlay("BodyDrop", 1, 0.5f);        
        }
        // Skill animations emit SkillGlow, and the gauge is cleared here rather than when the
        // skill is chosen.
        if (e.ToString() == "SkillGlow")
        {
            effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
            ClearSp();
        }
    }

    /// <summary>
    /// 动画播放完毕处理
    /// </summary>
    /// <param name="state"></param>
    /// <param name="trackIndex"></param>
    public override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        string a = state.ToString();
        // Each attack and skill animation name of every variant has to appear here, or
        // AttackFinished is not called when it ends.
        if (a == "WarriorAttack" || a == "Boss1Skill01" || a == "MageAttack" || a == "Mage1Skill01" || a == "WarriorAttack01" || a == "Boss2Skill01")
        {
            AttackFinished();
        }
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="hit"></param>
    public override void HurtHp(HitProptery hit)
    {
        base.HurtHp(hit);
        // hp is read after base.HurtHp has applied the hit; the same clip plays with 0.65 while
        // the orc lives and 0.5 on the killing blow.
        if(hp > 0)
        { 
            AudioManager.OnAudioPlay("OrcHurt",1,0.65f);
        }else
        {
            AudioManager.OnAudioPlay("OrcHurt", 1, 0.5f);
        }
    }

    /// <summary>
    /// 奥克攻击
    /// </summary>
    public override void Attack()
    {
        base.Attack();
        switch (_type)
        {
            case type.warrior1: ani.state.SetAnimation(0, "WarriorAttack", false); break;
            // The small hand fires start with the cast and are stopped one by one as the fireballs
            // land.
            case type.mage1: ani.state.SetAnimation(0, "MageAttack", false);
                foreach(ParticleSystem i in smallFires)
                {
                    i.Play();
                }
                AudioManager.OnAudioPlay("FireUp",1,1,true,1.5f); 
                break;
            case type.boss1: ani.state.SetAnimation(0, "WarriorAttack", false); break;
            case type.boss2: ani.state.SetAnimation(0, "WarriorAttack01", false); break;
        }
        // Idle follows the one-shot animation with no delay.
        ani.state.AddAnimation(0, "Idle", true, 0f);        
    }

    public override void Skill()
    {
        base.Skill();
        switch (_type)
        {
            // The melee variant has no separate skill animation and reuses its attack.
            case type.warrior1: ani.state.SetAnimation(0, "WarriorAttack", false);break;
            case type.mage1: ani.state.SetAnimation(0, "Mage1Skill01", false);
                foreach (ParticleSystem i in bigFires)
                {
                    i.Play();
                }
                AudioManager.OnAudioPlay("FireUp", 1, 1, true, 1.5f);
                break;
            case type.boss1: ani.state.SetAnimation(0, "Boss1Skill01", false);break;
            case type.boss2: ani.state.SetAnimation(0, "Boss2Skill01", false);break;
        }
        ani.state.AddAnimation(0, "Idle", true, 0f);
    }

    /// <summary>
    /// Variant set per prefab in the Inspector.
    /// </summary>
    public enum type
    {
        warrior1,   //战士型
        mage1,       //法师型
        boss1,       //boss型
        boss2
    }

}
