using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class InRunTests
{
    /// <summary>The ring the flyer flies to now (its active variant's trigger).</summary>
    static Roll NextRing() { return QuanManage.GetNextQuan().GetlastTrans().GetComponentInChildren<Roll>(); }

    /// <summary>A gift of this kind on a ring ahead, passing rings until one has been scattered.</summary>
    static Gift GiftOf(LevelData.GiftType t)
    {
        for (int i = 0; i < 30; i++)
        {
            Gift g = QuanManage.giftsGO.FirstOrDefault(x => x.GType == t && x.belong != null && x.gameObject.activeInHierarchy);
            if (g != null) return g;
            Driver.Hit(NextRing());
            Driver.Frames(1);
        }
        throw new Exception("no " + t + " on the course");
    }

    /// <summary>Runs body with power-ups and diamonds scattered more often than the level's odds (restored after).</summary>
    static void WithOdds(Action body, params LevelData.GiftType[] kinds)
    {
        var saved = new Dictionary<LevelData.GiftType, float>(LevelData.GiftTypeGods);
        foreach (var k in kinds) LevelData.GiftTypeGods[k] = 15f;
        try { body(); }
        finally { LevelData.GiftTypeGods.Clear(); foreach (var kv in saved) LevelData.GiftTypeGods[kv.Key] = kv.Value; }
    }

    static int Count(int good) { return PlayerInterface.GetBuyGoodCount(good); }
    static BuffCtrl Buffs { get { return PlayerInfo.Player.buffctrl; } }
    static bool OnScreen(string text) { return Driver.ScreenTexts().Contains(text); }
    static void Seconds(float s) { Driver.Frames((int)(s * 30) + 2); }

    /// <summary>Flies on for s seconds, passing a ring each second so as not to fall.</summary>
    static void Fly(float s)
    {
        for (; s >= 1f; s -= 1f) { Driver.Hit(NextRing()); Driver.Frames(30); }
        Seconds(s);
    }

    [Fact]
    public void ARingAStarAPowerUpADiamondAndABoughtDeathRelayInOneRun()
    {
        string data = NewData();
        ToMenu(data);
        PlayerInterface.AddJewel(50, MoneyGetByWay.debug);      // the test's own wallet
        PlayerInterface.AddGold(200, MoneyGetByWay.debug);
        Assert.True(PlayerInterface.BuyItem(9));                 // 死亡接力, 50 diamonds
        ToCharacters();
        Tap("UILvup.Show");
        Tap("UILvup.LvupButton");                               // level 2: coloured stars give 1% more (彩星增益)
        WithOdds(() =>
        {
            StartRun();
            Quan first = QuanManage.GetNextQuan();
            Driver.Hit(NextRing());
            Assert.Equal(1, PlayerInfo.Runtime.FlyRollCount);
            Assert.Same(first.NextQuan, QuanManage.GetNextQuan());
            float speed = PlayerInfo.Player.rigidbody.velocity.magnitude;   // launched on: 30 + 1/10, less going up, more going down
            Assert.Contains(new[] { 1f, 0.85f, 1.15f }, f => Mathf.Abs(speed - 30.1f * f) < 0.01f);

            Driver.Hit(GiftOf(LevelData.GiftType.星星0));
            var colour = (Gift_Star)GiftOf(LevelData.GiftType.星星3);
            Driver.Hit(colour);
            Driver.Frames(1);
            float shown = float.Parse(UIHUD.Instance.hudeLabel.text.Substring(2));
            Assert.Equal(colour.GoldAdd * 1.01f, shown, 0.0001f);
            Assert.Equal(1 + shown, PlayerInfo.Runtime.StarCount); // the bonus shown is the bonus added
            Assert.Equal(PlayerInfo.Runtime.StarCount.ToString(), UI.UIGame.星星.text);

            Driver.Hit(GiftOf(LevelData.GiftType.钻石));
            Assert.Equal(1, PlayerInterface.GetJewel());

            Driver.Hit(GiftOf(LevelData.GiftType.磁铁));
            Driver.Frames(2);
            Assert.True(PlayerInfo.Player.UseMagnet);
            Assert.True(OnScreen("魅力磁铁"));
        }, LevelData.GiftType.磁铁, LevelData.GiftType.钻石, LevelData.GiftType.星星3);

        Crash();
        Until(() => !Shown(UI.UIGame), 90);                     // 2 s on, the bought item is offered for 3 s
        Assert.False(Shown(UI.UIDie));
        int model = PlayerInfo.Player.ModelID;
        Tap("GoodsUserItem.OnClick", 0);
        Assert.False(PlayerInfo.IsDie);
        Assert.NotEqual(model, PlayerInfo.Player.ModelID);      // the relay goes on with another character
        Assert.Equal(0, Count(9));
        Seconds(4);
        Assert.False(Shown(UI.UIDie));                          // used: the revive box never came

        CrashIntoARing();                                       // nothing left to offer
        Assert.True(Shown(UI.UIDie));
        ResultsToMenu();
        ToMenu(data);
        Assert.Equal(0, Count(9));
        Assert.Equal(1, PlayerInterface.GetJewel());
    }

    [Fact]
    public void BuffsRunOutOnTimeARepeatRestartsTheTimerAndGrowingAndShrinkingReplaceEachOther()
    {
        ToMenu();
        WithOdds(() =>
        {
            StartRun();
            Driver.Hit(GiftOf(LevelData.GiftType.变大));
            Driver.Frames(1);
            Assert.Equal(10f, PlayerInfo.Player.PlayerScale);
            Assert.True(PlayerInfo.Player.IsInvincible);
            Driver.Hit(GiftOf(LevelData.GiftType.变小));
            Driver.Frames(1);
            Assert.False(Buffs.HasBuff(5));
            Assert.Equal(0.2f, PlayerInfo.Player.PlayerScale);
            Assert.True(Buffs.HasBuff(9002));                   // the giant's end leaves a short shield

            Driver.Hit(GiftOf(LevelData.GiftType.得分翻倍));
            Fly(5);
            Driver.Hit(GiftOf(LevelData.GiftType.得分翻倍));      // a second one: 15 s again from now
            Driver.Frames(1);
            Assert.True(Buffs.FindBuff(3).LifeSecondLeft > 14.5f);
            float stars = PlayerInfo.Runtime.StarCount;
            Driver.Hit(GiftOf(LevelData.GiftType.星星0));
            Assert.Equal(stars + 2, PlayerInfo.Runtime.StarCount);   // doubled
        }, LevelData.GiftType.得分翻倍, LevelData.GiftType.变大, LevelData.GiftType.变小);
        Seconds(14.5f);                                         // (the timers run on after a fall too)
        Assert.True(Buffs.HasBuff(3));
        Seconds(1);
        Assert.False(Buffs.HasBuff(3));
        Assert.False(OnScreen("得分翻倍"));
    }

    [Fact]
    public void AHelmetAbsorbsOneHit()
    {
        ToMenu();
        WithOdds(() =>
        {
            StartRun();
            Driver.Hit(GiftOf(LevelData.GiftType.护盾));
            Driver.Frames(1);
            Assert.True(PlayerInfo.Player.IsInvincible);
        }, LevelData.GiftType.护盾);
        Driver.Hit(Host.LiveObjects(typeof(QuanBecame)).Cast<QuanBecame>().First(q => q.gameObject.activeInHierarchy));
        Driver.Frames(1);
        Assert.False(PlayerInfo.Player.WaitToDie);
        Seconds(0.2f);
        Assert.False(Buffs.HasBuff(2));
        CrashIntoARing();                                       // the next one kills
        Assert.True(PlayerInfo.IsDie);
    }

    [Fact]
    public void AFanPushesTheFlyerByThePhysicsStepNotByTheFrame()
    {
        ToMenu();
        StartRun();
        var zone = (Fan_Zone)Driver.Live("Fan_Zone");
        Vector3 across = zone.fan.transform.forward;
        float push = zone.addspeed - (PlayerInfo.Player.transform.position - zone.fan.transform.position).magnitude * zone.damping;
        float before = Vector3.Dot(PlayerInfo.Player.rigidbody.velocity, across);
        Driver.Hit(zone);                                       // the flyer's centre stays in the zone for one physics step
        Driver.Frames(1);
        Assert.Equal(push * Time.fixedDeltaTime, Vector3.Dot(PlayerInfo.Player.rigidbody.velocity, across) - before, 0.005f);
    }

    [Fact]
    public void TheFlyerIsAlwaysOverTheCurrentGroundTileAlongTheCourseAndThroughWorldChanges()
    {
        ToMenu();
        UnityEngine.Random.seed = 31;                           // a course that turns back and sideways: worlds 0, the nine-tile 1 (ring 39), 0 (ring 82)
        WithOdds(() =>
        {
            StartRun();
            MapManage map = MapManage.mapmange;
            for (int ring = 0; ring < 85; ring++)               // dashes (无敌n秒) take the flyer along the course, ring to ring
            {
                Gift dash = QuanManage.giftsGO.FirstOrDefault(g => g.GType == LevelData.GiftType.无敌n秒 && g.belong != null && g.gameObject.activeInHierarchy);
                if (!PlayerInfo.Player.InNavigate && dash != null) Driver.Hit(dash);
                Driver.Hit(NextRing());
                for (int f = 0; f < 30; f++)
                {
                    Driver.Frames(1);
                    Vector3 d = PlayerInfo.Player.transform.position - map.MapCurrent.position;
                    Assert.True(Mathf.Abs(d.x) < map.map_size / 2 + 5 && Mathf.Abs(d.z) < map.map_size / 2 + 5, "off the current tile at ring " + ring);   // half a tile and a frame's flight
                }
            }
            Assert.Equal(0, map.nowStyle);
        }, LevelData.GiftType.无敌n秒);
    }

    [Fact]
    public void BoughtItemsAreUsedUpOnlyWhenTapped()
    {
        ToMenu();
        PlayerInterface.AddJewel(80, MoneyGetByWay.debug);
        Assert.True(PlayerInterface.BuyItem(10));                // 死亡冲刺
        Assert.True(PlayerInterface.BuyItem(11));                // 开局冲锋
        StartRun();
        Seconds(4);                                             // the start offer goes by untapped
        Assert.False(Buffs.HasBuff(11));
        Assert.False(PlayerInfo.Player.InNavigate);
        Assert.Equal(1, Count(11));
        CrashIntoARing();                                       // the death offer goes by too: the revive box
        Assert.True(Shown(UI.UIDie));
        Assert.Equal(1, Count(10));
        ResultsToMenu();

        ToCountdown();
        Tap("GoodsUserItem.OnClick", 0);                        // during the countdown
        Until(() => PlayerInfo.IsStart, 150);
        Seconds(1);
        Assert.Equal(0, Count(11));
        Assert.True(Buffs.HasBuff(1011));                       // the dash
        Assert.True(PlayerInfo.Player.InNavigate);
        Until(() => { Fly(1); return !PlayerInfo.Player.InNavigate; }, 20);   // the dash ends, the HUD comes back
        float distance = PlayerInfo.Runtime.FlyDistance;
        Fly(5);
        Assert.True(PlayerInfo.Runtime.FlyDistance > distance); // the same run goes on
    }
}
