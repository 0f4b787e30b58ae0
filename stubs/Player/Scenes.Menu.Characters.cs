// Stands in for the Menu scene's character parts: the stage with the three character slots (UIModelCtrl,
// UIModel, each with its model and lock) and the camera that looks at them, the button into the character
// screen (ModelButton), the character info panel (UIModelInfo, with the skill picture), the level-up panel
// (UILvup), the wallet (UIQianbao), the Go button with its stamina animation and the "not enough gold" box.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMenuCharacters()
    {
        MenuManage mm = Find<MenuManage>();

        // The stage: slots 0..2 hold models 1..3 in list order, facing the camera.
        GameObject stage = Obj("ModelStage");
        GameObject cam = Obj("ModelCamera", stage);
        cam.AddComponent<Camera>();
        cam.tag = "MainCamera";                                      // UIModel turns toward Camera.main
        cam.transform.localPosition = new Vector3(0, 1, -8);
        var ctrl = Child<UIModelCtrl>(stage, "UIModelCtrl");
        for (int i = 0; i < 3; i++)
        {
            var slot = Child<UIModel>(ctrl.gameObject, "UIModel" + (i + 1));   // its click is `tap UIModel#i.OnClick`
            slot.gameObject.AddComponent<BoxCollider>();
            slot.transform.localPosition = new Vector3(2 * i - 2, 0, 0);
            slot.transform.localRotation = Quaternion.Euler(0, 180, 0);
            var pa = Child<PlayerActionCallback>(slot.gameObject, "Model");
            pa.ani = pa.gameObject.AddComponent<Animator>();
            slot.PA = pa;
            slot.caizhi = Child<MeshRenderer>(slot.gameObject, "Lock");
            ctrl.modelList.Add(slot);
        }
        mm.modelCtrl = ctrl;

        // The main screen's button into the character screen: `tap ModelButton.OnClick`.
        var into = Child<ModelButton>(Obj("UIStartMenu"), "ModelButton_Xuanren");
        into.ButtonState = MenuManage.MenuState.Xuanren;
        into.gameObject.AddComponent<BoxCollider>();

        GameObject ui = Obj("UIXuanren");

        // Wallet: gold, diamonds, stamina.
        var wallet = Child<UIQianbao>(ui, "UIQianbao");
        wallet.Ljin = Label(wallet.gameObject, "Ljin");
        wallet.Lzuan = Label(wallet.gameObject, "Lzuan");
        wallet.Lti = Label(wallet.gameObject, "Lti");

        // Info panel: PT shows the panel itself, PTButton the row of skill, buy and level-up buttons.
        var info = Child<UIModelInfo>(ui, "UIModelInfo");
        GameObject ig = info.gameObject;
        info.PT = Child<UIPlayTween>(ig, "PT");
        info.PT.tweenTarget = ig;
        info.Lname = Label(ig, "Lname");
        info.Llvlimit = Label(ig, "Llvlimit");
        info.Ljinbi = Label(ig, "Ljinbi");
        info.Lbiaoxian = Label(ig, "Lbiaoxian");
        info.PTButton = Child<UIPlayTween>(ig, "Buttons");
        GameObject buttons = info.PTButton.gameObject;
        info.SkillButton = Obj("SkillButton", buttons);              // `tap UIModelInfo.ShowSkill`
        info.BuyButton = Obj("BuyButton", buttons);                  // `tap UIModelInfo.Buy`
        info.icon = Child<UISprite>(info.BuyButton, "icon");
        info.Buyjiage = Label(info.BuyButton, "Buyjiage");
        info.LVUpButton = Obj("LVUpButton", buttons);                // `tap UILvup.Show`
        Label(info.LVUpButton, "Label", "升级");
        var skill = Child<SkillDesc>(ui, "SkillDesc");
        GameObject skillPanel;
        skill.gameObject.AddComponent<UIPlayTween>().tweenTarget = skillPanel = Obj("SkillDescPanel", skill.gameObject, false);
        skill.skillDesc = Child<UITexture>(skillPanel, "skillDesc");
        info.SkillDescp = skill;
        mm.UI_Modelinfo = info;

        // Level-up panel: hidden until Show; `tap UILvup.LvupButton` levels up.
        var lv = Child<UILvup>(ui, "UILvup");
        GameObject panel;
        lv.PT = PlayTween(lv.gameObject, "PT", out panel);
        lv.modelTrans = Obj("Model", panel).transform;
        lv.texiao = Child<ParticleSystem>(panel, "texiao");
        lv.uiPS = Child<UIPlaySound>(panel, "uiPS");
        lv.Ldesc = Label(panel, "Ldesc");
        lv.Lname = Label(panel, "Lname");
        lv.Slct = Child<UISlider>(panel, "Slct");
        lv.SlctL = Label(lv.Slct.gameObject, "SlctL");
        lv.Slbd = Child<UISlider>(panel, "Slbd");
        lv.SlbdL = Label(lv.Slbd.gameObject, "SlbdL");
        lv.Slcc = Child<UISlider>(panel, "Slcc");
        lv.SlccL = Label(lv.Slcc.gameObject, "SlccL");
        lv.Ljin = Label(panel, "Ljin");
        lv.Lbiao = Label(panel, "Lbiao");
        lv.lvUPDesc = Obj("lvUPDesc", panel);
        lv.LNjin = Label(lv.lvUPDesc, "LNjin");
        lv.LNbiao = Label(lv.lvUPDesc, "LNbiao");
        lv.LNlabels = new UILabel[3];
        for (int i = 0; i < 3; i++) lv.LNlabels[i] = Label(lv.lvUPDesc, "LNlabel" + i);
        lv.LNneedjin = Label(lv.lvUPDesc, "LNneedjin");
        lv.Button = Obj("Button", panel);

        // Go: the button row (its collider is turned off once pressed), the blocker, the stamina -1 effect.
        mm.Button_GO = Child<UIPlayTween>(ui, "Button_GO");        // its click is `tap MenuManage.Go`
        Child<BoxCollider>(mm.Button_GO.gameObject, "GoButton");
        Label(mm.Button_GO.gameObject, "Label", "GO");
        mm.GO_Dang = Obj("GO_Dang", ui);
        mm.PlayTili = Child<UIPlayTween>(ui, "PlayTili");
        Label(mm.PlayTili.gameObject, "Label", "体力-1");
        mm.PlayTili.gameObject.SetActive(false);
        mm.PlayLizi = Child<PlayParticle>(ui, "PlayLizi");
        Child<ParticleSystem>(mm.PlayLizi.gameObject, "Lizi");

        // Shared with the shop: the box that says gold is short (shown by Play(true)).
        if (mm.Box_金币不足 == null)
        {
            mm.Box_金币不足 = Child<UIPlayTween>(Obj("UIBox"), "Box_金币不足");
            Label(mm.Box_金币不足.gameObject, "Label", "金币不足");
        }
    }
}
