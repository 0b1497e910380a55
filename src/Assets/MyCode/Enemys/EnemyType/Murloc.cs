/*
 * Runs one Murloc enemy's turn through Spine animations. Attack and Skill pick a clip by the _type
 * variant. Named events inside those clips then drive movement, damage, sound and the turn
 * hand-off in HandleEvent. Clips are matched against the state's text, which names the animation
 * on track 0 and then the Eye loop kept on track 1. So a check such as "King_Skill01, Eye" only
 * matches while that loop still runs. The inherited enemy code supplies damage rolls, skill
 * points, movement tweens and AttackFinished.
 */
using UnityEngine;
using System;

public class Murloc : Enemys {
    /// <summary>
    /// Chooses the animation set, hit effect and sound of every attack; left unset it is warrior,
    /// the first enum member.
    /// </summary>
    public type _type;

    public enum type {
        warrior,
        assassin,
        mage,
        king
    }

    /// <summary>
    /// Mage only: it plays while the water ball charges and stops when the ball launches or the
    /// attack finishes; its position is the projectile's launch point.
    /// </summary>
    public ParticleSystem waterGlow;
    public GameObject spawnEnemy;

    public override void Init() {
        base.Init();
    }

    public override void OnStart() {
        base.OnStart();

        // MoveIn plays once with Idle queued to loop after it, and the Eye loop on track 1 is what
        // the state-text checks below rely on.
        ani.state.SetAnimation(0, "MoveIn", false);
        ani.state.AddAnimation(0, "Idle", true, 0);
        ani.state.SetAnimation(1, "Eye", true);
    }

    public override void HandleStart(Spine.AnimationState state, int trackIndex) {
        // Fires as King_Skill01 starts on track 0, so the glow, sound and skill-point reset for
        // that skill happen at the clip's start rather than on an event.
        if(state.ToString() == "King_Skill01, Eye") {
            effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
            AudioManager.OnAudioPlay("MurlocAttack", 0.8f, 1f);
            ClearSp();
        }
    }

    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {
        // King_Skill01 dashes to the left of the screen rather than to one player;
        // MoveToCameraLeft also refills attackTargets with every player, so that skill's Attack
        // event hits them all.
        if(e.ToString() == "MoveToTarget") {
            if(state.ToString() == "King_Skill01, Eye") {
                MoveToCameraLeft(0.3f);
            }
            else {
                MoveToPlayer(0.3f, 0);
            }
        }

        if(e.ToString() == "Attack") {
            // Damage multiplier per clip: 1 by default, Assassin_Skill 0.3, King_Skill01 3,
            // King_Skill02 2; a rolled 15 under the assassin skill deals (int)(15 × 0.3) = 4.
            float skillMult = 1;
            if(state.ToString() == "Assassin_Skill, Eye") {
                skillMult = 0.3f;
            }

            if(state.ToString() == "King_Skill01, Eye") {
                skillMult = 3;

                CameraManager.CameraNoise();
                effects.SpawnEffect(EffectsType.GroundHit, BottomPos());
            }

            if(state.ToString() == "King_Skill02, Eye") {
                skillMult = 2;
            }

            HitProptery hit = GetDanmage(skillMult);
            // Only warrior and king swap to the plain hit effect; assassin and mage keep the slash
            // default from GetDanmage.
            switch(_type) {
                case type.warrior: hit.effectType = HitEffectType.hit; break;
                case type.king: hit.effectType = HitEffectType.hit; break;
            }

            hit.type = HitType.attack;
            EnemyAttack(hit);

            // Only the three normal attack clips add 25 skill points here, so skills do not refill
            // the bar.
            if(state.ToString() == "WarriorAttack, Eye" || state.ToString() == "Assassin_Attack, Eye" || state.ToString() == "King_Attack, Eye") {
                SetSp();
            }

            switch(_type) {
                case type.warrior: AudioManager.OnAudioPlay("Slash", 1f, 1.2f); break;
                case type.assassin: AudioManager.OnAudioPlay("Slash", 1f, 1.2f); break;
                case type.mage: break;
                case type.king: AudioManager.OnAudioPlay("BodyHit", 1f, 1.2f); break;
            }
        }

        if(e.ToString() == "MageAttack") {
            waterGlow.Stop();
            // The mage aims at the first target only; damage and skill points land in the callback
            // when the water ball arrives, not when this event fires.
            Players target = attackTargets[0].GetComponent<Players>();
            AudioManager.OnAudioPlay("MurlocAttack", 0.8f, 1.2f);

            StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.WaterBall, waterGlow.transform.position, target.targetPos(), delegate () {
                EnemyAttack(GetDanmage(1, HitEffectType.water));
                SetSp();
            }, true));
        }

        if(e.ToString() == "MoveBack") {
            MoveBack(0.3f);
        }

        if(e.ToString() == "SkillGlow") {
            effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
            ClearSp();
        }

        if(e.ToString() == "IsGround") {
            AudioManager.OnAudioPlay("BodyDrop", 1f, 1.1f);
        }

        // Hands the turn on through AttackFinished; the null check lets Murloc types with no
        // waterGlow assigned reach this event.
        if(e.ToString() == "Finished") {
            AttackFinished();
            if(waterGlow) {
                waterGlow.Stop();
            }
        }

        if(e.ToString() == "SpawnEnemy") {
            enemyManager.SpawnEnemyInAction(spawnEnemy, 1);
        }
    }

    public override void MoveToPlayerCallBack() {
        if(_type == type.king) {
            AudioManager.OnAudioPlay("MurlocAttack", 0.8f, 1f);
        }
        else {
            AudioManager.OnAudioPlay("MurlocAttack", 0.8f, 1.2f);
        }
    }

    public override void HurtHp(HitProptery hit) {
        base.HurtHp(hit);

        if(hp > 0) {
            if(_type == type.king) {
                AudioManager.OnAudioPlay("MurlocHurt", 1f, 1f);
            }
            else {
                AudioManager.OnAudioPlay("MurlocHurt", 1f, 1.2f);
            }
        }
        else {
            if(_type == type.king) {
                AudioManager.OnAudioPlay("MurlocHurt", 1f, 0.9f);
            }
            else {
                AudioManager.OnAudioPlay("MurlocHurt", 1f, 1f);
            }

            // Clearing the Eye loop on death means the state-text comparisons in the handlers stop
            // matching.
            ani.state.ClearTrack(1);
        }
    }

    public override void Attack() {
        base.Attack();
        NormalAttack();
    }

    public override void Skill() {
        Skills();
    }

    /// <summary>
    /// Each one-shot attack clip queues its resting loop after it, Mage_Idle for the mage and Idle
    /// otherwise; the mage also starts its glow and charging sound here.
    /// </summary>
    void NormalAttack() {
        switch(_type) {
            case type.warrior: ani.state.SetAnimation(0, "WarriorAttack", false); break;
            case type.assassin: ani.state.SetAnimation(0, "Assassin_Attack", false); break;
            case type.king: ani.state.SetAnimation(0, "King_Attack", false); break;
            case type.mage:
                ani.state.SetAnimation(0, "Mage_Attack", false);
                AudioManager.OnAudioPlay("WaterBallUp", 0.75f, 1f, true, 1.5f);
                waterGlow.Play();
                break;
        }

        if(_type == type.mage) {
            ani.state.AddAnimation(0, "Mage_Idle", true, 0);
        }
        else {
            ani.state.AddAnimation(0, "Idle", true, 0);
        }
    }

    void Skills() {
        switch(_type) {
            case type.warrior:
                ani.state.SetAnimation(0, "Warrior_Skill", false);
                ani.state.AddAnimation(0, "Idle", true, 0);
                break;

            case type.assassin:
                ani.state.SetAnimation(0, "Assassin_Skill", false);
                ani.state.AddAnimation(0, "Idle", true, 0);
                break;

            case type.king:
                // Range(0, 100) returns 0 to 99, so 51 to 99 choose King_Skill01: 49 chances in
                // 100, against 51 for King_Skill02.
                bool random = UnityEngine.Random.Range(0, 100) > 50 ? true : false;

                if(random) {
                    ani.state.SetAnimation(0, "King_Skill01", false);
                }
                else {
                    ani.state.SetAnimation(0, "King_Skill02", false);
                }

                ani.state.AddAnimation(0, "Idle", true, 0);
                break;

            case type.mage:
                // The mage resets skill points and spawns the glow here at once, where the other
                // types do it from clip callbacks in the handlers above.
                ani.state.SetAnimation(0, "Mage_Skill", false);
                ani.state.AddAnimation(0, "Mage_Idle", true, 0);
                waterGlow.Play();
                ClearSp();

                effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
                AudioManager.OnAudioPlay("WaterBallUp", 0.75f, 1f, true, 1.5f);
                break;
        }
    }
}
