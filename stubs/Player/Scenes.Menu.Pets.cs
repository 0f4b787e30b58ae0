// Stands in for the Menu scene's pet panel, which CameraDragShow opens: three pages on tabs (the pet list
// with its tier tabs, the egg shop, the fusion page with its tier tabs), the new-pet cards over them, and
// the pet card prefabs the lists clone. Taps: CameraDragShow.Show / Hide, UIToggle#n.OnClick on a tab,
// ChongBuyP.Buy1 / Buy3 / Buy5, ChongItem#n.Hidethis (a new card), ChongItem#n.OnClick (equip, unequip),
// ChongItem#n.GetGift, ChongHeP.Hecheng.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>UIToggle groups: the pages (宠物, 购买, 合成), the pet list's tier tabs (0 all, 1 星 .. 4 神) and the fusion tabs (1 星→月 .. 3 日→神).</summary>
    public const int PetPagesGroup = 43, PetTabsGroup = 41, FuseTabsGroup = 42;

    static void BuildMenuPets()
    {
        GameObject root = Obj("UIChong");
        ChongItem card = PetCard(null, "ChongItem");
        card.gameObject.AddComponent<UIDragCamera>();
        Host.MakeAsset(card.gameObject);
        ChongItem newCard = PetCard(null, "ChongItemNew");
        newCard.gameObject.AddComponent<UIPlayTween>();             // Showthis/Hidethis; its close button is `tap ChongItem#n.Hidethis`
        Host.MakeAsset(newCard.gameObject);

        // CameraDragShow.Show (the menu's pet button) opens the panel and its drag camera.
        var show = Child<CameraDragShow>(root, "CameraDragShow");
        GameObject box, drag;
        show.myBox = PlayTween(show.gameObject, "myBox", out box);
        show.dragBox = PlayTween(show.gameObject, "dragBox", out drag);

        GameObject listPage = Obj("Page宠物", box), buyPage = Obj("Page购买", box, false), fusePage = Obj("Page合成", box, false);
        Label(PageTab(box, "Tab宠物", PetPagesGroup, listPage, true).gameObject, "Label", "宠物");
        Label(PageTab(box, "Tab购买", PetPagesGroup, buyPage, false).gameObject, "Label", "购买");
        Label(PageTab(box, "Tab合成", PetPagesGroup, fusePage, false).gameObject, "Label", "合成");

        // The pet list: cards in a grid, filtered by the tier tabs.
        var items = Child<ChongItems>(listPage, "ChongItems");
        items.GridTrans = Obj("Grid", items.gameObject).transform;
        items.ItemAPre = card;
        items.draggableCamera = Child<UIDraggableCamera>(drag, "DraggableCamera");
        items.isCount0 = Label(items.gameObject, "isCount0", "还没有宠物");
        Tabs(items.gameObject, "ShowXingji", "Tab", PetTabsGroup, "全部", "星", "月", "日", "神");

        // The egg shop: one, three or five pets; the new ones show one at a time.
        var buy = Child<ChongBuyP>(buyPage, "ChongBuyP");
        buy.ChongBao = items;
        buy.jiage1 = Label(buy.gameObject, "jiage1");
        buy.jiage1_newGO = Obj("jiage1_new", buy.gameObject);
        Label(buy.jiage1_newGO, "Label", "免费");
        buy.jiage3 = Label(buy.gameObject, "jiage3");
        buy.jiage3_new = Label(buy.gameObject, "jiage3_new");
        buy.jiage5 = Label(buy.gameObject, "jiage5");
        buy.jiage5_new = Label(buy.gameObject, "jiage5_new");
        buy.dan1 = Child<TweenPosition>(buy.gameObject, "dan1");
        buy.dan3 = Child<TweenPosition>(buy.gameObject, "dan3");
        buy.dan5 = Child<TweenPosition>(buy.gameObject, "dan5");
        buy.wenhao1 = Child<TweenRotation>(buy.dan1.gameObject, "wenhao1");
        buy.wenhao3 = Child<TweenRotation>(buy.dan3.gameObject, "wenhao3");
        buy.wenhao5 = Child<TweenRotation>(buy.dan5.gameObject, "wenhao5");
        buy.Dang99 = Obj("Dang99", buy.gameObject, false);
        buy.mChongNewlist = Child<ChongNewlist>(box, "ChongNewlist");
        buy.mChongNewlist.PTItemNew = newCard;

        // The fusion panel: five material slots (each moves and spins), the result card, the price.
        var he = Child<ChongHeP>(fusePage, "ChongHeP");
        he.toDesc = Label(he.gameObject, "toDesc");
        he.toJiage = Label(he.gameObject, "toJiage");
        he.itemPre = card;
        for (int i = 0; i < he.ChongCailiao.Length; i++)
        {
            var slot = Child<TweenPosition>(he.gameObject, "Cailiao" + i);
            slot.to = new Vector3(0, -200, 0);
            Child<TweenRotation>(slot.gameObject, "Spin");
            he.ChongCailiao[i] = slot.transform;
        }
        he.hechengCollider = Child<BoxCollider>(he.gameObject, "hechengCollider", false);
        he.newPTItem = PetCard(he.gameObject, "newPTItem");
        Tabs(he.gameObject, "ShowHecheng", "HeTab", FuseTabsGroup, null, "星", "月", "日");
    }

    /// <summary>A pet card as ChongItem reads it: name, model holder, star row, text, marks, the two text buttons and the gift button.</summary>
    static ChongItem PetCard(GameObject parent, string name)
    {
        var c = Child<ChongItem>(parent, name);
        GameObject go = c.gameObject;
        go.AddComponent<BoxCollider>();
        c.LName = Label(go, "LName");
        c.ModleTrans = Obj("Model", go).transform;
        c.GridTrans = Child<ChongRankCount>(go, "Stars");
        c.GridTrans.Pre = Child<UISprite>(c.GridTrans.gameObject, "Star").gameObject;
        c.LDesc = Label(go, "LDesc");
        c.isNew = Child<UISprite>(go, "isNew");
        c.isUser = Child<UISprite>(go, "isUser");
        c.ButtonJi = Obj("ButtonJi", go);
        c.ButtonShu = Obj("ButtonShu", go);
        c.AddGift = Child<ChongItemAddgift>(go, "AddGift", false);  // its click is `tap ChongItem#n.GetGift`
        c.AddGift.gameObject.AddComponent<BoxCollider>();
        c.AddGift.icon = Child<UITexture>(c.AddGift.gameObject, "icon");
        c.AddGift.Ltime = Label(c.AddGift.gameObject, "Ltime");
        return c;
    }

    /// <summary>Tier tabs named prefix + tier name, one per named tier (tier = its place in names; a null name has
    /// no tab), sending their tier to function on target; a radio group whose first tab starts on.</summary>
    static void Tabs(GameObject target, string function, string prefix, int group, params string[] names)
    {
        bool first = true;
        for (int id = 0; id < names.Length; id++)
        {
            if (names[id] == null) continue;
            GameObject tab = Obj(prefix + names[id], target);
            Label(tab, "Label", names[id]);
            var toggle = tab.AddComponent<UIToggle>();
            toggle.group = group;
            toggle.value = first;
            first = false;
            var title = tab.AddComponent<ChongXingTitle>();
            title.funtionGO = target;
            title.functionName = function;
            title.titleID = id;
        }
    }
}
