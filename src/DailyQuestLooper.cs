/*
 * Keeps daily quest state current while a player is loaded. It runs once at Start and then every
 * five seconds: it resets quests when the saved quest date is not today's local date, then bumps
 * counts for quests that are done or claimed. DontDestroyOnLoad keeps the loop alive across scene
 * loads.
 */
using UnityEngine;
using System.Collections;
using System;
public class DailyQuestLooper : MonoBehaviour {

    private void CtrlDQ()
    {
        if(!PlayerInfo.PlayerLoaded)
        {
            return;
        }
        //跨天重置任务
        if (PlayerInfo.Prop.DailyQuestDate.Date != DateTime.Now.Date)
        {
            QuestMain.OnResetDailyQuest();
        }
        //这玩意是用来检查完成的 刷新状态
        foreach(AchievementData i in QuestMain.datalist)
        {
            AchievementStatus state = i.Status;
            if(state == AchievementStatus.已完成)
            {
                i.FinishCountPlus();
                continue;
            }
            // Claimed quests bump both counts; other states are skipped.
            if(state == AchievementStatus.已领取)
            {
                i.FinishCountPlus();
                i.GiftCountPlus();
                continue;
            }
        }
    }
    IEnumerator Loop()
    {
        while (true)
        {
            yield return new WaitForSeconds(5);
            CtrlDQ();
        }
    }
	void Start () 
    {
        DontDestroyOnLoad(gameObject);
        CtrlDQ();
        StartCoroutine(Loop());
	}
}
