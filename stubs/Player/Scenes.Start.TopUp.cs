// Stands in for the diamond top-up pages of the UITongyong root (ZuanChongzhi): page 1 lists the packs
// (their buttons call SDK163.Buy10/20/50/100, "其他金额" calls ZuanChongzhi.Show2), page 2 the custom amount
// (ZuanChongOher's two inputs, each showing what it holds, and the BuyOK button).
// Taps: MenuManage.Open钻石商城, SDK163.Buy10, ZuanChongzhi.Show2 / Hide, type ZuanChongOher.InputZuan 55,
// ZuanChongOher.BuyOK; the billing stand-in's answer shows in the UIMSG box (UIMSG.Close).

public static partial class Scenes
{
    static void BuildTopUp(ZuanChongzhi shop, ZuanChongOher other)
    {
        Label(shop.page1, "Buy10", "10元 100钻石");
        Label(shop.page1, "Buy20", "20元 210钻石");
        Label(shop.page1, "Buy50", "50元 540钻石");
        Label(shop.page1, "Buy100", "100元 1100钻石");
        Label(shop.page1, "Show2", "其他金额");

        // An input's label shows its text, as NGUI's UIInput keeps it.
        foreach (UIInput input in new[] { other.InputZuan, other.InputRMB })
        {
            UILabel shown = Label(input.gameObject, "Label");
            UIInput i = input;
            EventDelegate.Add(i.onChange, () => shown.text = i.value);
        }
        Label(shop.page2, "ZuanTitle", "钻石");
        Label(shop.page2, "RMBTitle", "元");
        Label(shop.page2, "BuyOK", "购买");
    }
}
