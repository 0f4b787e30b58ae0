/*
 * Keeps a static list of eight daily quests, built once in the static constructor. Each quest has
 * a target, a progress condition and a reward. The event methods add progress only to quests in
 * 未完成. OpenNextQuest picks the quest to run, preferring the last active one, and SendGift claims a
 * reward through AchievementBase and then calls OpenNextQuest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuestMain
{
    public static List<AchievementData> datalist;
    static QuestMain()
    {
        List<AchievementData> tdatalist = new List<AchievementData>();
        // The first argument is the quest's index. FindData, the DailyQuest flags and
        // DailyQuestLastActive all match on that id.
        tdatalist.Add(AchievementData.NewQuset(1, "现在开始成功飞行10000米", new Cond_数字(10000d), new Cond_距离(), false, new AchievementGift(0, 10, 0)));
        tdatalist.Add(AchievementData.NewQuset(2, "现在开始累计吃500个星星", new Cond_数字(500d), new Cond_星星数(), false, new AchievementGift(0, 15, 0)));
        tdatalist.Add(AchievementData.NewQuset(3, "现在开始，累计使用道具3次", new Cond_数字(3d), new Cond_使用道具数(), false, new AchievementGift(200, 0, 0)));
        tdatalist.Add(AchievementData.NewQuset(4, "现在开始累计吃80个彩星", new Cond_数字(80d), new Cond_彩星数(), false, new AchievementGift(300, 0, 0)));
        tdatalist.Add(AchievementData.NewQuset(5, "单局获得50个彩星", new Cond_数字(50d), new Cond_彩星数(), true, new AchievementGift(0, 15, 0)));
        tdatalist.Add(AchievementData.NewQuset(6, "单局钻圈200个", new Cond_数字(200d), new Cond_圈数(), true, new AchievementGift(200, 0, 0)));
        tdatalist.Add(AchievementData.NewQuset(7, "在游戏中累计获取10个钻石", new Cond_数字(10d), new Cond_特殊事件(), false, new AchievementGift(200, 0, 0)));
        tdatalist.Add(AchievementData.NewQuset(8, "累计完成三次飞行", new Cond_数字(3d), new Cond_特殊事件(), false, new AchievementGift(200, 0, 0)));
        datalist = tdatalist;
    }

    /// <summary>
    /// Returns false for an unknown index. A new quest is opened only when claiming the reward
    /// succeeds.
    /// </summary>
    public static bool SendGift(int index)
    {
        AchievementData d = FindData(index);

        if (d == null)
            return false;

        bool r = AchievementBase.SendGift(d);

        if (r)
        {
            OpenNextQuest();
        }

        return r;
    }

    public static void OnGameStart()
    {
        AchievementBase.OnGameStart(ref datalist);
    }

    public static void OnGameEnd()
    {
        AchievementBase.OnGameEnd(ref datalist);
    }

    public static AchievementData FindData(int id)
    {
        foreach (AchievementData d in datalist)
        {
            if (d.index == id)
            {
                return d;
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces each quest's condition with the one from newCondition and marks the quest inactive.
    /// </summary>
    public static void ClearQuests()
    {
        for (int i = 0; i < datalist.Count; i++)
        {
            datalist[i].myfinished = datalist[i].myfinished.newCondition();
            datalist[i].IsActive = false;
        }
    }

    /// <summary>
    /// Clears the saved last-active id and both flag sets, resets every quest, stamps the current
    /// time and saves.
    /// </summary>
    public static void OnResetDailyQuest()
    {
        PlayerInfo.Prop.DailyQuestLastActive = 0;
        PlayerInfo.Prop.DailyQuestGifted.ClearFlag();
        PlayerInfo.Prop.DailyQuestFinished.ClearFlag();
        ClearQuests();

        PlayerInfo.Prop.DailyQuestDate = DateTime.Now;
        PlayerSave.SaveQuestAndAchieve();
    }

    public static void OpenNextQuest()
    {
        //处理是否存在应该提前结束的，如果有，则累计条件清空
        int found = 0;
        int finished = 0;
        for (int i = 0; i < datalist.Count; i++)
        {
            AchievementStatus aStatus = datalist[i].Status;
            if (aStatus == AchievementStatus.未完成)
            {
                found++;
            }
        }
        // When more than one quest is 未完成, every one except the saved last-active quest is
        // deactivated and its condition renewed.
        if (found > 1)
        {
            for (int i = 0; i < datalist.Count; i++)
            {
                AchievementStatus aStatus = datalist[i].Status;
                if (aStatus == AchievementStatus.未完成 && datalist[i].index != PlayerInfo.Prop.DailyQuestLastActive)
                {
                    datalist[i].IsActive = false;
                    datalist[i].myfinished = datalist[i].myfinished.newCondition();
                }
            }
        }

        AchievementData fAch = null;
        int index = 0;

        // The saved last-active quest is chosen again if it is 未完成 or 未开启.
        for (int i = 0; i < datalist.Count; i++)
        {
            if (PlayerInfo.Prop.DailyQuestLastActive == datalist[i].index)
            {
                AchievementStatus aStatus = datalist[i].Status;
                if (aStatus == AchievementStatus.未完成 || // 选择"上次活动"
                    aStatus == AchievementStatus.未开启)
                {
                    fAch = datalist[i];
                    index = i;
                    break;
                }
            }
        }

        if (fAch == null)
        {
            found = 0;
            finished = 0;
            for (int i = 0; i < datalist.Count; i++)
            {
                AchievementStatus aStatus = datalist[i].Status;
                if (aStatus == AchievementStatus.未完成)
                {
                    found++;
                }
                else if (aStatus == AchievementStatus.已完成 || aStatus == AchievementStatus.已领取)
                {
                    finished++;
                }
            }

            // A random 未开启 quest is opened only when none is 未完成 and the finished count, 已完成 plus
            // 已领取, is below QuestCount. With DailyQuestUp at 0 the limit is 3, so a fourth quest
            // is not opened.
            if (found == 0 && finished < QuestCount) //在没有正在执行的任务，且没有超过任务限额的情况下
            {
                //选择一个任务给与当前执行...
                List<AchievementData> searched = new List<AchievementData>();

                for (int i = 0; i < datalist.Count; i++)
                {
                    AchievementStatus aStatus = datalist[i].Status;
                    if (aStatus == AchievementStatus.未开启)
                    {
                        searched.Add(datalist[i]);
                    }
                }
                if (searched.Count != 0)
                {
                    index = UnityEngine.Random.Range(0, searched.Count);
                    fAch = searched[index];
                }
            }
        }

        if (fAch != null)
        {
            fAch.IsActive = true;
            int i = datalist.FindIndex(fach => fach.index == fAch.index);
            datalist[i] = fAch;
        }

        // The id is saved under "pp:dql" only when it changes.
        if (fAch != null && fAch.index != PlayerInfo.Prop.DailyQuestLastActive)
        {
            PlayerInfo.Prop.DailyQuestLastActive = fAch.index;
            PlayerSave.Save("pp:dql", PlayerInfo.Prop.DailyQuestLastActive);
        }
    }

    /// <summary>
    /// Both setters ignore unknown indexes and quests not in 未完成.
    /// </summary>
    public static void SetEventAch(int index, double setn = 1f)
    {
        AchievementData d = FindData(index);
        if (d != null && d.Status == AchievementStatus.未完成)
        {
            d.myfinished.Data = setn;
        }
    }
    public static void AddEventAch(int index, double addn = 1f)
    {
        AchievementData d = FindData(index);
        if (d != null && d.Status == AchievementStatus.未完成)
        {
            d.myfinished.Data += addn;
        }
    }

    public static void AddEventForType(Type t, double add = 1d)
    {
        for (int i = 0; i < datalist.Count; i++)
        {
            var d = datalist[i];
            // GetType() is compared exactly, so conditions of a subclass of t get no progress.
            if (d != null && d.Status == AchievementStatus.未完成 && d.myfinished.GetType() == t)
            {
                d.myfinished.Data += add;
            }
        }
    }

    public static int QuestCount
    {
        get
        {
            return 3 + PlayerInfo.Prop.DailyQuestUp;
        }
    }
}
