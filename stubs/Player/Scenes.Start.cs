// Stands in for the Start scene: the UITongyong interface root (kept across scenes), the sign-in object,
// the save loader, the Lua loader, the intro and the loops that keep running in the later scenes.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Pages of the first-run intro (StartKaichang.Animators).</summary>
    public const int IntroPages = 3;

    static void BuildStart()
    {
        // The kept root is made once; loading Start again (after a logout) reuses it.
        if (UITongyong.Instance == null) BuildUITongyong();

        Obj("Camera").AddComponent<Camera>();
        Obj("PlayerSave").AddComponent<PlayerSave>();
        Obj("LuaSystem").AddComponent<LuaSystem>();
        Obj("VIT_Adder").AddComponent<VIT_Adder>();
        Obj("DailyQuestLooper").AddComponent<DailyQuestLooper>();
        Obj("LightMapManager").AddComponent<LightMapManager>();

        GameObject stm = Obj("StartToMenu");
        var toMenu = stm.AddComponent<StartToMenu>();
        GameObject intro = Obj("Kaichang", stm);
        var kaichang = intro.AddComponent<StartKaichang>();
        for (int i = 0; i < IntroPages; i++)
            kaichang.Animators.Add(Child<Animator>(intro, "Kaichang" + (i + 1), false));
        kaichang.BGAS = Child<AudioSource>(intro, "BGAS");
        toMenu.kaichang = kaichang;
    }

    /// <summary>The shared interface root: loading screen, message box, web waiting, tutorial, diamond shop, SDK object.</summary>
    static void BuildUITongyong()
    {
        GameObject root = Obj("UITongyong");
        var ty = root.AddComponent<UITongyong>();
        Obj("Camera", root).AddComponent<Camera>();
        GameObject panel;

        // Loading screen: a panel with the tip label, hidden until Show.
        var loading = Child<UIGameloadding>(root, "UIGameloadding");
        loading.PT = Obj("Panel", loading.gameObject, false);
        loading.LTip = Label(loading.PT, "LTip");
        ty.UILoadding = loading;

        // Message box: the window (text, close button) opens with PT; the backdrop is separate.
        var msg = Child<UIMSG>(root, "UIMSG");
        msg.PT = PlayTween(msg.gameObject, "PT", out panel);
        msg.Lmsg = Label(panel, "Lmsg");
        Child<UISprite>(panel, "CloseButton");                   // its click is `tap UIMSG.Close`
        msg.BKGround = Child<UISprite>(msg.gameObject, "BKGround", false);
        ty.UIMsg = msg;

        // "Not enough diamonds" box.
        ty.UI钻石不足 = PlayTween(root, "UI钻石不足", out panel);
        Label(panel, "Label", "钻石不足");

        // Diamond shop: two pages; page 2 holds the free-amount inputs (ZuanChongOher).
        var shop = Child<ZuanChongzhi>(root, "ZuanChongzhi");
        shop.PT = PlayTween(shop.gameObject, "PT", out panel);
        shop.page1 = Obj("page1", panel, false);
        shop.page2 = Obj("page2", panel, false);
        var other = Child<ZuanChongOher>(shop.page2, "ZuanChongOher");
        other.InputZuan = Child<UIInput>(shop.page2, "InputZuan");
        other.InputRMB = Child<UIInput>(shop.page2, "InputRMB");
        EventDelegate.Add(other.InputZuan.onChange, other.ChangeCallbackZuan);
        EventDelegate.Add(other.InputRMB.onChange, other.ChangeCallbackRMB);
        ty.钻石商城 = shop;

        // The waiting sign shown while signing in or talking to the server.
        var waiting = Child<UIWebWaiting>(root, "UIWebWaiting");
        Child<UISprite>(waiting.gameObject, "Spinner");
        ty.UIWebWaiting = waiting;

        ty.UIJiaoxue = Child<JiaoxueP>(root, "JiaoxueP");
        // Its help pages (art in the game) start hidden; each shows its name.
        foreach (FieldInfo page in typeof(JiaoxueP).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            GameObject go = Obj(page.Name, ty.UIJiaoxue.gameObject, false);
            Label(go, "Label", "教学 " + page.Name);
            page.SetValue(ty.UIJiaoxue, go);
        }
        ty.SoundQian = Child<UIPlaySound>(root, "SoundQian");

        // The Android bridge sends loginSuccessCallback to the object of this name.
        var sdk = Child<SDK163>(root, "SDK163");
        ty.sdk163go = sdk;
        other.sdk163 = sdk;
        BuildTopUp(shop, other);
    }
}
