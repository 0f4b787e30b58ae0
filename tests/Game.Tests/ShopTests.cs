/*
 * Buys goods through the shop's boxes and its buy dialog. It checks the wallet, the item count,
 * the labels, the server's purchase records and the save, then the refusals for lack of money,
 * then the shop's paging. Buy taps a good's box and then the dialog's Buy. Bought reads the BUY@
 * records the test server holds for the account.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ShopTests
{
    /// <summary>
    /// Taps the UIShop's shop[i] toggle; tab 0 is the item tab, going by the 道具 window asserted
    /// after it.
    /// </summary>
    static void Tab(int i) { Tap(Spec(((UIShop)Driver.Live("UIShop")).shop[i]) + ".OnClick"); }

    static GoodsBox Shown(string name)
    {
        // Matches only active boxes, so a good must be on the shown page.
        return Host.LiveObjects(typeof(GoodsBox)).Cast<GoodsBox>().Single(b => b.gameObject.activeInHierarchy && b.LName.text == name);
    }

    /// <summary>
    /// The box tap has no wait, then Buy gets ten frames for the purchase and the labels.
    /// </summary>
    static void Buy(string name) { Tap(Spec(Shown(name)) + ".OnClick", 0); Tap("GoodsBuyBox.Buy", 10); }

    static string[] Bought() { return Driver.Server.Records(PlayerInfo.Auth.Account).Where(r => r.StartsWith("BUY@")).ToArray(); }

    [Fact]
    public void BuyAnItemForGoldAndGoldForDiamondsThenTheSaveKeepsThem()
    {
        string data = NewData();
        ToMenu(data);
        PlayerInterface.AddGold(300, MoneyGetByWay.debug);      // the test's own wallet
        PlayerInterface.AddJewel(60, MoneyGetByWay.debug);

        Tap("MenuManage.OpenShopJin");
        Assert.Contains("金币X2500", Driver.ScreenTexts());
        Buy("金币X2500");
        // Worked: 300 + 2500 = 2800 gold and 60 − 50 = 10 diamonds.
        Assert.Equal(2800, PlayerInterface.GetGold());
        Assert.Equal(10, PlayerInterface.GetJewel());
        Assert.Equal("2800", ((UIQianbao)Driver.Live("UIQianbao")).Ljin.text);
        Assert.Equal("10", ((UIQianbao)Driver.Live("UIQianbao")).Lzuan.text);

        Tab(0);
        Buy("魅力磁铁");
        // 2800 − 200 = 2600 gold, and the count of item 1 becomes 1.
        Assert.Equal(2600, PlayerInterface.GetGold());
        Assert.Equal(1, PlayerInterface.GetBuyGoodCount(1));
        Assert.Equal("1", Shown("魅力磁铁").LCount.text);
        // The records are in purchase order, each with the index, the name, the gold price and the
        // diamond price.
        Assert.Equal(new[] { "BUY@101,金币X2500,0,50", "BUY@1,魅力磁铁,200,0" }, Bought());

        Tap("MenuManage.Back");
        Assert.False(((UIShop)Driver.Live("UIShop")).transform.Find("ShopWindow").gameObject.activeSelf);

        ToMenu(data);                                            // the next start loads the saved wallet and goods
        Assert.Equal(2600, PlayerInterface.GetGold());
        Assert.Equal(10, PlayerInterface.GetJewel());
        Assert.Equal(1, PlayerInterface.GetBuyGoodCount(1));
        Driver.Stop();
    }

    [Fact]
    public void WithoutTheMoneyTheNotEnoughBoxShowsAndNothingChanges()
    {
        ToMenu();
        PlayerInterface.AddGold(199, MoneyGetByWay.debug);
        Tap("MenuManage.OpenShopJin");
        Buy("金币X2500");                                        // 50 diamonds, none owned
        // Each refusal opens its own box: 钻石不足 for diamonds, Box_金币不足 for gold.
        Assert.True(UITongyong.Instance.UI钻石不足.tweenTarget.activeInHierarchy);
        Tab(0);
        Buy("魅力磁铁");                                         // 200 gold, 199 owned
        Assert.True(MenuManage.Instance.Box_金币不足.gameObject.activeInHierarchy);

        // Neither refusal took money, added an item or left a record.
        Assert.Equal(199, PlayerInterface.GetGold());
        Assert.Equal(0, PlayerInterface.GetJewel());
        Assert.Equal(0, PlayerInterface.GetBuyGoodCount(1));
        Assert.Empty(Bought());
        Driver.Stop();
    }

    [Fact]
    public void PagingShowsEveryGoodOnceAndAFullLastPageHasNoEmptyPageAfterIt()
    {
        ToMenu();
        Tap("MenuManage.OpenShopJin");                           // 4 packs on a 2x2 page: one full page
        var gold = (GoodsShop)Driver.Live("GoodsShop");
        // Four packs fill one page, so there is no next page button, and PageRight still shows the
        // same four.
        Assert.False(gold.DownPageButton.activeSelf);
        Tap("GoodsShop.PageRight");
        Assert.Equal(4, gold.GoodsBoxlist.Count(b => b.gameObject.activeSelf));

        Tab(0);                                                  // 9 items on 3x2 pages: 6, then 3, then back
        var items = (GoodsShop)Driver.Live("GoodsShop");
        Assert.Equal(GoodsPanel.WindowType.道具, items.GoodsWindow);
        Func<string[]> page = () => items.GoodsBoxlist.Where(b => b.gameObject.activeSelf).Select(b => b.LName.text).ToArray();
        string[] first = page();
        Assert.Equal(6, first.Length);
        Tap("GoodsShop.PageRight");
        // The second page holds the last three, and it has no next page button.
        Assert.Equal(new[] { "死亡接力", "死亡冲刺", "开局冲锋" }, page());
        Assert.False(items.DownPageButton.activeSelf);
        Tap("GoodsShop.PageRight");
        // PageRight on the last page wraps to the first.
        Assert.Equal(first, page());
        Tap("GoodsShop.PageLeft");
        // PageLeft from the first page goes to the last, with its three.
        Assert.Equal(3, page().Length);
        Driver.Stop();
    }
}
