/*
 * Checks three helpers directly, without the game running: number conversion, increment-or-append
 * on a key/value list, and the bad-word mask.
 */
using System.Collections.Generic;
using Xunit;

public class OwnCodeTests
{
    [Fact]
    public void ChangeTypeTurnsALuaNumberIntoTheAskedType()
    {
        // A Lua number arrives as a double; ChangeType turns 3.0 into int 3 and 1.5 into float
        // 1.5.
        Assert.Equal(3, (int)JFTools.ChangeType(3.0, typeof(int)));
        Assert.Equal(1.5f, (float)JFTools.ChangeType(1.5, typeof(float)));
    }

    [Fact]
    public void KVPairListIncAddsToAPresentKeyAndAppendsANewOne()
    {
        var list = new List<JFTools.KVPair<int, int>> { new JFTools.KVPair<int, int> { Key = 3, Value = 1 } };
        // Key 3 is present, so its value goes 1 + 2 = 3 and no entry is added; key 5 is new, so it
        // is appended with value 4.
        JFTools.KVPairListInc(ref list, 3, (JFTools.KVPair<int, int> kv, int key) => kv.Key == key, 2);
        Assert.Single(list);
        Assert.Equal(3, list[0].Value);
        JFTools.KVPairListInc(ref list, 5, (JFTools.KVPair<int, int> kv, int key) => kv.Key == key, 4);
        Assert.Equal(2, list.Count);
        Assert.Equal(5, list[1].Key);
        Assert.Equal(4, list[1].Value);
    }

    [Fact]
    public void BadWordCtrlMasksAListedWordAndLeavesACleanNameAlone()
    {
        Assert.Equal("abc****xyz", GameMessage.BadWordCtrl.CtrlBadWord("abcFUCKxyz"));
        Assert.Equal("小明", GameMessage.BadWordCtrl.CtrlBadWord("小明"));
        // After masking, ToGoodString drops the space and the comma, and the two-character word is
        // masked with two stars.
        Assert.Equal("abc****x**", JFTools.ToGoodString(GameMessage.BadWordCtrl.CtrlBadWord("abc FUCK,x傻逼")));
    }
}
