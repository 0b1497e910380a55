/*
 * Drives a treeman enemy: Attack plays one animation, and Skill plays Skill01 on its first use and
 * afterwards Skill01 or Skill02 with even odds. Spine events from these animations call
 * HandleEvent to move, play sounds, clear the skill gauge and deal damage, and HandleEnd calls
 * AttackFinished when any of the three animations ends.
 */
using Spine;
using UnityEngine;

public class BigTreeman : Enemys
{
    /// <summary>
    /// False until the first skill, which makes the opening skill always Skill01.
    /// </summary>
    private bool useDefaultSkill;

    public override void Init()
    {
        base.Init();
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void HurtHp(HitProptery hit)
    {
        base.HurtHp(hit);
        if (hp > 0) {
            AudioManager.OnAudioPlay("Wood");
        }
        else
            AudioManager.OnAudioPlay("Treeman",1,0.8f);
    }

    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        string eventName = e.ToString();
        string stateName = state.ToString();
        if(eventName == "Attack" )
        {
            if(stateName == "Attack" || stateName == "Skill01")
            {
                // The event's integer value marks each impact: 0 fills the gauge, 3 doubles the
                // damage factor, and any other value deals plain damage.
                int rate = 1;
                if(e.Int == 0)
                {
                    SetSp();
                }
                if(e.Int == 3)
                {
                    rate = 2;
                }
                Debug.Log(e.Int);
                effects.SpawnEffect(EffectsType.GroundHit, BottomPos());
                // Targets are queried again on every impact of Attack and Skill01.
                attackTargets = GetAttackPlayer(false);
                EnemyAttack(GetDanmage(rate, HitEffectType.slash));
                CameraManager.CameraNoiseBig();
                AudioManager.OnAudioPlay("GroundHit", 1, 1.5f);
            }
            if (stateName == "Skill02")
            {
                // Skill02 deals one factor-6 hit to the targets already held, with no ground
                // effect or new target query.
                EnemyAttack(GetDanmage(6, HitEffectType.groundHitSmall));                
            }
        }
        if(eventName == "HouJiao")
        {
            AudioManager.OnAudioPlay("Treeman");
        }
        if (eventName == "SkillGlow")
        {
            effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
            ClearSp();
        }
        if (e.ToString() == "MoveToTarget")
        {
            MoveToPlayer(0.5f,4.5f);
        }
        if (e.ToString() == "MoveBack")
        {
            MoveBack(0.5f);
        }
        if (e.ToString() == "IsGround")
        {
            AudioManager.OnAudioPlay("BodyDrop",1,0.8f);
        }
    }

    public override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        string a = state.ToString();
        if (a == "Attack" || a == "Skill01" || a == "Skill02")
        {
            AttackFinished();
        }
    }

    public override void Attack()
    {
        base.Attack();
        ani.state.SetAnimation(0,"Attack",false);
        ani.state.AddAnimation(0, "Idle", true, 0f);
    }

    public override void Skill()
    {
        base.Skill();
        
        if (!useDefaultSkill)
        {
            ani.state.SetAnimation(0, "Skill01", false);
            useDefaultSkill = true;
        }
        else
        {
            // Random.Range with ints excludes 100, so 50 of the 100 values pick Skill01: an even
            // split.
            bool a = Random.Range(0, 100) < 50 ? true : false;
            if (a) { ani.state.SetAnimation(0, "Skill01", false); }else ani.state.SetAnimation(0, "Skill02", false);            
        }
        ani.state.AddAnimation(0, "Idle", true, 0f);
    }
}
