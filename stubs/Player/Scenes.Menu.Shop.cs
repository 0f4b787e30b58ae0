// Stands in for the Menu scene's shop: the UIShop window (tabs, wallet, goods pages of GoodsBox slots made
// from the GoodsBox prefab), the buy box (GoodsBuyBox) and the "not enough gold" box.
// Taps: MenuManage.OpenShopJin / OpenShopZuan, UIToggle#n.OnClick on a tab, GoodsShop.PageLeft / PageRight,
// GoodsBox#n.OnClick, GoodsBuyBox.Buy / Hide, MenuManage.Back.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The shop's tabs in UIShop.shop order (OpenShopJin shows tab 1, OpenShopZuan tab 2), with each page's grid.</summary>
    public static readonly (string name, GoodsPanel.WindowType window, int cols, int rows)[] ShopTabs =
    {
        ("道具", GoodsPanel.WindowType.道具, 3, 2),
        ("金币", GoodsPanel.WindowType.金币, 2, 2),
        ("体力", GoodsPanel.WindowType.体力, 2, 2),
        ("人物", GoodsPanel.WindowType.买人物, 3, 2),
    };

    /// <summary>Radio group of the shop tabs (the goods slots use 10 + window).</summary>
    const int ShopTabGroup = 1;

    static GameObject goodsBoxPrefab;

    static void BuildMenuShop()
    {
        MenuManage menu = Find<MenuManage>();

        // The window: PanelPlayTween shows/hides what the UIPlayTween on its object targets.
        GameObject shopGo = Obj("UIShop");
        var panel = shopGo.AddComponent<PanelPlayTween>();
        var uiShop = shopGo.AddComponent<UIShop>();
        GameObject window = Obj("ShopWindow", shopGo);
        shopGo.AddComponent<UIPlayTween>().tweenTarget = window;
        menu.UI_Shop = panel;

        var wallet = Child<UIQianbao>(window, "UIQianbao");
        wallet.Ljin = Label(wallet.gameObject, "Ljin");
        wallet.Lzuan = Label(wallet.gameObject, "Lzuan");
        wallet.Lti = Label(wallet.gameObject, "Lti");

        // Tabs: a toggle shows its page while on (what NGUI's toggled-objects wiring does).
        for (int i = 0; i < ShopTabs.Length; i++)
        {
            var tab = Child<UIToggle>(window, "Tab" + ShopTabs[i].name);
            tab.group = ShopTabGroup;
            Label(tab.gameObject, "Label", ShopTabs[i].name);
            uiShop.shop.Add(tab);
            GameObject page = Obj("Page" + ShopTabs[i].name, window, false);
            EventDelegate.Add(tab.onChange, () => page.SetActive(tab.value));

            if (i == 0)
            {
                // The recommended strip scrolls; Hide resets its scroll view.
                var tuijian = Child<GoodsTuijian>(page, "GoodsTuijian");
                tuijian.gameObject.AddComponent<UIScrollView>();
                tuijian.ParentTrans = tuijian.transform;
                tuijian.GoodsWindow = GoodsPanel.WindowType.推荐;
                tuijian.GoodsBoxPre = GoodsBoxPrefab();
                panel.reSetTrans = new[] { tuijian.transform };
            }
            var goods = Child<GoodsShop>(page, "GoodsShop");
            goods.ParentTrans = goods.transform;
            goods.GoodsWindow = ShopTabs[i].window;
            goods.PageGoodscount = new Vector2(ShopTabs[i].cols, ShopTabs[i].rows);
            goods.GoodsBoxPre = GoodsBoxPrefab();
            goods.UpdaPageButton = Label(page, "PageLeft", "上一页").gameObject;
            goods.DownPageButton = Label(page, "PageRight", "下一页").gameObject;
        }

        // The buy box: its UIPlayTween targets the box itself (MenuManage.Start hides it).
        GameObject boxGo = Obj("GoodsBuyBox");
        boxGo.AddComponent<UIPlayTween>();
        var box = boxGo.AddComponent<GoodsBuyBox>();
        box.LName = Label(boxGo, "LName");
        box.TIcon = Child<UITexture>(boxGo, "TIcon");
        box.LDesc = Label(boxGo, "LDesc");
        box.SJiage0 = Child<UISprite>(boxGo, "SJiage0");
        box.LJiage0 = Label(boxGo, "LJiage0");
        box.SJiage1 = Child<UISprite>(boxGo, "SJiage1");
        box.LJiage1 = Label(boxGo, "LJiage1");
        Label(boxGo, "BuyButton", "购买");
        menu.Box_GoodsBuy = box;

        GameObject noGold = Obj("Box金币不足");
        Label(noGold, "Label", "金币不足");
        menu.Box_金币不足 = noGold.AddComponent<UIPlayTween>();
    }

    /// <summary>The GoodsBox prefab (an asset, outside the scene): a toggle slot with name, icon, owned count and two prices.</summary>
    static GameObject GoodsBoxPrefab()
    {
        if (goodsBoxPrefab != null) return goodsBoxPrefab;
        GameObject p = Obj("GoodsBox");
        var box = p.AddComponent<GoodsBox>();
        box.LName = Label(p, "LName");
        box.TIcon = Child<UITexture>(p, "TIcon");
        box.SCount = Child<UISprite>(p, "SCount");
        box.LCount = Label(p, "LCount");
        box.SJiage0 = Child<UISprite>(p, "SJiage0");
        box.LJiage0 = Label(p, "LJiage0");
        box.SJiage1 = Child<UISprite>(p, "SJiage1");
        box.LJiage1 = Label(p, "LJiage1");
        Host.MakeAsset(p);
        return goodsBoxPrefab = p;
    }
}
