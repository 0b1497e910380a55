/*
 * Drives a reward chest from click to payout. A click checks whether the free open has been used,
 * or whether the player has a key, before it starts a looping shake tween. After 20 shake steps
 * Rotate ends the shake, fades the chest and calls GiveReward. GiveReward picks either coins or
 * equipment and spawns it as a child of the chest. The static flag Manager.isOpenBox is shared
 * across chests, so only the first chest opened this way skips the key check.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Holoville.HOTween;

public class BoxAni : MonoBehaviour {

    /// <summary>
    /// Counts finished shake steps; it is never reset, and isOpen keeps the shake from starting
    /// twice on one chest.
    /// </summary>
    private int times = 0;
    public ParticleSystem stars;
    public ParticleSystem boom;
    private Image image;
    /// <summary>
    /// Set when the shake starts and never cleared, so each chest opens at most once.
    /// </summary>
    private bool isOpen = false;
    /// <summary>
    /// Chosen per chest: false always pays coins, except on target level 1, which always pays
    /// equipment.
    /// </summary>
    public bool isReward=false;
    private Button thisButton;
    
    void Awake()
    {
        image = GetComponent<Image>();
        thisButton = GetComponent<Button>();

        if (stars)
        {
            // Moves the star effect to a random point within one unit in x and y, keeping its
            // original depth.
            Vector3 randomPos = stars.transform.position + Random.insideUnitSphere * 1.0f;
            stars.transform.position = new Vector3(randomPos.x, randomPos.y, stars.transform.position.z);
        }
            
    }

    /// <summary>
    /// Delays the star burst by 0.35 seconds through a named Invoke of StarPlay.
    /// </summary>
    public void Play()
    {
        Invoke("StarPlay", 0.35f);
    }

    void ScaleBack()
    {
        // Returns the chest to unit scale over 0.15 s after a 0.2 s delay, and plays the drop
        // sound when the step completes.
        HOTween.To(transform, 0.15f, new TweenParms().Prop("localScale", Vector3.one)
            .Ease(EaseType.EaseInQuad).Delay(0.2f).OnStepComplete(ChestDropSound));
    }

    void ChestDropSound()
    {
        AudioManager.OnAudioPlay("ChestDrop", 0.5f, 3.0f, false, 0.0f);
    }

    public void ButtonClick()
    {
        // Ignores clicks while the chest is still tweening, so a shake or scale animation cannot
        // be restarted midway.
        if (HOTween.IsTweening(transform)) return;
        // The first chest opened while Manager.isOpenBox is false needs no key; setting the flag
        // makes every later chest go through the key branch.
        if (!Manager.isOpenBox)
        {
            RotateAni();
            Manager.isOpenBox = true;
        }

        else
        {
            if(PlayerData.MyKeys > 0)
            {
                RotateAni();
                PlayerData.SaveKeys(0 , 1);
            }

            else if(!isOpen)
            {
                SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughKeys);
                AudioManager.OnAudioPlay("ChestLock" , 1.0f , 1.0f , false, 0.0f);
            }
        }
    }


    public void RotateAni()
    {
        if (!HOTween.IsTweening(transform) && !isOpen)
        {
            // Disables the button so no further clicks reach a chest that is already opening.
            thisButton.enabled = false;
            AudioManager.OnAudioPlay("ChestRotate", 1.0f, 1.0f, true , 1.0f);
            transform.eulerAngles = new Vector3(0 , 0 , 10);
            // Starts from +10 degrees and yo-yos to -10 every 0.05 s with no loop limit; each
            // half-swing fires Rotate, which stops the loop.
            HOTween.To(transform, 0.05f, new TweenParms().Prop("eulerAngles", new Vector3(0, 0, -10)).Loops(-1, LoopType.Yoyo)
                .Ease(EaseType.EaseInOutSine).OnStepComplete(Rotate));

            isOpen = true;
        }
    }

    void Rotate()
    {
        times++;

        // Twenty steps of 0.05 s each give about one second of shaking before the chest bursts
        // open.
        if(times >=20)
        {
            if(boom)
            {
                boom.Play();
            }

            // Kills the infinite shake loop before the image fades to clear and the level is told
            // the chest opened.
            HOTween.Kill(transform);
            HOTween.To(image , 0.5f , "color" , Color.clear);
            Manager.Level.OnOpenChest();
            GiveReward();
        }
    }

    void GiveReward()
    {
        AudioManager.OnAudioPlay("ChestOpen", 0.8f, 1.5f, false, 0.0f);

        // Target level 1 always pays equipment, whatever isReward is set to.
        if (Manager.TargetLevel == 1)
        {
            EquipReward();
        }

        else if(!isReward)
        {
            CoinsReward();
        }

        else if (Manager.levelInfo.reward.Count > 0)
        {
            EquipReward();
        }

        else
        {
            CoinsReward();
        }
    }

    void StarPlay()
    {
        if(stars)
        {
            stars.Play();
        }
    }

    void CoinsReward()
    {
        // Loads the coin prefab from Resources, gives it the level's coin amount and parents it to
        // the chest with rotation reset and unit scale.
        GameObject prefab = Resources.Load<GameObject>("Rewards/Coins");

        GameObject coins = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
        coins.GetComponent<RewardCoins>().rewardCount = Manager.levelInfo.coinsReward;
        // Copies the prefab name, replacing the "(Clone)" suffix that Instantiate adds.
        coins.name = prefab.name;
        coins.transform.SetParent(transform);
        coins.transform.eulerAngles = Vector3.zero;
        coins.transform.localScale = Vector3.one;
    }
    
    void EquipReward()
    {
        List<GameObject> equips = Manager.levelInfo.reward;

        // Range(0, 100) yields 0 to 99; with two items, 0 to 25 picks the first (26%) and the rest
        // picks the second (74%).
        int rate = Random.Range(0 , 100);
        int i = 0;

        if(equips.Count ==1)
        {
            i = 0;
        }

        if(equips.Count == 2)
        {
            if(rate <= 25)
            {
                i = 0;
            }

            else
            {
                i = 1;
            }
        }

        // With three items the split is 0–25 (26%), 26–60 (35%) and 61–99 (39%); any other count
        // keeps index 0.
        if(equips.Count == 3)
        {
            if(rate <= 25)
            {
                i = 0;
            }

            else if(rate <= 60)
            {
                i = 1;
            }

            else if(rate < 100)
            {
                i = 2;
            }
        }

        // Spawns two copies of the chosen item; the second has its Equips component turned off
        // and, outside Arena levels, gets a sprite keyed by the difficulty level.
        for(int j = 0 ; j < 2; j++)
        {
            GameObject equip = (GameObject)Instantiate(equips[i], transform.position, Quaternion.identity);
            if (j == 1)
            {
                equip.GetComponent<Equips>().enabled = false;
            }

            equip.name = equips[i].name;
            equip.transform.SetParent(transform);
            equip.transform.eulerAngles = Vector3.zero;
            equip.transform.localScale = Vector3.one * 1.5f;

            if(j == 1 && Manager.levelInfo.levelType != LevelInfos.LevelType.Arena)
            {
                SlashTools.SetSprite(equip.GetComponent<Image>(), Manager.levelInfo.difficultyLevel.ToString());
            }
        }
        
    }
}
