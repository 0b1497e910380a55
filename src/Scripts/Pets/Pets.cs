/*
 * Base class of every pet. Prefabs set damage, property and per-level growth, and subclasses
 * override the turn, event, info and ToBattle hooks. A turn runs as PetsManager's pet-turn event:
 * the subclass chooses targets and plays an animation, Spine fires HandleEvent mid-animation, and
 * HandleComplete returns the turn to the player. GetDanmage and GetProperty turn the slot's level
 * and a star rating into values, and the helpers find players or enemies by tag. Each instance
 * destroys itself when the pet group closes.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class Pets : MonoBehaviour
{
    public Vector2 defaultDanmage;
    public float defaultProperty;
    public float countPerLevel;
    public PetsType petType;
    public PetColorType colorType;
    public SpriteRenderer star;
    public int levelMax;

    public SkeletonAnimation ani;

    [HideInInspector]
    public GameObject attackTarget;
    [HideInInspector]
    public GameObject[] attackTargets;
    [HideInInspector]
    public EffectManager effects;
    /// <summary>
    /// Position recorded in Start; MoveBack returns the pet to this point.
    /// </summary>
    private Vector3 startPos;

    public virtual void Awake()
    {
        PetsManager.ExpMult.ClearExpMult();
        GameObject g = GameObject.Find("EffectManager");
        if (g)
        {
            effects = g.GetComponent<EffectManager>();
        }
    }

    public virtual void Start()
    {
        ani.state.Event += HandleEvent;
        ani.state.Complete += HandleComplete;
        startPos = transform.position;
    }

    public virtual void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Ends the pet's turn through Manager.Level when the state's string form is "Skill" or
        // "Attack"; other completions do nothing.
        if (state.ToString() == "Skill" || state.ToString() == "Attack")
        {
            Manager.Level.OnPlayerTrun();
        }
    }

    void OnEnable()
    {
        PetsManager._petTurn += Handle_petTurn;
        PetsManager._openPetGroup += Handle_openPetGroup;
        PetsManager._petSpawnCoins += Handle_petSpawnCoins;
    }

    public virtual void Handle_petSpawnCoins(int _coins)
    {

    }

    void Handle_openPetGroup(bool isOpen)
    {
        if (!isOpen)
        {
            // When the group closes, pets outside battle destroy themselves, and PetCreator builds
            // a fresh one.
            Destroy(gameObject);
        }
    }

    public virtual void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

    }

    public virtual void Handle_petTurn()
    {
        
    }

    void OnDisable()
    {
        PetsManager._petTurn -= Handle_petTurn;
        PetsManager._openPetGroup -= Handle_openPetGroup;
        PetsManager._petSpawnCoins -= Handle_petSpawnCoins;
    }

    public void PlayAnimation(string animationName)
    {
        // Replaces track 0 with the one-shot animation and queues a looping Idle to follow it.
        ani.state.SetAnimation(0, animationName, false);
        ani.state.AddAnimation(0, "Idle", true, 0);
    }

    public bool IsCrit()
    {
        // A float roll from 0 to 100 at or below 10 gives about a 10 percent chance.
        bool iscrit = (Random.Range(0f, 100f) <= 10) ? true : false;
        return iscrit;
    }

    public void SetPetStar(PetStarType _type)
    {
        star.sprite = Resources.Load<Sprite>("Sprites/" + _type.ToString());
    }

    /// <summary>
    /// 获取当前伤害，下一级伤害
    /// </summary>
    public Vector2 GetDanmage(PetSlotType _slotType, float _star = 1, bool _isNextLevel = false)
    {
        // Level comes from the given slot, plus one for next-level previews. For example,
        // defaultDanmage (10, 20), countPerLevel 3, level 2 and star 3 give multipliers 1.5 and 2,
        // so the result is (16*1.5, 26*2) = (24, 52).
        int level = PetsManager.GetSlotLevel(_slotType);
        if (_isNextLevel)
        {
            level += 1;
        }

        // A star of 0 means the battle pet's star is used; the default of 1 leaves both
        // multipliers at 1.
        if (_star == 0)
        {
            _star = PetsManager.GetPetStar();
        }
        // Each star above one adds 25 percent to the minimum and 50 percent to the maximum, so the
        // range widens.
        float danmageStarMinMult = 1f + (_star - 1) * 0.25f;
        float danmageStarMaxMult = 1f + (_star - 1) * 0.5f;
        Vector2 result = new Vector2((defaultDanmage.x + level * countPerLevel) * danmageStarMinMult, (defaultDanmage.y + level * countPerLevel) * danmageStarMaxMult);
        return result;
    }


    /// <summary>
    /// 获取当前属性，下一级属性
    /// </summary>
    public float GetProperty(PetSlotType _slotType, float _star = 0, bool _isNextLevel = false)
    {
        int level = PetsManager.GetSlotLevel(_slotType);
        if (_isNextLevel)
        {
            level += 1;
        }

        // Unlike in GetDanmage, the default here is 0, so omitting the star uses the battle pet's
        // star.
        if (_star == 0)
        {
            _star = PetsManager.GetPetStar();
        }
        // For example, defaultProperty 5, countPerLevel 2, level 3 and star 2 give (5+6)*1.5 =
        // 16.5.
        float propertyStarMult = 1f + (_star - 1) * 0.5f;
        float result = (defaultProperty + level * countPerLevel) * propertyStarMult;
        return result;
    }

    public void MoveToTarget(float _time)
    {
        // Picks a random Enemy-tagged object, which must exist, and moves to the left edge of its
        // collider bounds, 0.1 below its y, keeping this pet's z.
        attackTarget = GetAttackTarget();
        //左侧边
        Vector3 pos = new Vector3(attackTarget.GetComponent<Collider2D>().bounds.min.x ,attackTarget.transform.position.y - 0.1f , transform.position.z);
        HOTween.To(transform, _time, new TweenParms().Prop("position", pos).Ease(EaseType.EaseOutSine));
    }

    public void MoveBack(float _time)
    {
        HOTween.To(transform, _time, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseOutSine));
    }

    public GameObject GetAttackTarget()
    {
        GameObject[] gs = GameObject.FindGameObjectsWithTag("Enemy");
        // The int overload of Random.Range excludes the length, so every index is valid when at
        // least one enemy exists.
        return gs[Random.Range(0, gs.Length)];
    }

    public GameObject GetHpLessPlayer()
    {
        // Starting at 1 means only players whose slider value is below 1 qualify. Ties keep the
        // first one found, and null is returned when none qualify.
        float hp = 1;
        GameObject target = null;
        GameObject[] gs = GameObject.FindGameObjectsWithTag("Player");
        if (gs.Length > 0)
        {
            foreach (GameObject g in gs)
            {
                Players player = g.GetComponent<Players>();
                if (player.hpSlider.GetValue() < hp)
                {
                    hp = player.hpSlider.GetValue();
                    target = g;
                }
            }
        }
        return target;
    }

    public GameObject[] GetAllPlayer()
    {
        GameObject[] gs = GameObject.FindGameObjectsWithTag("Player");
        return gs;
    }

    public GameObject[] GetAllEnemies()
    {
        GameObject[] gs = GameObject.FindGameObjectsWithTag("Enemy");
        return gs;
    }

    public PetInfos petInfos(PetSlotType _slotType, int star = 1)
    {
        // A Chinese system language selects the Chinese text, and every other language gets
        // English. The base hooks return null, so pets that call this need overrides.
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            return petInfos_CN(_slotType, star);
        }
        else
        {
            return petInfos_EN(_slotType, star);
        }
    }

    public virtual PetInfos petInfos_CN(PetSlotType _slotType, int star = 1)
    {
        return null;
    }

    public virtual PetInfos petInfos_EN(PetSlotType _slotType, int star = 1)
    {
        return null;
    }

    public virtual void ToBattle()
    {

    }
}
