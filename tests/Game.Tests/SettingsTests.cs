/*
 * Drives the settings panel and the menu's Back button through taps. It checks the sound and
 * control settings against the save, clearing the save, and which menu state each overlay leaves
 * behind. Close plays a named UIPlayTween backwards, as a cancel button does. Music and Effects
 * read the live audio sources that the sound setting turns off. ToMenu's result tells a first run
 * from a later one.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SettingsTests
{
    /// <summary>A close or cancel button: the UIPlayTween on the child named name of parent, played backwards.</summary>
    static void Close(GameObject parent, string name)
    {
        // Includes inactive children, so a hidden button is still found; Single requires the name
        // to be unique under parent.
        UIPlayTween button = parent.GetComponentsInChildren<UIPlayTween>(true).Single(p => p.name == name);
        // The spec is the button's index among all live UIPlayTween objects, the same Type#n form
        // as Play.Spec.
        Tap("UIPlayTween#" + Host.LiveObjects(typeof(UIPlayTween)).ToList().IndexOf(button) + ".Play false");
    }

    static AudioSource Music { get { return ((PlayBGSound)Driver.Live("PlayBGSound")).BGSound; } }
    static AudioSource Effects { get { return ((UIYinXiao)Driver.Live("UIYinXiao")).AS; } }

    [Fact]
    public void SoundOffIsSavedAndComesBackAndClearingTheSaveLeadsToAFirstRun()
    {
        string data = NewData();
        Assert.True(ToMenu(data));                                // a first run: the intro shows
        Assert.True(Music.isPlaying);
        Tap("MenuManage.ChangeState Seting");
        var set = (SettingPanel)Driver.Live("SettingPanel");
        // An unflipped sprite is the on state; after sound is turned off and the game relaunched,
        // it is flipped horizontally.
        Assert.Equal(UIBasicSprite.Flip.Nothing, set.声音toggleS.flip);
        Tap("SettingPanel.Set声音OFF");
        Tap("SettingPanel.Set操作TILP");
        Assert.False(Music.isPlaying);
        // Sound off stops the music and sets the effects volume to 0.
        Assert.Equal(0f, Effects.volume);
        // IsGyroON is true after Set操作TILP and stays true after the relaunch.
        Assert.True(PlayerInfo.Setting.IsGyroON);
        Tap("SettingPanel.OpenHelp");
        Assert.True(set.HelpCollider.gameObject.activeInHierarchy);
        Tap("SettingPanel.CloseHelp");
        Assert.False(set.HelpCollider.gameObject.activeInHierarchy);
        Close(MenuManage.Instance.UI_Setting.tweenTarget, "CloseButton");
        Assert.False(set.gameObject.activeInHierarchy);
        Assert.True(Driver.Exec("type UIpaihang.SetnameInput Ann"));   // the next save (the name's) carries the settings
        Tap("UIpaihang.SetNameOK");
        // WaitSave holds until SaveStatus leaves WAIT, so the relaunch reads the saved settings.
        WaitSave();

        Assert.False(ToMenu(data));
        Assert.False(PlayerInfo.Setting.IsMusicON);
        Assert.True(PlayerInfo.Setting.IsGyroON);
        Assert.False(Music.isPlaying);
        Assert.Equal(0f, Effects.volume);
        Tap("MenuManage.ChangeState Seting");
        set = (SettingPanel)Driver.Live("SettingPanel");
        Assert.Equal(UIBasicSprite.Flip.Horizontally, set.声音toggleS.flip);
        Assert.Equal(UIBasicSprite.Flip.Horizontally, set.操作toggleS.flip);

        Tap("MenuManage.ChangeState Lianxi");                     // clear the save: the dialog says so, closing it quits
        // The server's saved string for the account becomes null once the save is cleared.
        Until(() => Driver.Server.SavedString(PlayerInfo.Auth.Account) == null);
        Assert.Contains("存档已经清除", UITongyong.Instance.UIMsg.Lmsg.text);
        // Driver.Done is false while the message is shown and true once it is closed.
        Assert.False(Driver.Done);
        Tap("UIMSG.Close", 0);
        Assert.True(Driver.Done);

        Assert.True(ToMenu(data));                                // the intro again, sound on, no name
        Assert.True(PlayerInfo.Setting.IsMusicON);
        Assert.True(Music.isPlaying);
        Assert.Equal("", PlayerInfo.Auth.Name);
        Driver.Stop();
    }

    [Fact]
    public void BackWalksTheMenuStatesAndTheOverlaysLeaveTheStateAsItWas()
    {
        ToMenu(NewData());
        MenuManage mm = MenuManage.Instance;
        GameObject exit = mm.UI_Exit.gameObject, sdk = mm.sdkPT.tweenTarget, go = mm.Button_GO.gameObject;
        // The sdk target shows on the main screen and hides on the character screen.
        Assert.True(sdk.activeSelf);

        Tap("MenuManage.Back");                                   // main screen: the exit dialog
        Assert.True(exit.activeSelf);
        Close(exit, "CancelButton");
        Assert.False(exit.activeSelf);

        Tap("MenuManage.ChangeState Seting");                     // an overlay: Back goes on from the main screen
        Tap("MenuManage.ChangeState Paihang");
        // The Seting and Paihang overlays leave nowState at Start, so Back opens the exit dialog.
        Assert.Equal(MenuManage.MenuState.Start, mm.nowState);
        Tap("MenuManage.Back");
        Assert.True(exit.activeSelf);
        Close(exit, "CancelButton");

        Tap("MenuManage.ChangeState Quest");                      // main screen → quests → main screen
        Tap("MenuManage.Back");
        Assert.False(mm.UI_Quest.GetComponent<UIPlayTween>().tweenTarget.activeSelf);
        Assert.Equal(MenuManage.MenuState.Start, mm.nowState);

        Tap("MenuManage.ChangeState Xuanren", 40);                // characters → shop → characters → main screen
        ClosePages();
        Assert.False(sdk.activeSelf);
        Assert.True(go.activeSelf);
        Tap("MenuManage.ChangeState Shop");
        // The shop hides the GO button; Back from it returns to Xuanren and shows the button
        // again.
        Assert.False(go.activeSelf);
        Tap("MenuManage.Back");
        Assert.False(mm.UI_Shop.GetComponent<UIPlayTween>().tweenTarget.activeSelf);
        Assert.True(go.activeSelf);
        Assert.Equal(MenuManage.MenuState.Xuanren, mm.nowState);
        // Back from Xuanren reaches Start: sdk shows, GO hides, and no exit dialog opens yet.
        Tap("MenuManage.Back");
        Assert.Equal(MenuManage.MenuState.Start, mm.nowState);
        Assert.True(sdk.activeSelf);
        Assert.False(go.activeSelf);
        Assert.False(exit.activeSelf);

        Tap("MenuManage.Back");                                   // and the dialog's OK quits
        Tap("UIExit.Exit", 0);
        Assert.True(Driver.Done);
        Driver.Stop();
    }
}
