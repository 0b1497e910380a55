/*
 * Runs the daily login reward calendar against server time. Awake gathers the child RewardSetting
 * slots. Start (TargetLevel 5 or more, network reachable) and each open request from
 * DailyRewardManager fetch a Unix timestamp through Bmob and compare it with the midnight date
 * saved in PlayerPrefs. The day difference decides whether the claim button shows and whether the
 * streak restarts after a missed day; the same check clears DailyRewardManager's finished flag and
 * sets or clears the arena refresh flag. Claiming pays the slot at the saved index, saves today's
 * date and advances the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using cn.bmob.response;
using cn.bmob.exception;
using UnityEngine.UI;

public class DailyRewardGroup : MonoBehaviour
{
    public GameObject getIcon;
    public GameObject targetIcon;
    public List<RewardSetting> rewards = new List<RewardSetting>();
    public Image backGround;
    public GameObject connectMask;
    public GameObject rewardButton;
    /// <summary>
    /// Server time in Unix seconds, overwritten by each successful timestamp callback and read by
    /// SetLastDate.
    /// </summary>
    public int totalSeconds;

    void Awake()
    {
        // Passing true includes inactive children, so the slots are found while Group is hidden;
        // their hierarchy order is the day order that DailyID indexes.
        RewardSetting[] rewardSettings = GetComponentsInChildren<RewardSetting>(true);
        foreach (RewardSetting setting in rewardSettings)
        {
            rewards.Add(setting);
        }
    }

    void Start()
    {
        // The Start check stays silent: errors show no tip, and the calendar opens itself only on
        // a first run or a new day.
        if (Manager.TargetLevel >= 5 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            CheckServerTime(true);
        }
    }

    void OnEnable()
    {
        DailyRewardManager._dailyReward += Handle_dailyReward;
    }

    void Handle_dailyReward(bool isOpen)
    {
        if (isOpen)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // The mask blocks input until the server callback clears it, on success or on
                // error.
                connectMask.SetActive(true);

                CheckServerTime();
            }
            else
            {
                SmallTipsManager.OnShowSmallTip(SmallTipType.RequireNetWork);
            }
        }
        else
        {
            GroupSwitch(false);
        }
    }

    void CheckServerTime(bool isStartCall = false)
    {
        // The callback runs once the server answers, and isStartCall decides whether errors are
        // shown and how the group opens.
        ServerManager.bmobUnity.Timestamp((TimeStampCallbackData response, BmobException exception) =>
        {
            if (exception != null)
            {
                if (!isStartCall)
                {
                    connectMask.SetActive(false);
                    SmallTipsManager.OnShowSmallTip(SmallTipType.RequireNetWork);
                }
                return;
            }

            this.totalSeconds = response.S.Get();
            // A DailyID of 0 takes this branch whether this is the first run or the index was
            // reset, and the saved date moves to today.
            if (PlayerPrefs.GetInt("DailyID") == 0)
            {
                //第一次设置初始时间
                ResetDailyId();
                SetLastDate();
                if (isStartCall)
                {
                    GroupSwitch(true);
                }
                DailyRewardManager.ClearDailyReward();
            }
            else
            {
                // The saved side is midnight of the last claim day. A claim at 23:00 followed by a
                // return at 08:00 the next day gives 1 day 8 hours, so Days is 1.
                TimeSpan lastDate = SlashTools.UnixTimeStampToDateTime(this.totalSeconds).Subtract(GetLastDate());
                Debug.Log(lastDate.Seconds);
                // Days counts whole days since the saved midnight: 1 is the next day, 0 or less is
                // the same day, and 2 or more means a day was skipped.
                if (lastDate.Days == 1)
                {
                    if (isStartCall)
                    {
                        GroupSwitch(true);
                    }
                    rewardButton.SetActive(true);
                    targetIcon.SetActive(true);

                    DailyRewardManager.ClearDailyReward();
                }
                else if (lastDate.Days <= 0)
                {
                    rewardButton.SetActive(false);
                    targetIcon.SetActive(false);
                }//漏掉一天,重新计算,并把之前全部取消
                else if (lastDate.Days > 1)
                {
                    // A skipped day restarts the streak at slot 0 and removes every claimed mark.
                    ResetDailyId();
                    rewardButton.SetActive(true);
                    targetIcon.SetActive(true);
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        Transform getIconTransform = rewards[i].transform.FindChild("getIcon");
                        if (getIconTransform)
                        {
                            Destroy(getIconTransform.gameObject);
                        }
                    }

                    if (isStartCall)
                    {
                        GroupSwitch(true);
                    }
                    DailyRewardManager.ClearDailyReward();
                }

                //新的一天刷新竞技场的挑战次数
                if (lastDate.Days <= 0) ArenaManager.ResetRefreshArena();
                else if (!ArenaManager.HasRefreshArena()) ArenaManager.SetRefreshArena();
            }

            //加载每日奖励时要检查每一次是否增加了领取图标
            if (GetDailyId() > 0)
            {
                for (int i = 0; i < GetDailyId(); i++)
                {
                    if (rewards[i].transform.childCount < 2)
                    {
                        SpawnGetIcon(rewards[i].transform);
                    }
                }
            }
            else
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    Transform getIconTransform = rewards[i].transform.FindChild("getIcon");
                    if (getIconTransform)
                    {
                        Destroy(getIconTransform.gameObject);
                    }
                }
            }

            // A user-opened request shows the group only once the answer is in, then lifts the
            // mask.
            if (!isStartCall)
            {
                GroupSwitch(true);
                connectMask.SetActive(false);
            }
        });
    }

    void OnDisable()
    {
        DailyRewardManager._dailyReward -= Handle_dailyReward;
    }

    public void SpawnGetIcon(Transform target)
    {
        GameObject DailyRewardEffect = Instantiate(getIcon) as GameObject;
        DailyRewardEffect.transform.SetParent(target);
        DailyRewardEffect.transform.position = target.position;
        DailyRewardEffect.SetActive(true);
        DailyRewardEffect.gameObject.name = "getIcon";
    }

    public void RewardButton()
    {
        //领取该天的奖励
        int DailyID = GetDailyId();
        rewards[DailyID].GetReward();
        // Saving today's midnight makes later checks today give Days 0, which keeps the claim
        // button hidden until the next day.
        SetLastDate();
        rewardButton.SetActive(false);
        SetDailyID();
        //领取特效
        GameObject animation = GameObject.Find("DailyRewardEffect");
        animation.transform.position = new Vector3(rewards[DailyID].transform.position.x,
            rewards[DailyID].transform.position.y, animation.transform.position.z);
        animation.GetComponent<ParticleSystem>().Play();
        AudioManager.OnAudioPlay("Purchase", 1f, 2f, false);
        //更新开关事件
        DailyRewardManager.SetDailyReward();
    }

    public void OpenButton()
    {
        DailyRewardManager.OnDailyReward(true);
    }

    public void CloseButton()
    {
        DailyRewardManager.OnDailyReward(false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false);
    }

    System.DateTime GetLastDate()
    {
        //获取上次时间点
        return System.DateTime.Parse(PlayerPrefs.GetString("DailyLastDate"));
    }

    void SetLastDate()
    {
        //保存上次时间点
        DateTime tm = SlashTools.UnixTimeStampToDateTime(this.totalSeconds);
        // The time of day is dropped, so day differences count from midnight; GetLastDate reads
        // this string back with DateTime.Parse.
        string str = tm.ToShortDateString() + " 00:00:00";
        PlayerPrefs.SetString("DailyLastDate", str);
    }

    int GetDailyId()
    {
        //保存当前领取的奖励
        return PlayerPrefs.GetInt("DailyID");
    }

    void SetDailyID()
    {
        //保存当前领取的奖励
        PlayerPrefs.SetInt("DailyID", PlayerPrefs.GetInt("DailyID") + 1);
        // After index 29 is claimed the counter reaches 30 and is reset to 0, so slots run from 0
        // to 29.
        if (GetDailyId() > 29)
        {
            ResetDailyId();
        }
    }

    void ResetDailyId()
    {
        //重置领取的奖励
        PlayerPrefs.SetInt("DailyID", 0);
    }

    void GroupSwitch(bool isOpen)
    {
        if (isOpen)
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
            // The target marker sits on the slot that the next claim will pay.
            targetIcon.transform.position = rewards[GetDailyId()].transform.position;
        }
        else
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0f));
        }
        transform.FindChild("Group").gameObject.SetActive(isOpen);
    }
}
