// Stands in for the Game scene: the flyer (PlayerController and the scripts on it, its three models and
// corpses), the ring chain (QuanManage with the ring prefab), the ground tiles (MapManage), the main camera
// and the in-run interface (UIManage with the HUD, countdown, pause, revive and results panels). What
// happens in a run (gifts, power-ups, skill bar, pets, bought items, fans) is in Scenes.Game.InRun.cs.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Layers the game scripts test: 8 obstacles (a ring's frame), 9 gifts, 10 the player's centre (LayerSet).</summary>
    public const int ObstacleLayer = 8, GiftLayer = 9;

    static void BuildGame()
    {
        KeepNull.Add("PlayerController.NavigateQ");    // the dash's target ring: none until a dash sets it

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<GlobalFog>();
        BuildFireworks(cam);

        // The ring chain comes first: its Start puts the flyer on the start point, which UIManage's
        // Start then keeps as the point the countdown lifts the flyer back to.
        var quans = Obj("QuanManage").AddComponent<QuanManage>();
        quans.CreatMaxcount = 10;
        quans.QuanPre = RingPrefab();
        quans.GiftPre = GiftPrefab();
        quans.Gifts_Parent = Obj("Gifts", quans.gameObject);
        GameObject ra = Obj("Roll_Action");
        ra.AddComponent<Roll_Action>();
        GameObject one = Obj("1", ra);                 // Roll_Action copies it as "2"
        Child<Roll_ActionMember>(one, "GO_Roll_Action");
        Child<Roll_ActionMember>(one, "GO_Dianju_Action");

        BuildMap();
        PlayerController player = BuildPlayer(cam);
        Obj("DGManager").AddComponent<DGManager>();
        Obj("Jiantou").AddComponent<Jiantou>();

        BuildGameInRun(player, BuildGameUI(player));
    }

    // ---------------------------------------------------------------- the flyer

    static PlayerController BuildPlayer(GameObject cam)
    {
        GameObject root = Obj("PlayerRoot");                // ZuanquanCam keeps it on the flyer and hangs the camera on it
        GameObject go = Obj("Player", root);
        go.tag = "Player";
        go.AddComponent<Rigidbody>().useGravity = false;    // the flyer's pull is PlayerController's own
        var p = go.AddComponent<PlayerController>();
        p.zuanquancam = go.AddComponent<ZuanquanCam>();
        p.zuanquancam.pkCam = cam;
        p.zuanquancam.player = p;
        p.buffctrl = go.AddComponent<BuffCtrl>();
        p.buffctrl.playerController = p;
        p.skillctrl = go.AddComponent<SkillCtrl>();
        p.skillctrl.ownergo = p;
        p.petctrl = go.AddComponent<PetCtrl>();
        p.petctrl.Player = p;
        p.PCC = go.AddComponent<PlayerCollisionCheck>();
        p.PCC.Player = p;
        foreach (var f in typeof(PlayerCollisionCheck).GetFields())     // its sounds (silent placeholders)
            if (f.FieldType == typeof(AudioClip)) f.SetValue(p.PCC, new AudioClip());
        p.PCC.gift_caixing = new[] { new AudioClip() };

        // Tuning numbers of the scene: launch and dash speeds, turning, magnet reach, and the height
        // below which a fall kills (the ground; the rings never go below the start point).
        p.InitialVelocity = 40f;
        p.NavigateSpeed = 60f;
        p.MaxTurnAngelPerSec = 90f;
        p.MagnetRange = 15f;
        p.DieHeight = 0f;

        // Models 1-3 (index 0 is unused) and a corpse prefab for each.
        p.ModelList = new GameObject[4];
        p.RagDollList = new GameObject[4];
        for (int i = 1; i <= 3; i++)
        {
            GameObject m = Obj("Model" + i, go, i == 1);
            m.AddComponent<Animator>();
            Child<SkinnedMeshRenderer>(m, "pangbian");      // the blush that flashes red as a buff runs out
            Obj("Bip001", m);
            p.ModelList[i] = m;

            GameObject rag = Obj("RagDoll" + i);
            Child<Rigidbody>(rag, "Bip001");
            Host.MakeAsset(rag);
            p.RagDollList[i] = rag;
        }
        p.PlayerModel = p.ModelList[1];
        p.PlayerModelAnimator = p.PlayerModel.GetComponent<Animator>();
        p.SMR = p.PlayerModel.transform.Find("pangbian").GetComponent<SkinnedMeshRenderer>();

        // The body that hits obstacles (off while invincible), the trigger that takes gifts and passes
        // rings, and the centre trigger that fans push.
        p.GoCollision = Obj("GoCollision", go);
        p.GoCollision.AddComponent<BoxCollider>();
        p.GoCollisionGift = Obj("GoCollisionGift", go);
        p.GoCollisionGift.AddComponent<SphereCollider>().isTrigger = true;
        p.GoCollisionChecker = Obj("GoCollisionChecker", go);
        p.GoCollisionChecker.layer = (int)LayerSet.Player_Center2;
        p.GoCollisionChecker.AddComponent<SphereCollider>().isTrigger = true;
        p.Head = Obj("Head", go);
        return p;
    }

    /// <summary>The record fireworks under the camera (PlayerController.ShowFireworks turns them on).</summary>
    static void BuildFireworks(GameObject cam)
    {
        var yh = Child<YanHua>(cam, "yanhua_xuanze", false);
        yh.gos = new GameObject[3];
        for (int i = 0; i < yh.gos.Length; i++) yh.gos[i] = Obj("yanhua" + i, yh.gameObject);
        yh.xOffsetMinXMaxY = new Vector2(-6f, 6f);
        yh.yOffsetMinXMaxY = new Vector2(0f, 4f);
        yh.zOffsetMinXMaxY = new Vector2(8f, 12f);
    }

    // ---------------------------------------------------------------- rings and ground

    /// <summary>
    /// The ring prefab: a plain ring (GO_Roll) and a saw ring (GO_Dianju), each with its Roll trigger
    /// (passing it launches the flyer on) and its frame, an obstacle whose QuanBecame names it
    /// (`hit QuanBecame#n` flies into the n-th frame).
    /// </summary>
    static Quan RingPrefab()
    {
        GameObject go = Obj("Quan");
        var q = go.AddComponent<Quan>();
        q.GO_Roll = RingVariant(q, "GO_Roll");
        q.GO_Dianju = RingVariant(q, "GO_Dianju");
        Host.MakeAsset(go);
        return q;
    }

    static GameObject RingVariant(Quan q, string name)
    {
        GameObject v = Obj(name, q.gameObject);
        var roll = Child<Roll>(v, "Roll");
        roll.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        roll.animators = new Animator[0];
        var frame = Child<QuanBecame>(v, "Frame");
        frame.thisQ = q;
        frame.gameObject.layer = ObstacleLayer;
        frame.gameObject.AddComponent<MeshRenderer>();
        frame.gameObject.AddComponent<BoxCollider>();
        return v;
    }

    /// <summary>Ground tiles: the start tile and the three worlds' groups (4, 9 and 4 tiles, as their patterns index them).</summary>
    static void BuildMap()
    {
        GameObject go = Obj("MapManage");
        var mm = go.AddComponent<MapManage>();
        mm.MapStart = Child<Map>(go, "MapStart");
        mm.Map0 = Tiles(go, "Map0_", 4);
        mm.Map1 = Tiles(go, "Map1_", 9);
        mm.Map2 = Tiles(go, "Map2_", 4);
        GameObject bg = Obj("BGSound");
        bg.AddComponent<AudioSource>().loop = true;
        mm.BGSound = bg.AddComponent<PlayBGSound>();
    }

    static Map[] Tiles(GameObject parent, string prefix, int n)
    {
        var r = new Map[n];
        for (int i = 0; i < n; i++) r[i] = Child<Map>(parent, prefix + i);
        return r;
    }

    // ---------------------------------------------------------------- the in-run interface

    static UIManage BuildGameUI(PlayerController player)
    {
        GameObject ui = Obj("UI");
        var um = Child<UIManage>(ui, "UIManage");
        um.player = player;

        // HUD: stars, metres, pause button, pause menu; the 3-2-1 countdown.
        var game = Child<UIGameP>(ui, "UIGame");
        game.gameObject.AddComponent<UIPlayTween>();
        game.星星 = Label(game.gameObject, "星星");
        game.米 = Label(game.gameObject, "米");
        game.暂停按钮 = Child<BoxCollider>(game.gameObject, "ButtonPause");   // `tap UIManage.暂停`
        game.暂停Menu = Obj("暂停Menu", game.gameObject, false);             // `tap UIManage.继续` / `tap UIManage.返回`
        Label(game.暂停Menu, "Label", "暂停");
        // The countdown sits beside the HUD, not in it: a dash hides the HUD (UIManage.IsDaohang) while the
        // countdown may still be up, and its GO must not start the run again when the HUD comes back.
        game.倒数 = Obj("倒数", ui, false);
        game.倒数.AddComponent<UIPlayAnimation>();
        game.倒数.AddComponent<UIPauseToResume>();
        var clip = game.倒数.AddComponent<CountdownClip>();
        clip.number = Label(game.倒数, "Num");
        clip.go = Obj("go", game.倒数, false);
        clip.go.AddComponent<UI321go>();
        um.UIGame = game;

        // Revive box: the price, YES (`tap UIManage.toFuhuo`) and NO (`tap UIManage.toJiesuan`).
        var die = Child<UIDieP>(ui, "UIDie");
        die.gameObject.AddComponent<UIPlayTween>();
        Label(die.gameObject, "Label", "复活");
        die.needZuan = Label(die.gameObject, "needZuan");
        GameObject anchor = Obj("Anchor", die.gameObject);
        Label(Obj("ButtonYES", anchor), "Label", "复活");
        Label(Obj("ButtonNO", anchor), "Label", "结算");
        um.UIDie = die;

        // Results: opening tween's end shows them (UIJiesuanP.Show); back (`tap UIJiesuanP.返回`), share (`tap UIJiesuanP.分享`).
        var js = Child<UIJiesuanP>(ui, "UIJiesuan");
        EventDelegate.Add(js.gameObject.AddComponent<UIPlayTween>().onFinished, js.Show);
        js.新纪录 = Child<UIPlayTween>(js.gameObject, "新纪录");
        Label(js.新纪录.gameObject, "Label", "新纪录");
        js.BGlight = Obj("BGlight", js.gameObject, false);
        js.buttonsGO = Obj("buttonsGO", js.gameObject);
        js.fenxiangGO = Obj("fenxiangGO", js.gameObject, false);
        js.fenxiangName = Label(js.fenxiangGO, "fenxiangName");
        um.UIJiesuan = js;

        // Black bars shown while a dash flies the flyer.
        GameObject bars;
        um.heibianPT = PlayTween(ui, "heibianPT", out bars);

        // Floating text and the fan comments of a new record.
        var hud = Child<UIHUD>(ui, "UIHUD");
        hud.Twlist = Obj("Twlist", hud.gameObject).transform;
        for (int i = 0; i < 3; i++)
        {
            GameObject dm = Obj("DM" + i, hud.Twlist.gameObject);
            dm.AddComponent<UILabel>();
            dm.AddComponent<TweenPosition>();
            dm.AddComponent<UIPlayTween>();
        }
        return um;
    }
}

/// <summary>
/// Stands in for the countdown panel's animation clip (3, 2, 1, GO), which NGUI plays in real time, so it
/// also runs while the game is paused: at 3 s it turns on the "go" child (UI321go starts or resumes the
/// run), at 4 s the panel turns itself off (as UIPauseToResume would).
/// </summary>
public class CountdownClip : MonoBehaviour
{
    public UILabel number;
    public GameObject go;
    float t;

    void OnEnable() { t = 0f; go.SetActive(false); number.text = "3"; }

    void Update()
    {
        t += Time.unscaledDeltaTime;
        number.text = t < 3f ? (3 - (int)t).ToString() : "GO";
        if (t >= 3f && !go.activeSelf) go.SetActive(true);
        if (t >= 4f) { go.SetActive(false); gameObject.SetActive(false); }
    }
}
