/*
 * Drives the quest panel and the quest and achievement data, through the Play helpers and direct
 * QuestMain and AchievementMain calls, and checks claiming, the daily reset, a pet's bonus and
 * what the save keeps. Progress comes from real runs (RunWith20Stars, or StartRun then
 * CrashIntoARing) or from AddEventAch. Rewards come from tapping a row's claim button or from
 * SendGift. The PlayerInterface wallet and the Status of each AchievementData are the shared state
 * the asserts read. Tests that pass one data folder to a second ToMenu relaunch on it to see what
 * came back from the save.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class QuestTests
{
    /// <summary>The shown row of this quest or achievement.</summary>
    static QuestItem Row(string desc)
    {
        // Single fails the test unless exactly one active row shows this text, so hidden pooled
        // rows are skipped and a description must be unique on the shown tab.
        return Host.LiveObjects(typeof(QuestItem)).Cast<QuestItem>().Single(q => q.gameObject.activeInHierarchy && q.LDesc.text == desc);
    }

    /// <summary>The daily quest open now (one at a time; which one is random).</summary>
    static AchievementData OpenQuest() { return QuestMain.datalist.Single(d => d.Status == AchievementStatus.未完成); }

    /// <summary>A run from the menu in which the flyer picks up 20 stars, then the results and back to the menu.</summary>
    static void RunWith20Stars()
    {
        StartRun();
        for (int i = 0; i < 20; i++)
        {
            // Each hit is followed by one frame, so the pickup is handled before the next lookup
            // of an active star.
            Driver.Hit(QuanManage.giftsGO.First(g => g is Gift_Star && g.gameObject.activeInHierarchy));
            Driver.Frames(1);
        }
        // With no steering the run ends in a death, and ResultsToMenu then settles it and returns
        // to the menu.
        UntilDeathShows();
        ResultsToMenu();
        Driver.Frames(30);
    }

    [Fact]
    public void FinishedQuestsAndAchievementsAreClaimedOnceFromThePanelAndTheSaveKeepsThem()
    {
        string data = NewData();
        UnityEngine.Random.seed = 4;                            // the day's pick is random: this sequence opens quest 8
        ToMenu(data);
        AchievementData quest = OpenQuest();
        Assert.Equal("累计完成三次飞行", quest.desc);
        Tap("MenuManage.ChangeState Quest", 40);
        Assert.True(Row(quest.desc).buttons_未完成.activeSelf);
        Assert.Equal(8, Host.LiveObjects(typeof(QuestItem)).Count());
        // Tapping the claim button of an unfinished quest leaves its status as it was, and the
        // wallet of the fresh data folder stays at 0 gold and 0 diamonds.
        Tap(Spec(Row(quest.desc).buttons_领取) + ".OnClick");  // not finished: nothing to claim
        Assert.Equal(AchievementStatus.未完成, quest.Status);
        Assert.Equal(0, PlayerInterface.GetGold() + PlayerInterface.GetJewel());

        Tap("MenuManage.Back");
        RunWith20Stars();                                       // 单局成功拾取20个星星: 200 gold
        // Two crash runs after the star run make three flights in all (1 + 2), which finishes the
        // open quest 累计完成三次飞行.
        for (int i = 0; i < 2; i++) { StartRun(); CrashIntoARing(); ResultsToMenu(); }
        Driver.Frames(30);
        // Gold is read after the runs, so the claim asserts below measure only what the claims
        // add.
        double gold = PlayerInterface.GetGold();
        Tap("MenuManage.ChangeState Quest", 40);
        var bg = (QuestBGPanel)Driver.Live("QuestBGPanel");
        Assert.True(bg.QFinish.activeSelf && bg.CFinish.activeSelf);
        QuestItem row = Row(quest.desc);
        Assert.True(row.buttons_领取.gameObject.activeSelf);
        string claim = Spec(row.buttons_领取) + ".OnClick";
        Tap(claim, 0);
        Tap(claim);                                             // a second tap gives nothing more
        // Two taps still give one reward: gold rises by quest.Gift.Gold once, and the diamonds
        // equal quest.Gift.Jewel because none were owned before.
        Assert.Equal(gold + quest.Gift.Gold, PlayerInterface.GetGold());
        Assert.Equal(quest.Gift.Jewel, PlayerInterface.GetJewel());
        Assert.Equal(AchievementStatus.已领取, quest.Status);
        Assert.True(Row(quest.desc).buttons_已领取.activeSelf);
        Assert.NotEqual(quest.index, OpenQuest().index);        // the next one opens

        Toggle("Tab成就");
        const string stars = "单局成功拾取20个星星";
        Assert.Equal("1/1", Row(stars).LJindu.text);
        Tap(Spec(Row("拥有三个角色").buttons_领取) + ".OnClick");   // 1/3: refused
        Tap(Spec(Row(stars).buttons_领取) + ".OnClick");
        // Only the stars achievement paid: gold is the earlier total plus the quest's gold plus
        // 200, and the refused tap on 拥有三个角色 added nothing.
        Assert.Equal(gold + quest.Gift.Gold + 200, PlayerInterface.GetGold());
        Assert.True(Row(stars).buttons_已领取.activeSelf);
        Assert.Equal(AchievementStatus.未完成, AchievementMain.FindData(9).Status);
        Assert.Equal(quest.Gift.Jewel, PlayerInterface.GetJewel());
        gold = PlayerInterface.GetGold();

        ToMenu(data);                                           // the next start loads them from the server
        Assert.Equal(AchievementStatus.已领取, QuestMain.FindData(quest.index).Status);
        Assert.Equal(AchievementStatus.已领取, AchievementMain.FindData(1).Status);
        Assert.Equal(gold, PlayerInterface.GetGold());
        Driver.Stop();
    }

    [Fact]
    public void ANewDayResetsTheDailyQuestsButNotTheAchievements()
    {
        ToMenu();
        AchievementData quest = OpenQuest();
        // Adding the quest's own condition amount finishes it; SendGift pays once and returns
        // false on a second call for the same quest.
        QuestMain.AddEventAch(quest.index, quest.condition.Data);
        Assert.True(QuestMain.SendGift(quest.index));
        Assert.False(QuestMain.SendGift(quest.index));
        AchievementData next = OpenQuest();
        // The next quest is given partial progress, which the reset has to clear back to 0.
        QuestMain.AddEventAch(next.index, 1);
        AchievementMain.AddEventAch((int)AchvType.GetSmallType, 100);   // 100 dwarf mushrooms
        Assert.True(AchievementMain.SendGift((int)AchvType.GetSmallType));

        PlayerInfo.Prop.DailyQuestDate = DateTime.Now.AddDays(-1);   // the last reset was yesterday
        Driver.Frames(160);                                      // DailyQuestLooper looks every five seconds
        Assert.All(QuestMain.datalist, d => Assert.Equal(AchievementStatus.未开启, d.Status));
        Assert.All(QuestMain.datalist, d => Assert.Equal(0, d.myfinished.Data));
        Assert.Equal(DateTime.Now.Date, PlayerInfo.Prop.DailyQuestDate.Date);
        // The achievement claimed before the reset keeps its 已领取 status, so only the daily list is
        // reset.
        Assert.Equal(AchievementStatus.已领取, AchievementMain.FindData((int)AchvType.GetSmallType).Status);
        Driver.Stop();
    }

    [Fact]
    public void APetsQuestBonusOpensMoreDailyQuests()
    {
        ToMenu();
        PlayerInterface.SetPetProp(new[] { new PetSaveStruct(303) });   // 海洋精灵: five a day
        for (int i = 0; i < 5; i++)
        {
            AchievementData quest = OpenQuest();
            QuestMain.AddEventAch(quest.index, quest.condition.Data);
            Assert.True(QuestMain.SendGift(quest.index));
        }
        // Five quests opened one after another; after the fifth claim none is left open.
        Assert.DoesNotContain(QuestMain.datalist, d => d.Status == AchievementStatus.未完成);
        Driver.Stop();
    }

    [Fact]
    public void ProgressIsKeptThroughTheSaveToTheNextStart()
    {
        string data = NewData();
        ToMenu(data);
        AchievementData quest = OpenQuest();
        // Partial progress on both lists, short of finishing, so both statuses stay open through
        // the save.
        QuestMain.AddEventAch(quest.index, 1);
        AchievementMain.AddEventAch((int)AchvType.GetSmallType, 37);  // 37 of 100 dwarf mushrooms
        double progress = quest.myfinished.Data;
        PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);     // as the menu does when a run returns to it
        Driver.Frames(10);

        ToMenu(data);
        // The same quest is open after the relaunch, so the day's pick is loaded from the save and
        // not drawn again.
        Assert.Equal(quest.index, OpenQuest().index);
        Assert.Equal(progress, QuestMain.FindData(quest.index).myfinished.Data);
        Assert.Equal(37, AchievementMain.FindData((int)AchvType.GetSmallType).myfinished.Data);
        Assert.Equal(AchievementStatus.未完成, AchievementMain.FindData((int)AchvType.GetSmallType).Status);
        Driver.Stop();
    }
}
