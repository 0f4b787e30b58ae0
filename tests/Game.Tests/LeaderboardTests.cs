using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LeaderboardTests
{
    static void WaitRanking() { Until(() => PlayerSave.UpdateRankingListStatus != "WAIT"); }

    /// <summary>Another account on the server stand-in: signed in as uid, it saves its name and sends its values.</summary>
    static void OtherAccount(string uid, string name, string values)
    {
        WaitSave();
        WaitRanking();
        string me = SDK163.uid, myName = PlayerInfo.Auth.Name;
        SDK163.uid = uid;
        PlayerInfo.Auth.Name = name;
        PlayerSave.SaveAll();
        WaitSave();
        PlayerSave.UpdateRankingList(values);
        WaitRanking();
        SDK163.uid = me;
        PlayerInfo.Auth.Name = myName;
    }

    /// <summary>The shown rows of a list: "place name value character".</summary>
    static string[] Rows(string list)
    {
        return Host.LiveObjects(typeof(paihangItem)).Cast<paihangItem>()
            .Where(r => r.gameObject.activeInHierarchy && r.transform.parent.name == "List" + list)
            .Select(r => r.LpaiNum.text + " " + r.LName.text + " " + r.LData.text + " " + r.Tou.spriteName).ToArray();
    }

    [Fact]
    public void TheListsShowEveryAccountInRankOrderWithTheOwnPlaceAndTheNameIsFilteredAndSaved()
    {
        string data = NewData();
        ToMenu(data);
        UIpaihang ph = MenuManage.Instance.ui_paihang;
        Assert.True(ph.Setname.activeInHierarchy);               // no name yet: the dialog asks for one
        Tap("UIpaihang.SetNameOK");                               // an empty name is refused
        Assert.True(ph.Setname.activeInHierarchy);
        Assert.True(Driver.Exec("type UIpaihang.SetnameInput 我是fuck 大王!"));
        Assert.Equal("我是****大王", ph.SetnameInput.value);
        Tap("UIpaihang.SetNameOK", 10);
        Assert.False(ph.Setname.activeInHierarchy);

        OtherAccount("bob", "Bob", "SETJF:100,2|SETDIS:500,2|SETPTS:800,2");
        OtherAccount("carl", "Carl", "SETJF:10,3|SETDIS:900,3");

        ToMenu(data);                                             // the next start: the name is loaded, the lists fetched
        WaitRanking();
        ph = MenuManage.Instance.ui_paihang;
        Assert.Equal("我是****大王", PlayerInfo.Auth.Name);
        Assert.False(ph.Setname.activeInHierarchy);
        Tap("MenuManage.ChangeState Paihang");
        Assert.Equal(new[] { "1 Bob 100分 paihangTou2", "2 Carl 10分 paihangTou3" }, Rows("积分"));
        Assert.Equal(0, PlayerInfo.RankingLists.JiFen.MyRanking);  // no entry of the player's own: no place shown
        Assert.Equal("", ph.名次.text);
        Toggle("Tab距离", 2);
        Assert.Equal(new[] { "1 Carl 900米 paihangTou3", "2 Bob 500米 paihangTou2" }, Rows("距离"));
        Assert.Empty(Rows("积分"));

        PlayerInterface.AddJiFen(30);                             // new points: sent, and the list fetched again
        WaitRanking();
        Toggle("Tab积分", 2);
        Assert.Equal(new[] { "1 Bob 100分 paihangTou2", "2 我是****大王 30分 paihangTou" + PlayerInfo.Prop.ModelChoice, "3 Carl 10分 paihangTou3" }, Rows("积分"));
        Assert.Equal("第2名", ph.名次.text);
        Assert.Equal("30分", ph.分数.text);
        Driver.Stop();
    }
}
