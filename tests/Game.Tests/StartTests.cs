/*
 * Drives the game through Driver from launch. With fresh data, a first run must log in, load the
 * save and Lua, page through the intro and reach the menu, and a backdated login bonus must be
 * added on the next launch but not the one after. A Lua function returning two tables must come
 * back intact. Launching against an unreachable server must show the failure dialog and request
 * quit when it is closed.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class StartTests
{
    [Fact]
    public void FirstLaunchPagesThroughTheIntroToTheMenuAndAnEarlierDaysBonusIsAddedOnce()
    {
        string data = NewData();
        // Clears any server URL left in the environment before launching with a null URL.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Driver.Launch(null, data);
        Driver.Frames(150);
        Assert.True(SDK163.isLogin);
        Assert.Equal("OK", PlayerSave.LoadStatus);
        Assert.True(StartToMenu.isLUAloaded);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.NotNull(Driver.Live("StartKaichang"));
        int pages = 0;
        // Taps Next until the intro marks the game as run; the cap of 10 ends the loop if that
        // flag never sets, and the page count must then equal Scenes.IntroPages.
        while (!PlayerInfo.Prop.HasRunedGame && pages < 10) { Driver.Exec("tap StartKaichang.Next"); pages++; }
        Assert.Equal(Scenes.IntroPages, pages);
        Driver.Frames(60);
        Assert.Equal("Menu", Application.loadedLevelName);
        int points = PlayerInfo.Prop.JiFen;

        // Setting the last bonus day to yesterday makes the next launch eligible; the first launch
        // adds 30 and moves the day to today, so the second launch must add nothing more.
        PlayerInfo.Prop.LastAddLoginJF = DateTime.Now.Date.AddDays(-1);
        PlayerSave.SaveAll();
        Driver.Frames(5);
        for (int launch = 0; launch < 2; launch++)
        {
            ToMenu(data);                                        // no intro: straight to the menu
            Assert.Equal(points + 30, PlayerInfo.Prop.JiFen);
            Assert.Equal(DateTime.Now.Date, PlayerInfo.Prop.LastAddLoginJF);
        }
        Driver.Stop();
    }

    [Fact]
    public void ATableResultBelowTheTopAndAnArrayComeBackWhole()
    {
        ToMenu();
        LuaSystem.DoString("function 两表() return {a = 1}, {10, 20, 30} end");
        object[] r = LuaSystem.GlobalPCall("两表");
        // Lua numbers come back as doubles, and array entries are read by string keys, so the
        // third element is at "3".
        Assert.Equal(1.0, ((LuaData.TTABLE)r[0])["a"]);
        LuaData.TTABLE array = (LuaData.TTABLE)r[1];
        Assert.Equal(3, array.Count);
        Assert.Equal(30.0, array["3"]);
        Driver.Stop();
    }

    [Fact]
    public void WithNoServerTheFailureDialogShowsAndClosingItQuits()
    {
        // Nothing is expected to answer on port 9 of localhost, so fetching the player data fails.
        Driver.Launch("http://127.0.0.1:9/");
        Driver.Frames(150);
        Assert.Contains(Driver.ScreenTexts(), t => t.Contains("从网络获取玩家资料失败，请重新开始游戏。"));
        Assert.NotEqual("Menu", Application.loadedLevelName);
        Driver.Exec("tap UIMSG.Close");
        Assert.True(Host.QuitRequested);
        Driver.Stop();
    }
}
