using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The tests' shared steps: what a person does on the game, as the player program's commands.</summary>
public static class Play
{
    public static string NewData() { return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")); }

    /// <summary>A launch (on a fresh server data folder unless one is given) to the menu, the intro's pages turned on a first run (then true); waits on the game, not on a frame count.</summary>
    public static bool ToMenu(string data = null)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Driver.Launch(null, data ?? NewData());
        Func<bool> intro = () => Host.LiveObjects(typeof(StartKaichang)).Cast<StartKaichang>().Any(k => k.gameObject.activeInHierarchy);
        Until(() => Application.loadedLevelName == "Menu" || intro());
        bool first = intro();
        Driver.Frames(2);
        for (int i = 0; i < Scenes.IntroPages && intro() && !PlayerInfo.Prop.HasRunedGame; i++) Tap("StartKaichang.Next", 1);
        Until(() => Application.loadedLevelName == "Menu");
        Driver.Frames(30);
        return first;
    }

    public static void Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++) Driver.Frames(1);
        Assert.True(done());
    }

    public static void Tap(string what, int frames = 5) { Assert.True(Driver.Exec("tap " + what), what); Driver.Frames(frames); }

    /// <summary>The tap spec ("Type#n") of this live object.</summary>
    public static string Spec(Object o) { return o.GetType().Name + "#" + Host.LiveObjects(o.GetType()).ToList().IndexOf(o); }

    /// <summary>Turns on the tab (a UIToggle) of this name.</summary>
    public static void Toggle(string name, int frames = 5)
    {
        Tap(Spec(Host.LiveObjects(typeof(UIToggle)).Cast<UIToggle>().Single(t => t.name == name)) + ".OnClick", frames);
    }

    public static void WaitSave() { Until(() => PlayerSave.SaveStatus != "WAIT"); }

    /// <summary>Whether the first-time help page of this name is open.</summary>
    public static bool Page(string name)
    {
        return ((GameObject)typeof(JiaoxueP).GetField(name).GetValue(UITongyong.Instance.UIJiaoxue)).activeSelf;
    }

    /// <summary>Closes the first-time help pages that are open, as a person reads and closes them.</summary>
    public static void ClosePages()
    {
        foreach (FieldInfo f in typeof(JiaoxueP).GetFields())
            if (f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(UITongyong.Instance.UIJiaoxue)).activeSelf)
                Tap("JiaoxueP.Close", 0);
    }

    /// <summary>Into the character screen (slot 1, the owned model 2, is chosen), closing the first-time pages.</summary>
    public static void ToCharacters()
    {
        Tap("ModelButton.OnClick", 40);
        while (Page("升级") || Page("宠物")) Tap("JiaoxueP.Close");
    }

    /// <summary>From the menu: Go on the character screen, the loading, the countdown, up to the launch.</summary>
    public static void StartRun()
    {
        ToCountdown();
        Until(() => PlayerInfo.IsStart, 150);
    }

    /// <summary>From the menu: Go on the character screen and the loading, up to the countdown (the start offer is shown).</summary>
    public static void ToCountdown()
    {
        if (MenuManage.Instance.UI_Modelinfo.modelInfo == null)   // not on the character screen yet
        {
            Tap("ModelButton.OnClick", 40);
            ClosePages();
        }
        Tap("MenuManage.Go", 0);
        ClosePages();
        Until(() => Application.loadedLevelName == "Game", 300);
        Driver.Frames(1);
        Until(() => { ClosePages(); return UI.UIGame.倒数.activeSelf; }, 600);
    }

    public static UIManage UI { get { return UIManage.Instance; } }
    public static bool Shown(Component c) { return c.gameObject.activeSelf; }

    /// <summary>Waits for the end of the death (the revive box, or the results once revives are used up).</summary>
    public static void UntilDeathShows() { Until(() => Shown(UI.UIDie) || Shown(UI.UIJiesuan), 1200); }

    /// <summary>Flies into a ring's frame (once a revive's shield is gone): a quick death, then its box.</summary>
    public static void CrashIntoARing()
    {
        Crash();
        UntilDeathShows();
    }

    public static void Crash()
    {
        Until(() => !PlayerInfo.IsPause, 600);
        Driver.Frames(5);                                       // a revive's shield comes on the next steps
        Until(() => !PlayerInfo.Player.IsInvincible, 600);
        Driver.Hit(Host.LiveObjects(typeof(QuanBecame)).Cast<QuanBecame>().First(q => q.gameObject.activeInHierarchy));
        Assert.True(PlayerInfo.Player.WaitToDie);
    }

    /// <summary>From the death's box: the results, then back to the menu.</summary>
    public static void ResultsToMenu()
    {
        Tap("UIManage.toJiesuan", 60);
        Tap("UIJiesuanP.返回", 0);
        Until(() => Application.loadedLevelName == "Menu", 200);
    }
}
