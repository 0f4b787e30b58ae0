/*
 * Saves three typed values under test keys and reads each back with a default of the same type,
 * then checks that the web save string decodes only under the uid it was made with.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void SavedValuesReadBackWithTheirTypesAndTheWebStringDecodesForTheSameAccount()
    {
        // A logged-in uid is set first; the web string is tied to it, as the last assert shows by
        // changing it.
        SDK163.isLogin = true;
        SDK163.uid = "save-test";
        PlayerFlags flags = new PlayerFlags(64);
        flags[7] = true;
        List<PlayerBuyGoodST> goods = new List<PlayerBuyGoodST> { new PlayerBuyGoodST { index = 3, count = 2 } };
        DateTime when = new DateTime(2026, 12, 1, 8, 30, 0);

        PlayerSave.Save("T_flags", flags);
        PlayerSave.Save("T_goods", goods);
        PlayerSave.Save("T_when", when);

        // Flag 7 was set and flag 6 was not, so the loaded flags are neither all set nor all
        // clear.
        Assert.True(((PlayerFlags)PlayerSave.Load("T_flags", new PlayerFlags(64)))[7]);
        Assert.False(((PlayerFlags)PlayerSave.Load("T_flags", new PlayerFlags(64)))[6]);
        List<PlayerBuyGoodST> back = (List<PlayerBuyGoodST>)PlayerSave.Load("T_goods", new List<PlayerBuyGoodST>());
        Assert.Equal(3, back[0].index);
        Assert.Equal(2, back[0].count);
        Assert.Equal(when, (DateTime)PlayerSave.Load("T_when", DateTime.MinValue));

        string sent = PlayerSave.MakeWebSaveString();
        string web = Encoding.UTF8.GetString(PlayerSave.FromZipAndEcryptString(sent));
        // The decoded text holds the key T_when as Base64 followed by a colon.
        Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("T_when")) + ":", web);
        SDK163.uid = "other-account";
        Assert.Null(PlayerSave.FromZipAndEcryptString(sent));
    }
}
