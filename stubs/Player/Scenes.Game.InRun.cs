// Stands in for the Game scene's in-run parts: the gift prefab the rings scatter (stars, coloured stars,
// power-ups, diamonds), the bought-item pop-up, the skill bar, the buff icons, the buff models on the
// flyer and a fan. `hit Type#n` (Driver.Hit) delivers the trigger and collision calls that meeting them gives.
using UnityEngine;

public static partial class Scenes
{
    static void BuildGameInRun(PlayerController player, UIManage um)
    {
        GameObject ui = um.transform.parent.gameObject;

        // Bought items offered at the start and on death: an item is used with `tap GoodsUserItem.OnClick`.
        var goods = Child<GoodsUserPanel>(ui, "UIGooodsUser");
        GameObject item = Obj("GoodsUserItem");
        var gi = item.AddComponent<GoodsUserItem>();
        gi.Tween = item.AddComponent<TweenPosition>();
        gi.SIcon = Child<UITexture>(item, "SIcon");
        gi.PJindu = Child<UIProgressBar>(item, "PJindu");
        Host.MakeAsset(item);
        goods.goodsUserPre = gi;
        um.UIGooodsUser = goods;

        // The character's skill bar (hidden for a character without a skill).
        GameObject skill = Obj("UISkill", ui);
        var bar = skill.AddComponent<UISlider>();
        bar.backgroundWidget = Child<UISprite>(skill, "bg");
        bar.foregroundWidget = Child<UISprite>(skill, "fg");
        skill.AddComponent<UISkillBar>();
        um.UIskill = skill;

        // Buff icons: bought ones in a grid, running ones with their names.
        var buffs = Child<UIPlayerBuffs>(ui, "UIPlayerBuffs");
        buffs.haveTrans = Obj("haveTrans", buffs.gameObject).transform;
        GameObject have = Obj("UIBuffhave");
        var bh = have.AddComponent<UIBuffhave>();
        bh.icon = Child<UITexture>(have, "icon");
        Host.MakeAsset(have);
        buffs.havBuffPre = bh;
        GameObject now = Obj("UIBuffnow");
        var bn = now.AddComponent<UIBuffnow>();
        bn.icon = Child<UITexture>(now, "icon");
        bn.desc = Label(now, "desc");
        now.AddComponent<TweenPosition>();
        now.AddComponent<UIPlayTween>();
        Host.MakeAsset(now);
        buffs.nowBuffPre = bn;

        // Models on the flyer shown while a buff runs: the helmet (shields) and the magnet.
        BuffModel(player.gameObject, "HelmetModel", (int)Buff.BuffID.护盾, 2001);
        BuffModel(player.gameObject, "MagnetModel", -3);

        // A fan beside the start of the course, blowing across it: its zone pushes the flyer's centre along the fan's forward.
        GameObject fan = Obj("Fan");
        fan.transform.position = PlayerController.起始点 + new Vector3(0f, 0f, 120f);
        fan.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        var zone = Child<Fan_Zone>(fan, "Zone");
        zone.fan = fan.AddComponent<Fan_Main>();
        zone.addspeed = 30f;
        zone.damping = 0.2f;
        zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    }

    static void BuffModel(GameObject player, string name, params int[] buffList)
    {
        var bm = Child<BuffModels>(player, name);
        bm.BuffModel = Obj("Model", bm.gameObject, false);
        bm.buffList = buffList;
    }

    /// <summary>
    /// The gift prefab: one child per gift type that LevelData draws (Quan.AddGift clones the matching one),
    /// each a trigger on the gift layer. Stars give 1 gold, coloured stars 2 to 7; power-ups start their buff;
    /// the diamond gives one diamond.
    /// </summary>
    static GameObject GiftPrefab()
    {
        GameObject go = Obj("GiftPre");
        for (LevelData.GiftType t = LevelData.GiftType.星星0; t <= LevelData.GiftType.钻石; t++)
        {
            Gift g;
            if (t <= LevelData.GiftType.星星6)
            {
                var s = Child<Gift_Star>(go, "Gift_" + t);
                s.GoldAdd = (int)t;                         // 1 for the plain star, 2-7 for the coloured ones
                g = s;
            }
            else if (t == LevelData.GiftType.钻石)
            {
                var j = Child<Gift_jewel>(go, "Gift_" + t);
                j.jewel = 1;
                g = j;
            }
            else if (t <= LevelData.GiftType.无敌n秒)
            {
                var b = Child<Gift_BuffObj>(go, "Gift_" + t);
                b.AddBuffID = (Buff.BuffID)(t - LevelData.GiftType.磁铁 + (int)Buff.BuffID.磁铁);
                g = b;
            }
            else continue;                                  // the bought-only kinds never spawn (no weight)
            g.GType = t;
            g.gameObject.layer = GiftLayer;
            g.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        }
        Host.MakeAsset(go);
        return go;
    }
}
