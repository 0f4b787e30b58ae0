/*
 * Runs the save, load and ranking calls against the test server: a player saved, cleared locally
 * and loaded back, a load with the server stopped, and two accounts' ranking entries. StartLoad
 * and Rank poll frames until the status they watch changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class ServerTests
{
    static void StartLoad()
    {
        ((MonoBehaviour)Driver.Live("PlayerSave")).StartCoroutine(PlayerSave.LoadAllInfoFromServer());
        // Stops after 100 frames even if the status is still WAIT; callers assert on LoadStatus
        // themselves.
        for (int i = 0; i < 100 && PlayerSave.LoadStatus == "WAIT"; i++) Driver.Frames(1);
    }

    static void Rank(string send)
    {
        PlayerSave.UpdateRankingList(send);
        // Waits up to 100 frames for OK, then fails the test if it never came.
        for (int i = 0; i < 100 && PlayerSave.UpdateRankingListStatus != "OK"; i++) Driver.Frames(1);
        Assert.Equal("OK", PlayerSave.UpdateRankingListStatus);
    }

    [Fact]
    public void ASavedPlayerComesBackFromTheServerAfterTheLocalSaveIsCleared()
    {
        ToMenu();
        PlayerInfo.Auth.Name = "Tester";
        PlayerInfo.Prop.Gold = 777;
        PlayerSave.SaveAll();
        Driver.Frames(5);
        Assert.Equal("OK", PlayerSave.SaveStatus);

        PlayerInfo.Prop = new PlayerProp();
        PlayerInfo.Auth.Name = "";
        ((IDictionary)typeof(PlayerSave).GetField("keyList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        StartLoad();
        Assert.Equal("OK", PlayerSave.LoadStatus);
        Assert.Equal(777, PlayerInfo.Prop.Gold);
        Assert.Equal("Tester", PlayerInfo.Auth.Name);

        Driver.Server.Stop();
        StartLoad();
        // With the server stopped the load ends in an ERR(WWW): status rather than OK.
        Assert.StartsWith("ERR(WWW):", PlayerSave.LoadStatus);
        Driver.Stop();
    }

    [Fact]
    public void TwoAccountsRankingValuesComeBackHighToLowWithTheCallersPlace()
    {
        ToMenu();
        PlayerInfo.Auth.Name = "First";
        PlayerSave.SaveAll();
        Driver.Frames(5);
        Rank("SETJF:50,1|GETJF");
        SDK163.uid = "second-player";
        // Changing the uid makes a second account, whose 80 beats the first account's 50.
        Rank("SETJF:80,2|GETJF|GETPTS");

        PlayerRankingsOne jf = PlayerInfo.RankingLists.JiFen;
        // RankingList is read by place from 1: place 1 is the caller with 80 and character 2,
        // place 2 is First with 50.
        Assert.Equal(1, jf.MyRanking);
        Assert.Equal(80, jf.RankingList[1].Value.data);
        Assert.Equal(2, jf.RankingList[1].Value.usechara);
        Assert.Equal("First", jf.RankingList[2].Key);
        Assert.Equal(50, jf.RankingList[2].Value.data);
        // GETPTS was asked, but this account never set points, so it has no place and no data.
        Assert.Equal(0, PlayerInfo.RankingLists.FlyPoint.MyRanking);
        Assert.Null(PlayerInfo.RankingLists.FlyPoint.MyData);
        Driver.Stop();
    }
}
