/*
 * Checks stamina around the Go button: one is spent per launch, Go is refused with no stamina or
 * with a character not owned, and stamina refills on a clock that a pet shortens. The clock is
 * driven by moving Prop.lastAddVIT back by seconds and letting frames pass.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StaminaTests
{
    static string StaminaLabel { get { return ((UIQianbao)Driver.Live("UIQianbao")).Lti.text; } }

    [Fact]
    public void GoSpendsStaminaSavesAndLoadsTheGameThenStaminaComesBack()
    {
        string data = NewData();
        ToMenu(data);
        ToCharacters();
        // Points are read before Go, since a launch adds 5.
        int points = PlayerInterface.GetJiFen();

        Tap("MenuManage.Go");
        Assert.True(Page("体力"));                               // the first time, the stamina page first
        Assert.Equal(10, PlayerInterface.GetVIT());
        // Closing the page lets Go go on: stamina goes from 10 to 9 and points rise by 5.
        Tap("JiaoxueP.Close", 2);
        Assert.Equal(9, PlayerInterface.GetVIT());
        Assert.Equal(points + 5, PlayerInterface.GetJiFen());
        Assert.Equal("9", StaminaLabel);
        Driver.Frames(90);
        // After 90 frames the Game scene is loaded or still pending.
        Assert.True(Application.loadedLevelName == "Game" || Host.PendingScene == "Game");

        ToMenu(data);                                            // the save reached the server
        Assert.Equal(9, PlayerInterface.GetVIT());
        Assert.Equal(points + 5, PlayerInterface.GetJiFen());
        Assert.Equal(2, PlayerInfo.Prop.ModelChoice);
        Assert.True(PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx体力));

        // From 9, 600 s back is one refill, so stamina reaches 10.
        PlayerInfo.Prop.lastAddVIT -= 600;                       // one cycle of the clock goes by
        Driver.Frames(10);
        Assert.Equal(10, PlayerInterface.GetVIT());
        Assert.Equal("10", StaminaLabel);
        Driver.Stop();
    }

    [Fact]
    public void WithoutStaminaOrWithACharacterNotOwnedGoDoesNothing()
    {
        ToMenu();
        ToCharacters();
        // With VIT 0, Go shows the 体力不足 message and spends nothing.
        PlayerInfo.Prop.VIT = 0;
        int points = PlayerInterface.GetJiFen();
        Tap("MenuManage.Go", 60);
        Assert.Contains("亲，体力不足哦~", UITongyong.Instance.UIMsg.Lmsg.text);
        Assert.Equal(0, PlayerInterface.GetVIT());
        Tap("UIMSG.Close");

        PlayerInfo.Prop.VIT = 10;
        // The character at UIModel#2 is not owned, as the message shows; Go refuses before the
        // stamina page, with no scene pending.
        Tap("UIModel#2.OnClick", 40);
        Tap("MenuManage.Go", 60);
        Assert.Contains("尚未拥有", UITongyong.Instance.UIMsg.Lmsg.text);
        Assert.False(Page("体力"));
        Assert.Equal(10, PlayerInterface.GetVIT());
        Assert.Equal(points, PlayerInterface.GetJiFen());
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Null(Host.PendingScene);
        Driver.Stop();
    }

    [Fact]
    public void APetsRenewBonusShortensTheCycle()
    {
        ToMenu();
        PlayerInfo.Prop.VIT = 5;
        // 560 s since the last refill is short of 600 s, so without a pet there is no gain.
        PlayerInfo.Prop.lastAddVIT = JFTools.GetNowSecLong() - 560;
        Driver.Frames(10);
        Assert.Equal(5, PlayerInterface.GetVIT());               // 600 s without a pet
        PlayerInterface.SetPetProp(new[] { new PetSaveStruct(205) });   // 龙王虾: 9 minutes
        Driver.Frames(10);
        // Nine minutes is 540 s, which 560 s passes: 5 becomes 6.
        Assert.Equal(6, PlayerInterface.GetVIT());
        PlayerInfo.Prop.lastAddVIT = JFTools.GetNowSecLong() - 560;
        // The clock goes back to 560 s again, and pet 305's 540 s adds one more: 6 becomes 7.
        PlayerInterface.SetPetProp(new[] { new PetSaveStruct(305) });   // 任性小钳: 9 minutes too
        Driver.Frames(10);
        Assert.Equal(7, PlayerInterface.GetVIT());
        Driver.Stop();
    }
}
