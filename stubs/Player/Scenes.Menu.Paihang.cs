// Stands in for the Menu scene's leaderboard (MenuManage.ui_paihang): the UIpaihang window with the player's
// own place and value, three tabs with their lists (PaihangList: points, distance, score) and the row prefab
// they clone (paihangItem), and the name dialog (Setname) with its input.
// Taps: MenuManage.ChangeState Paihang (the menu's leaderboard button), UIToggle#n.OnClick on a tab,
// UIPlayTween#n.Play False (the window's close button); `type UIpaihang.SetnameInput <name>`, UIpaihang.SetNameOK.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>UIToggle group of the leaderboard's tabs (积分, 距离, 表现).</summary>
    public const int PaihangTabsGroup = 61;

    /// <summary>The name input's limit: CalcStringLength counts a Chinese character as 2, so 6 of them or 12 letters.</summary>
    public const int NameCharacterLimit = 12;

    static paihangItem paihangRowPrefab;

    static void BuildMenuPaihang()
    {
        GameObject root = Obj("UIpaihang");
        var ph = root.AddComponent<UIpaihang>();
        Find<MenuManage>().ui_paihang = ph;

        GameObject window;
        ph.PaihangPT = PlayTween(root, "PaihangPT", out window);
        Child<UIPlayTween>(window, "CloseButton").tweenTarget = window;   // `tap UIPlayTween#n.Play False`
        Label(window, "Title", "排行榜");
        ph.名次 = Label(window, "名次");
        ph.分数 = Label(window, "分数");

        string[] tabs = { "积分", "距离", "表现" };
        for (int i = 0; i < tabs.Length; i++)
        {
            var list = Child<PaihangList>(window, "List" + tabs[i], i == 0);
            list.paiType = (PaihangList.paihangType)i;
            list.SView = list.gameObject.AddComponent<UIScrollView>();
            list.paihangItemPre = PaihangRowPrefab();
            Label(PageTab(window, "Tab" + tabs[i], PaihangTabsGroup, list.gameObject, i == 0).gameObject, "Label", tabs[i]);
        }

        // The name dialog, shown by UIpaihang.Start while the player has no name.
        ph.Setname = Obj("Setname", root, false);
        Label(ph.Setname, "Label", "请输入你的名字");
        ph.SetnameInput = Child<UIInput>(ph.Setname, "SetnameInput");
        ph.SetnameInput.characterLimit = NameCharacterLimit;
        EventDelegate.Add(ph.SetnameInput.onChange, ph.CharacterName);
        Label(ph.Setname, "OKButton", "确定");
    }

    /// <summary>The row prefab (an asset, outside the scene): place badge and number, character head, name and value.</summary>
    static paihangItem PaihangRowPrefab()
    {
        if (paihangRowPrefab != null) return paihangRowPrefab;
        GameObject p = Obj("paihangItem");
        var row = p.AddComponent<paihangItem>();
        p.AddComponent<UIDragScrollView>();
        row.BG = Child<UISprite>(p, "BG");
        row.PaiNum = Child<UISprite>(p, "PaiNum");
        row.Tou = Child<UISprite>(p, "Tou");
        row.LpaiNum = Label(p, "LpaiNum");
        row.LName = Label(p, "LName");
        row.LData = Label(p, "LData");
        Host.MakeAsset(p);
        return paihangRowPrefab = row;
    }
}
