/*
 * Checks diamond top-ups through the shop screens, judging each result from the orders file in the
 * test server's data folder, the server's PAY@ records for the account, the jewel count and the
 * message label. AndroidJavaObject.BillingAnswersPaid decides whether billing reports a purchase
 * as paid; a test sets it only inside try and resets it in finally, so later tests start with
 * billing answering unpaid.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class TopUpTests
{
    static void Run(params string[] lines)
    {
        // Exec returns whether the command ran, so a failed tap or type fails the test at that
        // step.
        foreach (string l in lines) Assert.True(Driver.Exec(l));
    }

    static string[] Orders()
    {
        string f = Path.Combine(Driver.Server.DataFolder, "orders.txt");
        // The field before the first tab is dropped from each line; a line with no tab stays whole
        // because IndexOf gives -1. A missing file counts as no orders.
        return File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Substring(l.IndexOf('\t') + 1)).ToArray() : new string[0];
    }

    static string[] Paid() { return Driver.Server.Records(PlayerInfo.Auth.Account).Where(r => r.StartsWith("PAY@")).ToArray(); }

    static string Message() { return UITongyong.Instance.UIMsg.Lmsg.text; }

    [Fact]
    public void UnpaidAddsNothingAndPaidInTheTestAddsThePackAndRecordsIt()
    {
        ToMenu();
        string uid = SDK163.uid;
        Run("tap MenuManage.Open钻石商城", "tap ZuanChongzhi.Show2", "type ZuanChongOher.InputRMB 2.35", "frames 1");
        var other = (ZuanChongOher)Driver.Live("ZuanChongOher");
        // Typing 2.35 RMB shows 2.4 RMB and 24 diamonds, so the amount is rounded to one decimal
        // and converted at 10 diamonds per RMB.
        Assert.Equal(new[] { "24", "2.4" }, new[] { other.InputZuan, other.InputRMB }.Select(i => i.GetComponentInChildren<UILabel>().text));

        Run("tap ZuanChongOher.BuyOK", "frames 10");             // the billing stand-in answers unpaid
        Assert.Equal(new[] { uid + "\t24Jewel\t2.4" }, Orders());
        Assert.Contains("支付失败。", Message());
        Assert.Equal(0, PlayerInterface.GetJewel());
        Assert.Empty(Paid());

        AndroidJavaObject.BillingAnswersPaid = true;            // only this test's own call makes it answer paid
        try
        {
            Run("tap UIMSG.Close", "tap ZuanChongzhi.Show1", "tap SDK163.Buy50", "frames 10");
        }
        finally { AndroidJavaObject.BillingAnswersPaid = false; }
        // The paid 50 pack adds 540 diamonds, credits them to the pay channel, and writes one
        // record beginning 540,50,540.
        Assert.Equal(uid + "\t540Jewel\t50", Orders().Last());
        Assert.Equal(540, PlayerInterface.GetJewel());
        Assert.Contains("支付成功", Message());
        Assert.Equal(540, PlayerInfo.OtherInfo.GetJewelFrom[(int)MoneyGetByWay.pay]);
        Assert.Single(Paid());
        Assert.StartsWith("PAY@540,50,540,", Paid()[0]);
        Driver.Stop();
    }

    [Fact]
    public void ASecondBuyWhileAnOrderIsOpenDoesNothing()
    {
        ToMenu();
        Run("tap MenuManage.Open钻石商城", "tap ZuanChongzhi.Show2", "type ZuanChongOher.InputZuan 55");
        AndroidJavaObject.BillingAnswersPaid = true;
        try
        {
            // Buy10 opens an order; Buy100 and then BuyOK for 55 diamonds come while it is still
            // open, so only the Buy10 order (100 diamonds for 10) is written, paid and credited.
            Run("tap SDK163.Buy10", "tap SDK163.Buy100", "frames 1", "tap ZuanChongOher.BuyOK", "frames 10");
        }
        finally { AndroidJavaObject.BillingAnswersPaid = false; }
        Assert.Single(Orders());
        Assert.EndsWith("\t100Jewel\t10", Orders()[0]);
        Assert.Equal(100, PlayerInterface.GetJewel());
        Assert.Single(Paid());
        Driver.Stop();
    }
}
