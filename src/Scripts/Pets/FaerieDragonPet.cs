/*
 * Implements a healing pet with two variants chosen by _type. The first heals the single player
 * with the lowest health fraction, and the second heals every Player-tagged object. On the pet's
 * turn, Handle_petTurn stores the targets in the inherited attackTarget or attackTargets fields
 * and plays the Skill animation. The Skill animation event then rolls the heal and applies it, and
 * the base class hands the turn back when that animation completes. When no target exists, the
 * turn is returned at once. The petInfos texts use the same GetDanmage range that the heal is
 * rolled from.
 */
using UnityEngine;
using Spine;

public class FaerieDragonPet : Pets
{
    public enum type
    {
        FaerieDragon1,
        FaerieDragon2
    }
    /// <summary>
    /// Every switch below does nothing for values outside the two listed cases.
    /// </summary>
    public type _type;

    public FaerieDragonPet()
        : base()
    {
    }

    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The heal is applied when the Spine event whose string form is "Skill" fires
        // mid-animation, not when the turn starts.
        if (e.ToString() == "Skill")
        {
            HitProptery hit = new HitProptery(HitType.attack);
            // Rolls a float between the current minimum and maximum of GetDanmage for the battle
            // slot and truncates it. For example, a range of 24 to 52 yields 24 to 51, and 52 only
            // on an exact top roll.
            hit.danmage = (int)Random.Range(base.GetDanmage(PetsManager.GetPetSlot(), PetsManager.GetStarMult()).x, base.GetDanmage(PetsManager.GetPetSlot(), PetsManager.GetStarMult()).y);
            // Overrides the attack type set by the constructor, so Hurt is given a heal hit.
            hit.type = HitType.heal;
            hit.isCrit = base.IsCrit();
            // A crit, which IsCrit rolls about one time in ten, scales the heal by 1.5 and
            // truncates it, so 31 becomes 46.
            if (hit.isCrit)
            {
                hit.danmage = (int)(hit.danmage * 1.5f);
            }

            switch (_type)
            {
                case type.FaerieDragon1:
                    if (attackTarget)
                    {
                        attackTarget.GetComponent<Players>().Hurt(hit);
                    }
                    break;
                case type.FaerieDragon2:
                    // The same hit object goes to every player, so all of them share one rolled
                    // value and one crit result.
                    foreach (GameObject g in attackTargets)
                    {
                        g.GetComponent<Players>().Hurt(hit);
                    }
                    break;
                default:
                    break;
            }
            AudioManager.OnAudioPlay("TurtleHurt 1", 0.7f, 3);
        }
    }

    public override void Handle_petTurn()
    {
        base.Handle_petTurn();
        switch (_type)
        {
            case type.FaerieDragon1:
                // GetHpLessPlayer returns null when every health slider is at 1 or above. The else
                // branch then passes the turn back, because no Skill animation will run to
                // complete it.
                attackTarget = GetHpLessPlayer();
                if (attackTarget != null)
                {
                    base.PlayAnimation("Skill");
                }
                else
                {
                    Manager.Level.OnPlayerTrun();
                }
                break;
            case type.FaerieDragon2:
                attackTargets = GetAllPlayer();
                // An empty array means there are no players, so the turn is returned immediately
                // for the same reason.
                if (attackTargets.Length > 0)
                {
                    base.PlayAnimation("Skill");
                }
                else
                {
                    Manager.Level.OnPlayerTrun();
                }
                break;
            default:
                break;
        }
    }

    public override void ToBattle()
    {
        // Plays the Skill animation as a display when the pet is selected or levelled up in the
        // slot menu.
        PlayAnimation("Skill");
    }

    public override PetInfos petInfos_CN(PetSlotType _slotType , int _star = 1)
    {
        PetInfos pi = new PetInfos();
        switch (_type)
        {
            case type.FaerieDragon1:
                pi.petName = "精灵龙";
                pi.petInfos = "为随机友方恢复" + GetDanmage(_slotType, _star).x.ToString("0") + "-" + GetDanmage(_slotType, _star).y.ToString("0") + "点生命值";
                // At or above the prefab's levelMax, no next-level range is shown. Otherwise the
                // range is recomputed with _isNextLevel, one level higher at the same star.
                // ToString("0") rounds each bound to a whole number.
                if (PetsManager.GetSlotLevel(_slotType) >= levelMax)
                {
                    pi.nextInfos = "------";
                }
                else
                {
                    pi.nextInfos = "下一级：" + GetDanmage(_slotType, _star , true).x.ToString("0") + "-" + GetDanmage(_slotType, _star, true).y.ToString("0");
                }
                break;
            case type.FaerieDragon2:
                pi.petName = "大精灵龙";
                pi.petInfos = "为全部友方恢复" + GetDanmage(_slotType, _star).x.ToString("0") + "-" + GetDanmage(_slotType, _star).y.ToString("0") + "点生命值";
                if (PetsManager.GetSlotLevel(_slotType) >= levelMax)
                {
                    pi.nextInfos = "------";
                }
                else
                {
                    pi.nextInfos = "下一级：" + GetDanmage(_slotType, _star, true).x.ToString("0") + "-" + GetDanmage(_slotType, _star, true).y.ToString("0");
                }
                break;
            default:
                break;
        }
        return pi;
    }
    public override PetInfos petInfos_EN(PetSlotType _slotType, int _star = 1)
    {
        PetInfos pi = new PetInfos();
        switch (_type)
        {
            case type.FaerieDragon1:
                pi.petName = "Faerie Dragon";
                // Uses the same layout and values as the Chinese text; only the strings differ.
                pi.petInfos = "Restore " + GetDanmage(_slotType, _star).x.ToString("0") + "-" + GetDanmage(_slotType, _star).y.ToString("0") + " health to lowest health allies units";
                if (PetsManager.GetSlotLevel(_slotType) >= levelMax)
                {
                    pi.nextInfos = "------";
                }
                else
                {
                    pi.nextInfos = "Next Level:" + GetDanmage(_slotType, _star, true).x.ToString("0") + "-" + GetDanmage(_slotType, _star, true).y.ToString("0");
                }
                break;
            case type.FaerieDragon2:
                pi.petName = "Large Faerie Dragon";
                pi.petInfos = "Restore " + GetDanmage(_slotType, _star).x.ToString("0") + "-" + GetDanmage(_slotType, _star).y.ToString("0") + " health to all allies units";
                if (PetsManager.GetSlotLevel(_slotType) >= levelMax)
                {
                    pi.nextInfos = "------";
                }
                else
                {
                    pi.nextInfos = "Next Level:" + GetDanmage(_slotType, _star, true).x.ToString("0") + "-" + GetDanmage(_slotType, _star, true).y.ToString("0");
                }
                break;
            default:
                break;
        }
        return pi;
    }
}
