/*
 * Builds the rows of a quest or achievement window. windowsType picks QuestMain or
 * AchievementMain. That list is copied, sorted by SortFlg ascending and turned into one QuestItem
 * per entry under ParentTrans, each linked to this object's scroll view. Rows rebuild on Awake, on
 * each enable and after UpdateData reloads the save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestPanel : MonoBehaviour
{

    public enum QuestWindowType
    {
        quest = 1,//任务
        chengjiu = 2,//成就
    }
    private float posPaddingY = 120;
    public Transform ParentTrans;
    public QuestItem QuestItemPre;
    List<QuestItem> itemList = new List<QuestItem>();
    public QuestWindowType windowsType;

    private void Awake()
    {
        if (ParentTrans == null)
        {
            ParentTrans = this.transform;
        }
        // Awake runs before the first OnEnable, so ParentTrans is set before either build. On
        // first activation both calls run, and the second build replaces the first set of rows.
        InitQuestItems();
    }
    private void OnEnable()
    {
        InitQuestItems();
    }
    public void UpdateData()
    {
        PlayerSave.LoadQuestAndAchieve();
        QuestMain.OpenNextQuest ( );
        //从存档中获取数据
        InitQuestItems();
    }
    void InitQuestItems()
    {
        //先删除
        for (int i = 0; i < itemList.Count; i++)
        {
            Destroy(itemList[i].gameObject);
        }
        itemList.Clear();

        UIScrollView scrollView = this.gameObject.GetComponent<UIScrollView>();

        // Sorting a copy leaves the shared data lists in their own order.
        List<AchievementData> list = new List<AchievementData>();

        //初始化
        if (windowsType == QuestWindowType.quest)
        {
            for (int i = 0; i < QuestMain.datalist.Count; i++)
            {
                list.Add(QuestMain.datalist[i]);
            }
        }
        else
        {
            for (int i = 0; i < AchievementMain.datalist.Count; i++)
            {
                list.Add(AchievementMain.datalist[i]);
            }
        }
        list.Sort(CompareSortFlg);
        for (int i = 0; i < list.Count; i++)
        {
            QuestItem item = (QuestItem)Instantiate(QuestItemPre);

            item.SetData(this, list[i]);
            item.transform.parent = ParentTrans;
            item.name = "Item_" + i;
            // Rows step down 119 units each: i of 0, 1 and 2 gives y of 0, -119 and -238.
            item.transform.localPosition = new Vector3(0, i - i * posPaddingY, 0);
            item.transform.localScale = Vector3.one;
            item.gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;

            itemList.Add(item);
        }
    }
    private static Comparison<AchievementData> CompareSortFlg = new Comparison<AchievementData>((AchievementData a, AchievementData b) =>
    {
        int f = a.SortFlg;
        int s = b.SortFlg;
        if (f == s) return 0;
        else if (f > s) return 1;
        else return -1;
    });
}
