/// <summary>
/// Game-wide enumerations for attack and hit effects, buffs, equipment, pets, tips, potions,
/// purchases, resources, items, backgrounds, characters, skills, victory stages, animations and
/// music. Unless a value is written, members are numbered from 0 in declaration order, so inserting
/// or reordering members shifts their integer values.
/// </summary>
public enum AttackEffectType
{
    FireBall_Small_R,
    FireBall_Small_L,
    FireBall_Big_Player,
    FireBall_Big_Enemy,
    WaterBall,
    OrcJian,
    OrcJianFire,
    OrcJianSky,
    IceMagic,
    PotionBall,
    TreemanJian,
    SlashHit
}
public enum BuffType
{
    none, shield
}
public enum EquipType
{
    Weapon, Hat, Body, Shield, Ring
}
public enum PetsType
{
    None, FaerieDragon, FaerieDragon2, WolfBabe, SlimeBabe, IceSpider, CoinChest, WaterPet, Totem_Lightning
}
public enum EffectsType
{
    LevelUpGlow, Hit, SmallHeal, SpPotionEffect, SkillGlow, GroundHit, LightningAttack, FrozenEffect, Critcal
}

public enum SmallTipType
{
    PotionCount, NotEnoughCoins, NotEnoughKeys, NotSelectPlayer, NotEnoughSkillStones, NotEnoughArenaPoints, RequireNetWork, NotEnoughPetSlot
}
/// <summary>
/// The three HP sizes take 0 to 2, SpPotion 3 and Cross 4.
/// </summary>
public enum PotionType { HpPotion_Small, HpPotion_Middle, HpPotion_Big, SpPotion, Cross }

public enum PurchaseType { Coins, SkillStone, Keys }
public enum MouseType { mouseDown, mouseUp }

public enum TipType { None, Str, Agi, Mag }
public enum PetColorType { None, Blue, Pink, Yellow }
public enum PetSlotType { None, PetSlot1, PetSlot2, PetSlot3 }
public enum PetStarType { None, PetStar1, PetStar2, PetStar3 }

/// <summary>
/// None comes last here (value 3), whereas most enums in this file put their empty member first at
/// 0.
/// </summary>
public enum ResourceType { Coins, SkillStone, Keys, None }

public enum ItemType
{
    Weapon,
    Head,
    Body,
    Shield,
    HpPotion,
    SpPotion,
    Key,
    Ring,
}
public enum EquipDisplayPropertyType { Danmage, HP, Crit, MagDanmage, Str, Agi, Mag, Exp }

public enum BackGroundType
{
    Valley01, Valley02, Forest01, Bridge, Cave01, Cave02, Arena
}
public enum PlayerKeyType { lv, exp, str, agi, mag, sta, spPoint }
public enum EquipColorType { None, Green, Blue, Pink, Yellow, Red }

public enum Characters
{
    none, Warrior, Archer, Mage, Assassin
}

public enum SkillType
{
    none, Skill01, Skill02, Skill03
}

public enum victroyType
{
    none, autoPickItem, moveToPos, exp, victroy
}
public enum PlayerAniType
{
    Attack, Dead, Idle, Victroy
}

public enum levelMusicType
{
    Valley, Cave
}

//UI提示框用
public enum HitType
{
    attack, heal
}
public enum HitEffectType
{
    slash, fire, ice, hit, water, bite, kill, potion, lightning, groundHitSmall, bigIce, handHit
}
public enum ShockWaveType
{
    ShockWave_Enemy
}

/// <summary>
/// The flags occupy bits 24 to 26 so they combine by bitwise OR without overlap; for example, FlipX
/// | Rot90 is 0x5000000, and None (0) means no flag is set.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
    None = 0,
    FlipX = (1 << 24),
    FlipY = (1 << 25),
    Rot90 = (1 << 26),
}
