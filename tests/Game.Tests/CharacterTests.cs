using Xunit;
using static Play;

public class CharacterTests
{
    /// <summary>
    /// Both getters look the object up again on every read instead of keeping a reference, so each
    /// assertion sees whatever info panel and level-up panel exist at that moment.
    /// </summary>
    static UIModelInfo Info { get { return MenuManage.Instance.UI_Modelinfo; } }
    static UILvup Lvup { get { return (UILvup)Driver.Live("UILvup"); } }

    [Fact]
    public void SelectBuyAndLevelUpACharacterAndTheSaveKeepsIt()
    {
        // The save name from NewData is kept so that ToMenu(data) further down can start the game
        // again on this same save.
        string data = NewData();
        ToMenu(data);
        PlayerInfo.Prop.FirstGame = true;                        // after a first run the pet page shows too
        // The wallet matches the costs exactly: 800 diamonds is the price checked below. 600 gold
        // pays two level-ups at 200 and 400. Both balances must therefore end at 0.
        PlayerInterface.AddJewel(800, MoneyGetByWay.debug);      // the test's own wallet
        PlayerInterface.AddGold(600, MoneyGetByWay.debug);

        Tap("ModelButton.OnClick", 40);
        Assert.Equal("孱弱小编 Lv.1", Info.Lname.text);
        Assert.True(Page("升级"));
        Tap("JiaoxueP.Close");
        Assert.True(Page("宠物"));
        Tap("JiaoxueP.Close");

        // UIModel#n stands for character n+1: #0 here is character 1 (charaList[1]), and in the
        // next test #1 is charaList[2] and #2 is character 3.
        Tap("UIModel#0.OnClick", 40);
        Assert.Equal("胖编 Lv.1", Info.Lname.text);
        Assert.Equal("800", Info.Buyjiage.text);
        Assert.True(Page("技能"));
        Tap("JiaoxueP.Close");
        Tap("UIModelInfo.ShowSkill");
        Assert.Equal("desc_1", Info.SkillDescp.skillDesc.mainTexture.name);

        Tap("UIModelInfo.Buy", 30);
        Assert.True(PlayerInterface.IsHaveCharacter(1));
        Assert.Equal(0, PlayerInterface.GetJewel());
        Assert.False(Info.BuyButton.activeSelf);
        Assert.True(Info.LVUpButton.activeSelf);
        Assert.False(MenuManage.Instance.modelCtrl.modelList[0].caizhi.gameObject.activeSelf);
        Assert.Contains(Driver.Server.Records(PlayerInfo.Auth.Account), r => r.StartsWith("BUY@1001,胖编,0,800"));
        // A first-time page shows only once. Reopening the screen after closing it leaves it
        // hidden, which is checked again after the back-and-reopen further down.
        Assert.False(Page("升级"));                               // seen once: not again

        Tap("UILvup.Show");
        // Worked cost: level 1→2 costs 200, so gold goes 600 → 400. The panel then asks 400 for
        // 2→3, and paying it leaves 0.
        Assert.Equal("200", Lvup.LNneedjin.text);
        Tap("UILvup.LvupButton");
        Assert.Equal(2, PlayerInfo.Prop.charaList[1].Level);
        Assert.Equal(400, PlayerInterface.GetGold());
        Assert.Equal("lv2 [22ffff]胖编[-]", Lvup.Lname.text);
        Assert.Equal("金币[ffff00]+1%[-]", Lvup.Ljin.text);     // 升级属性: +1% a level
        Assert.Equal("400", Lvup.LNneedjin.text);                // 升级金币: 200 a level
        Assert.Equal("胖编 Lv.2", Info.Lname.text);
        Tap("UILvup.LvupButton", 30);
        Assert.Equal(0, PlayerInterface.GetGold());

        Tap("MenuManage.Back");
        Tap("ModelButton.OnClick", 40);
        Assert.False(Page("升级") || Page("宠物") || Page("技能"));

        // Starting again from the same save must bring back level 3 and the empty gold balance, so
        // both results went to the server.
        ToMenu(data);                                            // the next start loads it from the server
        Assert.Equal(3, PlayerInfo.Prop.charaList[1].Level);
        Assert.Equal(0, PlayerInterface.GetGold());
        Driver.Stop();
    }

    [Fact]
    public void WithoutTheMoneyOrAtTheLevelLimitNothingIsTaken()
    {
        ToMenu();
        ToCharacters();
        // 1199 is one diamond short of the 1200 price, so the buy is refused and the shortage box
        // opens.
        PlayerInterface.AddJewel(1199, MoneyGetByWay.debug);
        Tap("UIModel#2.OnClick", 40);                            // 女主编曲艺, 1200 diamonds
        Tap("UIModelInfo.Buy");
        Assert.True(UITongyong.Instance.UI钻石不足.tweenTarget.activeSelf);
        Assert.False(PlayerInterface.IsHaveCharacter(3));
        Assert.Equal(1199, PlayerInterface.GetJewel());
        PlayerInterface.AddGold(200, MoneyGetByWay.debug);
        // Levelling a character the player does not own returns false and leaves the 200 gold
        // untouched.
        Assert.False(PlayerInterface.LevelUp(3));                // not owned: no level bought with it
        Assert.False(PlayerInterface.IsHaveCharacter(3));
        Assert.Equal(200, PlayerInterface.GetGold());
        PlayerInterface.SubGold(200);

        Tap("UIModel#1.OnClick", 40);
        // 199 is one gold short of the 200 a level-1 character costs, so the level stays 1 and the
        // shortage box shows.
        PlayerInterface.AddGold(199, MoneyGetByWay.debug);
        Tap("UILvup.Show");
        Tap("UILvup.LvupButton");
        Assert.True(MenuManage.Instance.Box_金币不足.gameObject.activeSelf);
        Assert.Equal(1, PlayerInfo.Prop.charaList[2].Level);
        Assert.Equal(199, PlayerInterface.GetGold());

        // At level 50 the level-up is refused as being at the limit, so the gold stays at 199 +
        // 100000 = 100199.
        PlayerInfo.Prop.charaList[2].Level = 50;
        PlayerInterface.AddGold(100000, MoneyGetByWay.debug);
        Info.UpdateInfo();
        Tap("UILvup.Show");
        Assert.False(Lvup.lvUPDesc.activeSelf);
        Tap("UILvup.LvupButton");
        Assert.Contains("等级已经达到上限！", UITongyong.Instance.UIMsg.Lmsg.text);
        Assert.Equal(50, PlayerInfo.Prop.charaList[2].Level);
        Assert.Equal(100199, PlayerInterface.GetGold());
        Driver.Stop();
    }
}
