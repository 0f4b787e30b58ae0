/*
 * Once a second, starting 0.1 seconds after Start, checks whether any quest has status 已完成 (or
 * failing that, any achievement) and shows Finish to match. During the first game it also opens
 * the quest tutorial when the menu is in Xuanren and that tutorial flag is still unset.
 */
using UnityEngine;

public class QuestMoxing : MonoBehaviour
{
    public GameObject Finish;
    // Use this for initialization
    void Start ( )
    {
        // The repeat finds updateQuestState by its name, so renaming that method stops the calls.
        InvokeRepeating("updateQuestState",0.1f,1);
        
    }
    /// <summary>
    /// 更新任务按钮
    /// </summary>
    void updateQuestState()
    {
        bool isFinish = false;

        for (int i = 0; i < QuestMain.datalist.Count; i++)
        {
            AchievementData data = QuestMain.datalist[i];
            if(!isFinish && data.Status== AchievementStatus.已完成)
            {
                isFinish = true;
                break;
            }
        }

        //主线
        if (!isFinish)
        {
            for (int i = 0; i < AchievementMain.datalist.Count; i++)
            {
                AchievementData data = AchievementMain.datalist[i];
                if (!isFinish && data.Status == AchievementStatus.已完成)
                {
                    isFinish = true;
                    break;
                }
            }
        }

        if(MenuManage.Instance.nowState== MenuManage.MenuState.Xuanren
            && PlayerInfo.Prop.FirstGame==true
            && PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx任务)==false
            && isFinish==true)
        {
            UITongyong.Instance.UIJiaoxue.Show任务();
        }
        Finish.SetActive(isFinish);
    }
    // Update is called once per frame
    void Update ( )
    {
    
    }
}
