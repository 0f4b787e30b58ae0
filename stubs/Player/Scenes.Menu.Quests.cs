// Stands in for the Menu scene's quest window (MenuManage.UI_Quest): two tabs, the daily quest list and
// the achievement list (QuestPanel), their claimable markers (QuestBGPanel), the row prefab the lists
// clone, and the menu's quest button with its marker (QuestMoxing; its click is
// `tap MenuManage.ChangeState Quest`, what its ModelButton calls). A row's claim is `tap QuestButton#n.OnClick`.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>UIToggle group of the quest window's two tabs (任务 first, 成就 second).</summary>
    public const int QuestTabsGroup = 51;

    static void BuildMenuQuests()
    {
        GameObject root = Obj("UIQuest");
        QuestItem row = QuestRow();

        var window = root.AddComponent<PanelPlayTween>();
        GameObject panel;
        root.AddComponent<UIPlayTween>().tweenTarget = panel = Obj("QuestWindow", root, false);
        Find<MenuManage>().UI_Quest = window;

        var bg = Child<QuestBGPanel>(panel, "QuestBGPanel");
        QuestPanel quests = QuestList(panel, row, QuestPanel.QuestWindowType.quest, true);
        QuestPanel achievements = QuestList(panel, row, QuestPanel.QuestWindowType.chengjiu, false);
        bg.QFinish = Marker(PageTab(panel, "Tab任务", QuestTabsGroup, quests.gameObject, true).gameObject);
        bg.CFinish = Marker(PageTab(panel, "Tab成就", QuestTabsGroup, achievements.gameObject, false).gameObject);
        window.reSetTrans = new[] { quests.transform, achievements.transform };

        GameObject button = Obj("QuestMenuButton");   // a ModelButton with state Quest; not made, so that `tap ModelButton.OnClick` stays the character screen's
        button.AddComponent<QuestMoxing>().Finish = Marker(button);
    }

    /// <summary>A list page: a scroll view holding the rows of one kind.</summary>
    static QuestPanel QuestList(GameObject parent, QuestItem row, QuestPanel.QuestWindowType kind, bool active)
    {
        var list = Child<QuestPanel>(parent, kind == QuestPanel.QuestWindowType.quest ? "QuestList" : "AchievementList", active);
        list.gameObject.AddComponent<UIScrollView>();
        list.ParentTrans = Obj("Grid", list.gameObject).transform;
        list.QuestItemPre = row;
        list.windowsType = kind;
        return list;
    }

    /// <summary>A tab of a radio group that shows page while it is on (as NGUI's UIToggledObjects does).</summary>
    static UIToggle PageTab(GameObject parent, string name, int group, GameObject page, bool on)
    {
        var toggle = Child<UIToggle>(parent, name);
        toggle.group = group;
        toggle.value = on;
        EventDelegate.Add(toggle.onChange, () => page.SetActive(UIToggle.current.value));
        return toggle;
    }

    /// <summary>A hidden "something to claim" mark.</summary>
    static GameObject Marker(GameObject parent)
    {
        GameObject m = Obj("Finish", parent, false);
        Label(m, "Label", "!");
        return m;
    }

    /// <summary>A quest/achievement row as QuestItem reads it; the state buttons carry their captions.</summary>
    static QuestItem QuestRow()
    {
        GameObject go = Obj("QuestItem");
        var q = go.AddComponent<QuestItem>();
        go.AddComponent<UIDragScrollView>();
        q.BG = Child<UISprite>(go, "BG");
        q.BG.width = 800;
        q.TIcon = Child<UITexture>(go, "TIcon");
        q.LDesc = Label(go, "LDesc");
        q.SJiangli = Child<UISprite>(go, "SJiangli");
        q.LJiangli = Label(go, "LJiangli");
        q.LJindu = Label(go, "LJindu");
        q.ButtonTrans = Obj("Buttons", go).transform;
        GameObject buttons = q.ButtonTrans.gameObject;
        q.buttons_领取 = Child<QuestButton>(buttons, "领取");
        q.buttons_领取.gameObject.AddComponent<BoxCollider>();
        Label(q.buttons_领取.gameObject, "Label", "领取");
        q.buttons_未完成 = Obj("未完成", buttons);
        Label(q.buttons_未完成, "Label", "未完成");
        q.buttons_未开启 = Obj("未开启", buttons);
        Label(q.buttons_未开启, "Label", "未开启");
        q.buttons_已领取 = Obj("已领取", buttons);
        Label(q.buttons_已领取, "Label", "已领取");
        Host.MakeAsset(go);
        return q;
    }
}
