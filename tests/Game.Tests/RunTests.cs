using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RunTests
{
    public static string NewData() { return Path.Combine(Path.GetTempPath(), "run-test-" + Guid.NewGuid().ToString("N")); }

    /// <summary>A launch (on a fresh server data folder unless one is given) to the menu.</summary>
    public static void ToMenu(string data = null)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Driver.Launch(null, data ?? NewData());
        Driver.Frames(300);
        for (int i = 0; i < Scenes.IntroPages && !PlayerInfo.Prop.HasRunedGame; i++) Tap("StartKaichang.Next");
        Until(() => Application.loadedLevelName == "Menu", 300);
        Driver.Frames(30);
    }

    public static void Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++) Driver.Frames(1);
        Assert.True(done());
    }

    public static void Tap(string what) { Assert.True(Driver.Exec("tap " + what), what); }

    /// <summary>Closes the first-time help pages that are open, as a person reads and closes them.</summary>
    public static void ClosePages()
    {
        foreach (FieldInfo f in typeof(JiaoxueP).GetFields())
            if (f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(UITongyong.Instance.UIJiaoxue)).activeSelf)
                Tap("JiaoxueP.Close");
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
            Tap("ModelButton.OnClick");
            Driver.Frames(40);
            ClosePages();
        }
        Tap("MenuManage.Go");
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

    static double Distances()
    {
        return AchievementMain.datalist.Where(d => d.myfinished is Cond_距离).Sum(d => d.myfinished.Data);
    }

    [Fact]
    public void ARunDiesIsRevivedOnceDiesAgainSettlesAndGoesBackToTheMenuWithGoldAndRecordSaved()
    {
        string data = NewData();
        ToMenu(data);
        PlayerInterface.AddJewel(15, MoneyGetByWay.debug);      // the test's own wallet: one revive (10), not two
        double distancesBefore = Distances();
        StartRun();

        Driver.Frames(30);
        Assert.True(int.Parse(UI.UIGame.米.text) > 0);
        Gift star = QuanManage.giftsGO.First(g => g.GType == LevelData.GiftType.星星0 && g.belong != null && g.gameObject.activeInHierarchy);
        Driver.Hit(star);
        Driver.Frames(1);
        Assert.Equal("1", UI.UIGame.星星.text);

        UntilDeathShows();                                      // no steering: it falls below DieHeight
        Assert.True(PlayerInfo.IsDie);
        Assert.Equal("10", UI.UIDie.needZuan.text);             // 复活钻石(0)
        Tap("UIManage.toFuhuo");
        Assert.Equal(5, PlayerInterface.GetJewel());
        Assert.False(Shown(UI.UIDie));
        Assert.True(PlayerInfo.IsPause);                        // until the countdown's Go
        Until(() => !PlayerInfo.IsPause, 150);
        Assert.False(PlayerInfo.IsDie);

        UntilDeathShows();
        Assert.Equal("20", UI.UIDie.needZuan.text);
        Tap("UIManage.toFuhuo");                                // 5 is not enough
        Assert.True(UITongyong.Instance.UI钻石不足.tweenTarget.activeSelf);
        Assert.Equal(5, PlayerInterface.GetJewel());
        Assert.Equal(1, PlayerInfo.Runtime.ReviveCount);

        Tap("UIManage.toJiesuan");
        Driver.Frames(60);
        UIJiesuanP js = UI.UIJiesuan;
        float distance = PlayerInfo.Runtime.FlyDistance, point = PlayerInfo.Runtime.FlyPoint;
        Assert.Equal(distance + 10, point);                     // 游戏结算: a metre scores 1, a star 10
        Assert.Equal(((int)distance).ToString(), js.距离.text);
        Assert.Equal(((int)point).ToString(), js.总分.text);
        Assert.Equal("1", js.操作.text);
        Assert.Equal("1", js.金币.text);                         // a star's gold
        Assert.True(Shown(js.新纪录));
        Assert.Equal(1, PlayerInterface.GetGold());
        Assert.Equal(point, PlayerInfo.Prop.HeightistFlyPoint);
        Assert.Equal(distancesBefore + distance, Distances());  // the achievements' distance totals
        Assert.Equal(1, PlayerInfo.OtherInfo.TotalGameCount);
        Until(() => PlayerInfo.RankingLists.FlyPoint.MyData != null, 60);
        Assert.Equal(point, PlayerInfo.RankingLists.FlyPoint.MyData.data);
        Assert.Equal(distance, PlayerInfo.RankingLists.FlyDistance.MyData.data);

        Tap("UIJiesuanP.返回");
        Until(() => Application.loadedLevelName == "Menu", 200);

        ToMenu(data);                                           // the next launch loads the save
        Assert.Equal(1, PlayerInterface.GetGold());
        Assert.Equal(5, PlayerInterface.GetJewel());
        Assert.Equal(point, PlayerInfo.Prop.HeightistFlyPoint);
    }

    [Fact]
    public void RevivesCostMoreEachTimeNeedTheDiamondsAndEndAfterThree()
    {
        ToMenu();
        StartRun();
        CrashIntoARing();
        Assert.Equal("10", UI.UIDie.needZuan.text);
        Tap("UIManage.toFuhuo");                                // no diamonds: nothing happens but the box
        Assert.True(UITongyong.Instance.UI钻石不足.tweenTarget.activeSelf);
        Assert.True(Shown(UI.UIDie));
        Assert.Equal(0, PlayerInfo.Runtime.ReviveCount);

        PlayerInterface.AddJewel(60, MoneyGetByWay.debug);
        foreach (int price in new[] { 10, 20, 30 })
        {
            Assert.Equal(price.ToString(), UI.UIDie.needZuan.text);
            double before = PlayerInterface.GetJewel();
            Tap("UIManage.toFuhuo");
            Assert.Equal(before - price, PlayerInterface.GetJewel());
            CrashIntoARing();
        }
        Assert.Equal(3, PlayerInfo.Runtime.ReviveCount);
        Assert.False(Shown(UI.UIDie));                          // the fourth death goes to the results
        Assert.True(Shown(UI.UIJiesuan));
        Assert.False(PlayerInterface.ReviveGold());
    }

    [Fact]
    public void ARecordIsNewOnlyWhenBeaten()
    {
        ToMenu();
        StartRun();
        UntilDeathShows();
        Tap("UIManage.toJiesuan");
        Driver.Frames(60);
        float record = PlayerInfo.Prop.HeightistFlyPoint;
        Assert.True(record > 0);
        Assert.True(Shown(UI.UIJiesuan.新纪录));
        Tap("UIJiesuanP.返回");
        Until(() => Application.loadedLevelName == "Menu", 200);

        StartRun();
        CrashIntoARing();                                       // a short run
        Tap("UIManage.toJiesuan");
        Driver.Frames(60);
        Assert.True(PlayerInfo.Runtime.FlyPoint < record);
        Assert.False(PlayerInterface.is新纪录());
        Assert.False(Shown(UI.UIJiesuan.新纪录));
        Assert.Equal(((int)record).ToString(), UI.UIJiesuan.最高分.text);
        Assert.Equal(record, PlayerInfo.Prop.HeightistFlyPoint);
    }
}
