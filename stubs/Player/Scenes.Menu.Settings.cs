// Stands in for the Menu scene's settings window (MenuManage.UI_Setting, holding SettingPanel: sound and
// steering switches, help page, the clear-save button), the exit dialog (MenuManage.UI_Exit, UIExit), the
// account buttons that sdkPT shows on the main screen, and the menu's music (PlayBGSound) and effects
// (UIYinXiao) sources.
// Taps: MenuManage.ChangeState Seting, SettingPanel.Set声音ON / Set声音OFF / Set操作TAP / Set操作TILP /
// OpenHelp / CloseHelp, MenuManage.ChangeState Lianxi (clear save; UIMSG.Close then quits),
// UIPlayTween#n.Play False (a close or cancel button), MenuManage.Back, UIExit.Exit or MenuManage.Exit,
// MenuManage.button管理 / button达人.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMenuSettings()
    {
        MenuManage mm = Find<MenuManage>();
        GameObject panel;

        // The settings window: its switches show their state by the sprite's flip.
        GameObject root = Obj("UISetting");
        mm.UI_Setting = PlayTween(root, "UI_Setting", out panel);
        Child<UIPlayTween>(panel, "CloseButton").tweenTarget = panel;     // `tap UIPlayTween#n.Play False`
        var set = Child<SettingPanel>(panel, "SettingPanel");
        set.声音toggleS = Child<UISprite>(Label(panel, "声音", "声音").gameObject, "Toggle");
        set.操作toggleS = Child<UISprite>(Label(panel, "操作", "重力感应").gameObject, "Toggle");
        Label(panel, "HelpButton", "帮助");
        set.HelpCollider = Child<BoxCollider>(panel, "Help", false);      // closes on a tap anywhere: CloseHelp
        Label(set.HelpCollider.gameObject, "Label", "点击屏幕左右两侧转向，穿过光圈得分");
        Label(panel, "ClearButton", "清除存档");

        // The exit dialog, which Back on the main screen opens: it tweens itself (MenuManage.Start hides it).
        GameObject exit = Obj("UIExit");
        mm.UI_Exit = exit.AddComponent<UIPlayTween>();
        exit.AddComponent<UIExit>();
        Label(exit, "Label", "确定要退出游戏吗？");
        Label(exit, "OKButton", "确定");
        Label(exit, "CancelButton", "取消").gameObject.AddComponent<UIPlayTween>().tweenTarget = exit;

        // The 163 account and 达人 buttons: only the main screen (state Start) shows them.
        mm.sdkPT = PlayTween(Obj("UISDK"), "sdkPT", out panel);
        Label(panel, "button管理", "帐号管理");
        Label(panel, "button达人", "达人");

        GameObject music = Obj("BGSound");
        var source = music.AddComponent<AudioSource>();
        source.clip = new AudioClip();
        source.loop = true;
        music.AddComponent<PlayBGSound>().BGSound = source;
        GameObject effects = Obj("YinXiao");
        effects.AddComponent<UIYinXiao>().AS = effects.AddComponent<AudioSource>();
    }
}
