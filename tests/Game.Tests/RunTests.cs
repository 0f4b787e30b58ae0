/*
 * Flies whole runs through the Play helpers and checks the revive box's diamond prices, the
 * results screen's figures, the record, and what the save and the rankings keep. A run left
 * without steering falls and dies, while CrashIntoARing ends it early. UIManage.toFuhuo revives
 * and UIManage.toJiesuan settles. Diamonds are added with MoneyGetByWay.debug, so each test sets
 * how many revives it can pay for.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RunTests
{
    /// <summary>
    /// Sums the progress of every achievement whose counter is a Cond_距离; it is read before and
    /// after a run to see that run's distance added.
    /// </summary>
    static double Distances()
    {
        return AchievementMain.datalist.Where(d => d.myfinished is Cond_距离).Sum(d => d.myfinished.Data);
    }

    [Fact]
    public void ARunDiesIsRevivedOnceDiesAgainSettlesAndGoesBackToTheMenuWithGoldAndRecordSaved()
    {
        string data = NewData();
        ToMenu(data);
        // 15 diamonds pay the first revive (10) and leave 5, which is short of the second (20).
        PlayerInterface.AddJewel(15, MoneyGetByWay.debug);      // the test's own wallet: one revive (10), not two
        double distancesBefore = Distances();
        StartRun();

        Driver.Frames(30);
        Assert.True(int.Parse(UI.UIGame.米.text) > 0);
        // An active 星星0 star with a non-null belong; hitting it puts one star on the HUD.
        Gift star = QuanManage.giftsGO.First(g => g.GType == LevelData.GiftType.星星0 && g.belong != null && g.gameObject.activeInHierarchy);
        Driver.Hit(star);
        Driver.Frames(1);
        Assert.Equal("1", UI.UIGame.星星.text);

        UntilDeathShows();                                      // no steering: it falls below DieHeight
        Assert.True(PlayerInfo.IsDie);
        Assert.Equal("10", UI.UIDie.needZuan.text);             // 复活钻石(0)
        Tap("UIManage.toFuhuo", 0);
        Assert.Equal(5, PlayerInterface.GetJewel());
        Assert.False(Shown(UI.UIDie));
        Assert.True(PlayerInfo.IsPause);                        // until the countdown's Go
        Until(() => !PlayerInfo.IsPause, 150);
        Assert.False(PlayerInfo.IsDie);

        UntilDeathShows();
        Assert.Equal("20", UI.UIDie.needZuan.text);
        Tap("UIManage.toFuhuo", 0);                             // 5 is not enough
        // The refused revive opens the 钻石不足 box, and the wallet and ReviveCount stay as they were.
        Assert.True(UITongyong.Instance.UI钻石不足.tweenTarget.activeSelf);
        Assert.Equal(5, PlayerInterface.GetJewel());
        Assert.Equal(1, PlayerInfo.Runtime.ReviveCount);

        Tap("UIManage.toJiesuan", 60);
        UIJiesuanP js = UI.UIJiesuan;
        float distance = PlayerInfo.Runtime.FlyDistance, point = PlayerInfo.Runtime.FlyPoint;
        Assert.Equal(distance + 10, point);                     // 游戏结算: a metre scores 1, a star 10
        // The labels show the distance and the score truncated to whole numbers.
        Assert.Equal(((int)distance).ToString(), js.距离.text);
        Assert.Equal(((int)point).ToString(), js.总分.text);
        Assert.Equal("1", js.操作.text);
        Assert.Equal("1", js.金币.text);                         // a star's gold
        Assert.True(Shown(js.新纪录));
        Assert.Equal(1, PlayerInterface.GetGold());
        // On a fresh data folder any score is a record, so HeightistFlyPoint becomes this run's
        // points.
        Assert.Equal(point, PlayerInfo.Prop.HeightistFlyPoint);
        Assert.Equal(distancesBefore + distance, Distances());  // the achievements' distance totals
        Assert.Equal(1, PlayerInfo.OtherInfo.TotalGameCount);
        // The ranking entry fills in later, so it is polled for up to 60 frames.
        Until(() => PlayerInfo.RankingLists.FlyPoint.MyData != null, 60);
        Assert.Equal(point, PlayerInfo.RankingLists.FlyPoint.MyData.data);
        Assert.Equal(distance, PlayerInfo.RankingLists.FlyDistance.MyData.data);

        Tap("UIJiesuanP.返回", 0);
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
        Tap("UIManage.toFuhuo", 0);                             // no diamonds: nothing happens but the box
        Assert.True(UITongyong.Instance.UI钻石不足.tweenTarget.activeSelf);
        Assert.True(Shown(UI.UIDie));
        Assert.Equal(0, PlayerInfo.Runtime.ReviveCount);

        PlayerInterface.AddJewel(60, MoneyGetByWay.debug);
        // Prices rise by 10 with each revive; 60 diamonds pay exactly 10 + 20 + 30 and end at 0.
        foreach (int price in new[] { 10, 20, 30 })
        {
            Assert.Equal(price.ToString(), UI.UIDie.needZuan.text);
            double before = PlayerInterface.GetJewel();
            Tap("UIManage.toFuhuo", 0);
            Assert.Equal(before - price, PlayerInterface.GetJewel());
            // Each revive is followed by another crash, so after the third revive the fourth death
            // is the one checked below.
            CrashIntoARing();
        }
        Assert.Equal(3, PlayerInfo.Runtime.ReviveCount);
        Assert.False(Shown(UI.UIDie));                          // the fourth death goes to the results
        Assert.True(Shown(UI.UIJiesuan));
        // ReviveGold is false once three revives are used.
        Assert.False(PlayerInterface.ReviveGold());
    }

    [Fact]
    public void ARecordIsNewOnlyWhenBeaten()
    {
        ToMenu();
        StartRun();
        UntilDeathShows();
        Tap("UIManage.toJiesuan", 60);
        // The first run on a fresh save sets the record to its own score.
        float record = PlayerInfo.Prop.HeightistFlyPoint;
        Assert.True(record > 0);
        Assert.True(Shown(UI.UIJiesuan.新纪录));
        Tap("UIJiesuanP.返回", 0);
        Until(() => Application.loadedLevelName == "Menu", 200);

        StartRun();
        CrashIntoARing();                                       // a short run
        Tap("UIManage.toJiesuan", 60);
        // The score is below the record, so there is no 新纪录, and 最高分 shows the kept record
        // truncated.
        Assert.True(PlayerInfo.Runtime.FlyPoint < record);
        Assert.False(PlayerInterface.is新纪录());
        Assert.False(Shown(UI.UIJiesuan.新纪录));
        Assert.Equal(((int)record).ToString(), UI.UIJiesuan.最高分.text);
        Assert.Equal(record, PlayerInfo.Prop.HeightistFlyPoint);
    }
}
