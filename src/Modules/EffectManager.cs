/*
 * Spawns visual and audio feedback for combat: damage and experience numbers, attack projectiles,
 * hit effects, buffs, freeze and shock-wave effects, and target markers. Most prefabs are loaded
 * from Resources by enum name under FX/Effects or FX/HitEffects. An enum value without a matching
 * prefab spawns nothing, and the paired sound is chosen by comparing the enum value. Spawned
 * objects either destroy themselves after a fixed time or are parented to a target and kept there.
 * SpawnAttackEffect is a coroutine and has to be started with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;

public class EffectManager : MonoBehaviour
{
    public tk2dTextMesh enemyHurtText;
    public tk2dTextMesh expText;
    public tk2dTextMesh apText;
    public GameObject hit;
    public GameObject heal;
    public GameObject buff;
    public GameObject frozenEffect;
    public GameObject levelUpEffect;
    /// <summary>
    /// Instantiates a floating damage number at pos and lets HurtText format it from the hit. Any
    /// hit whose type is not attack also gets the SmallHeal effect and its sound.
    /// </summary>
    public void SpawnEnemyHurtText(Vector3 pos, HitProptery hit)
    {
        var hurtText = Instantiate(enemyHurtText.gameObject, pos, Quaternion.identity) as GameObject;
        hurtText.GetComponent<HurtText>().SetHurtText(hit, pos);

        if (hit.type != HitType.attack)
        {
            SpawnEffect(EffectsType.SmallHeal, pos);
        }
    }

    /// <summary>
    /// Flies the named projectile prefab from fromPos to `to` over 0.3 s, then invokes callBack and
    /// destroys the projectile. If the prefab is missing, the coroutine ends at once and callBack
    /// is never invoked. The four listed types share the fireball sound.
    /// </summary>
    public IEnumerator SpawnAttackEffect(AttackEffectType type, Vector3 fromPos, Vector3 to, Action callBack, bool isLookAt = true)
    {
        string name = type.ToString();

        var effect = Resources.Load<GameObject>("FX/Effects/" + name);
        if (effect)
        {
            if (type == AttackEffectType.SlashHit || type == AttackEffectType.FireBall_Small_L || type == AttackEffectType.FireBall_Big_Enemy || type == AttackEffectType.FireBall_Big_Player)
            {
                AudioManager.OnAudioPlay("FireBall", 1f, 3f);
            }
            var attackEffect = Instantiate(effect, fromPos, effect.transform.rotation) as GameObject;

            if (isLookAt)
            {
                // Pass isLookAt as false to keep the prefab's own rotation instead of facing the
                // destination.
                attackEffect.transform.LookAt(to);
            }

            HOTween.To(attackEffect.transform, 0.3f, new TweenParms()
                .Prop("position", to)
                .Ease(EaseType.EaseOutQuad));

            // The wait equals the tween duration, so the callback fires as the projectile arrives.
            yield return new WaitForSeconds(0.3f);

            callBack();

            Destroy(attackEffect);
        }
    }

    /// <summary>
    /// By default the effect is destroyed after 2 s. With cancelDestroy it persists, parented to
    /// target and renamed to the enum name, so target must not be null in that case.
    /// </summary>
    public void SpawnEffect(EffectsType type, Vector3 pos, bool cancelDestroy = false, GameObject target = null)
    {
        string name = type.ToString();

        var effect = Resources.Load<GameObject>("FX/Effects/" + name);
        if (effect)
        {
            var _effect = Instantiate(effect, pos, Quaternion.identity) as GameObject;
            if (!cancelDestroy)
            {
                Destroy(_effect, 2f);
            }
            else
            {
                _effect.transform.SetParent(target.transform);
                _effect.gameObject.name = type.ToString();
            }
        }
        // These sound checks sit outside the prefab check, so the sounds play even when no prefab
        // was loaded.
        if (type == EffectsType.SmallHeal)
        {
            AudioManager.OnAudioPlay("Heal", 0.5f);
        }

        if (type == EffectsType.SkillGlow)
        {
            AudioManager.OnAudioPlay("SkillGlow", 0.65f, 1.3f);
        }

        if (type == EffectsType.SpPotionEffect)
        {
            AudioManager.OnAudioPlay("StarShine", 1f, 2f);
        }
    }

    void SpawnHit(Vector3 pos)
    {
        var attackEffect = Instantiate(hit, pos, Quaternion.identity) as GameObject;
        Destroy(attackEffect, 1.5f);
    }

    void SpawnHeal(Vector3 pos)
    {
        var attackEffect = Instantiate(heal, pos, Quaternion.identity) as GameObject;
        Destroy(attackEffect, 1.5f);
    }

    /// <summary>
    /// Loads from FX/HitEffects and destroys the instance after 2 s. Types not listed below play no
    /// sound, and nothing plays at all when the prefab is missing.
    /// </summary>
    public void SpawnHitEffect(HitEffectType type, Vector3 pos)
    {
        string name = type.ToString();

        var effect = Resources.Load<GameObject>("FX/HitEffects/" + name);
        if (effect)
        {
            var _effect = Instantiate(effect, pos, Quaternion.identity) as GameObject;
            Destroy(_effect, 2f);

            if (type == HitEffectType.fire)
            {
                AudioManager.OnAudioPlay("FireBall");
            }
            if (type == HitEffectType.slash)
            {
                AudioManager.OnAudioPlay("Slash", 1f, 0.65f);
            }
            if (type == HitEffectType.hit)
            {
                AudioManager.OnAudioPlay("MetalHit", 0.5f, 3f);
            }
            if (type == HitEffectType.bite)
            {
                AudioManager.OnAudioPlay("Bite",1f, 1.2f);
            }
            if (type == HitEffectType.lightning)
            {
                AudioManager.OnAudioPlay("Lightning");
            }
            if (type == HitEffectType.groundHitSmall)
            {
                AudioManager.OnAudioPlay("GroundHit", 1f, 2.5f);
            }
            if (type == HitEffectType.potion)
            {
                AudioManager.OnAudioPlay("SlimeHurt", 1f, 0.8f);
            }
            if (type == HitEffectType.ice || type == HitEffectType.bigIce)
            {
                AudioManager.OnAudioPlay("IceBreak");
            }
            if (type == HitEffectType.handHit)
            {
                AudioManager.OnAudioPlay("BodyHit", 1f , 2f);
            }
            if (type == HitEffectType.water)
            {
                AudioManager.OnAudioPlay("WaterHurt", 1f, 0.8f);
            }
        }
    }

    /// <summary>
    /// Spawns a "+exp" label that rises by distance over 0.4 s, holds 1.6 s, then fades over 1 s.
    /// Arena levels use the AP label prefab instead. For example, exp 25 shows "+25", and the fade
    /// runs from 2.0 s to 3.0 s.
    /// </summary>
    public void SpawnExpText(int exp, Vector3 pos, float distance = 1)
    {
        tk2dTextMesh m_expText = expText;

        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Arena)
        {
            m_expText = apText;
        }

        var text = Instantiate(m_expText, pos, Quaternion.identity) as tk2dTextMesh;

        // The child background sprite fades in step with the text.
        SpriteRenderer bg = text.GetComponentInChildren<SpriteRenderer>();

        text.text = "+" + exp.ToString("0");
        Sequence sequence = new Sequence();
        sequence.Append(HOTween.To(text.transform, 0.4f, new TweenParms()
                .Prop("position", pos + new Vector3(0, distance, 0))
                .Ease(EaseType.EaseInQuad)));
        sequence.AppendInterval(1.6f);

        Color color = text.color;
        color.a = 0;
        sequence.Append(HOTween.To(text, 1f, "color", color));
        // Inserting at 2 s lines up the background fade with the text fade, which starts after 0.4
        // + 1.6 s.
        sequence.Insert(2f, HOTween.To(bg, 1f, "color", color));
        sequence.Play();

        // Destruction at 3 s coincides with the end of the sequence.
        Destroy(text.gameObject, 3f);
    }

    /// <summary>
    /// Adds or refreshes a buff under the target's SwitchGroup child, looked up by the buff type's
    /// name. If that child exists with times above zero, times is reset to 3 instead of spawning a
    /// duplicate. If it exists with times at zero or below, or doesn't exist, a new buff object is
    /// spawned. The target needs a SwitchGroup child and a Collider2D.
    /// </summary>
    public void AddBuff(BuffType type, Transform target)
    {
        var buffTransform = target.FindChild("SwitchGroup").FindChild(type.ToString());

        if (buffTransform)
        {
            var time = buffTransform.GetComponent<Buffs>().times;
            if (time > 0)
            {
                buffTransform.GetComponent<Buffs>().times = 3f;
            }
            else
            {
                var parent = target.FindChild("SwitchGroup");
                //spawn buff gameob
                Vector3 pos = new Vector3(target.GetComponent<Collider2D>().bounds.center.x, target.GetComponent<Collider2D>().bounds.center.y, parent.position.z);

                var text = Instantiate(buff, pos, Quaternion.identity) as GameObject;
                text.GetComponent<Buffs>().type = type;
                text.transform.parent = parent;
                // Naming the instance after the type lets the FindChild lookup above find it on
                // the next call.
                text.name = type.ToString();
            }
        }
        else
        {
            var parent = target.FindChild("SwitchGroup");
            //spawn buff gameob
            Vector3 pos = new Vector3(target.GetComponent<Collider2D>().bounds.center.x, target.GetComponent<Collider2D>().bounds.center.y, parent.position.z);

            var text = Instantiate(buff, pos, Quaternion.identity) as GameObject;
            text.GetComponent<Buffs>().type = type;
            text.transform.parent = parent;
            text.name = type.ToString();
        }

        if (type == BuffType.shield)
        {
            AudioManager.OnAudioPlay("Shield",0.45f, 2f);
        }
    }

    /// <summary>
    /// Spawns the freeze effect at zero scale under parent, then pops it to full size over 0.2 s
    /// with an overshooting ease.
    /// </summary>
    public void SpawnFrozenEffect(Vector3 pos, Transform parent)
    {
        var text = Instantiate(frozenEffect, pos, Quaternion.identity) as GameObject;
        text.transform.localScale = Vector3.zero;
        text.transform.SetParent(parent);
        text.name = "FrozenEffect";
        HOTween.To(text.transform, 0.2f, new TweenParms()
                .Prop("localScale", Vector3.one)
                .Ease(EaseType.EaseOutBack));
    }

    /// <summary>
    /// Loads the shock-wave prefab by type name and hands the hit to ShockWave.Play. No timed
    /// destroy is set here.
    /// </summary>
    public void SpawnShockWave(ShockWaveType type, HitProptery hit)
    {
        var shockWave = Resources.Load<GameObject>("FX/Effects/" + type.ToString());
        if (shockWave)
        {
            var effect = Instantiate(shockWave) as GameObject;
            var shock = effect.GetComponent<ShockWave>();
            shock.Play(hit);
        }
    }

    /// <summary>
    /// Spawns the target marker at pos and parents it to target so it follows it. It plays a select
    /// sound and passes color and size to TargetTipSet.
    /// </summary>
    public void SpawnTargetTip(Color color, float size, Transform target, Vector3 pos)
    {
        var tip = Resources.Load<GameObject>("FX/TargetTip");
        if (tip)
        {
            AudioManager.OnAudioPlay("TargetSelect", 0.5f, 1.5f);
            var effect = Instantiate(tip) as GameObject;
            effect.transform.position = pos;
            effect.transform.SetParent(target);
            effect.GetComponent<TargetTipSet>().Play(color, size);
            effect.gameObject.name = "TargetTip";
        }
    }
}
