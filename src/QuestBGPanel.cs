/*
 * Polls the quest and achievement lists about once a second. It shows QFinish or CFinish while any
 * entry in the matching list has status 已完成.
 */
using UnityEngine;


public class QuestBGPanel : MonoBehaviour
{
    private float timeNow;
    private float timeMax = 1;

    public GameObject QFinish;
    public GameObject CFinish;

    private void Update()
    {

        // timeNow starts at 0, so the first frame refreshes at once. After that, counting down
        // from timeMax spaces refreshes about one second apart.
        if (timeNow <= 0)
        {
            timeNow = timeMax;
            updateState();
        }
        else
        {
            timeNow -= Time.deltaTime;
        }
    }
    private void updateState()
    {
        bool isFinish = false;

        for (int i = 0; i < QuestMain.datalist.Count; i++)
        {
            AchievementData data = QuestMain.datalist[i];
            if (!isFinish && data.Status == AchievementStatus.已完成)
            {
                isFinish = true;
                break;
            }
        }
        QFinish.SetActive(isFinish);


        bool isAchFinish = false;

        //主线
        for (int i = 0; i < AchievementMain.datalist.Count; i++)
        {
            AchievementData data = AchievementMain.datalist[i];
            if (!isAchFinish && data.Status == AchievementStatus.已完成)
            {
                isAchFinish = true;
                break;
            }
        }
        CFinish.SetActive(isAchFinish);
    }
}
