/*
 * Keeps the shop catalogue as a static dictionary from item index to GoodOne. The static
 * constructor fills it with built-in entries, and SetGoodListFromJson can replace the whole set
 * from a JSON array. Each GoodOne has a window, a GoodType, display text, gold and jewel prices,
 * and an args array whose layout depends on the GoodType. Callers read entries by indexing
 * SellGoodList, which throws on a missing key, or through FindGood, which returns null instead.
 */
using System.Collections.Generic;
using LitJson;
public class GoodList
{
    /// <summary>
    /// The GoodType decides how an entry's args are laid out; the first built-in entry of each type
    /// below shows the layout.
    /// </summary>
    public enum GoodType
    {
        AddBuffAtStart,
        AddCharaceter,
        ChangeMoney,
        AddItemSpawnChance,
        GoodReferences,
        AddRankPets,
        ChangeRankPets,
    }
    public class GoodOne
    {
        /// <summary>
        /// Both constructors copy each argument into its field. When no extra args are passed,
        /// params makes args an empty array rather than null.
        /// </summary>
        public GoodOne(int _index, GoodsPanel.WindowType _windowindex, GoodType _type, string _icon, string _name, string _desc, int _priceGold, int _priceJewel, params object[] _args)
        {
            index = _index;
            windowindex = _windowindex;
            type = _type;
            icon = _icon;
            name = _name;
            desc = _desc;
            priceGold = _priceGold;
            priceJewel = _priceJewel;
            args = _args;
        }
        public GoodOne(int _index, GoodsPanel.WindowType _windowindex, GoodType _type, int _icon, string _name, string _desc, int _priceGold, int _priceJewel, params object[] _args)
        {
            index = _index;
            windowindex = _windowindex;
            type = _type;
            // Builds the icon path from the number, so 8 becomes icon/djtb_8.
            icon = "icon/djtb_"+_icon;
            name = _name;
            desc = _desc;
            priceGold = _priceGold;
            priceJewel = _priceJewel;
            args = _args;
        }
        public int index;
        public GoodsPanel.WindowType windowindex;
        public GoodType type;
        public string name;
        public string desc;
        public string icon;
        public int priceGold;
        public int priceJewel;
        public object[] args;
        /// <summary>
        /// No constructor sets haveCount, so it starts at 0.
        /// </summary>
        public int haveCount;
    }

    /// <summary>
    /// Values 1 to 3 are explicit; each ChangeMoney entry carries one of them as its first arg.
    /// </summary>
    public enum GoodMoneyType
    {
        Gold = 1,
        Jewel = 2,
        VIT = 3,
    }
    static GoodList()
    {
        // Every key given to Add equals the entry's own index. Add throws on a repeated key, so
        // each index can appear only once here.
        SellGoodList = new Dictionary<int, GoodOne>();

        // GoodReferences entries have no icon, name or price; their single arg, 9, 10 or 11, is
        // also the key of an AddBuffAtStart entry below.
        SellGoodList.Add(90002, new GoodOne(90002, GoodsPanel.WindowType.推荐, GoodType.GoodReferences, string.Empty, string.Empty, string.Empty, 0, 0,
            new object[] { 9 }));
        SellGoodList.Add(90003, new GoodOne(90003, GoodsPanel.WindowType.推荐, GoodType.GoodReferences, string.Empty, string.Empty, string.Empty, 0, 0,
            new object[] { 10 }));
        SellGoodList.Add(90004, new GoodOne(90004, GoodsPanel.WindowType.推荐, GoodType.GoodReferences, string.Empty, string.Empty, string.Empty, 0, 0,
            new object[] { 11}));
        // AddItemSpawnChance args are a LevelData.GiftType followed by 0 and 0.5; the first three
        // entries cost gold and the next three cost jewels.
        SellGoodList.Add(1, new GoodOne(1, GoodsPanel.WindowType.道具, GoodType.AddItemSpawnChance, "icon/djtb_1", "魅力磁铁",
            "吸引沿途的星星。沿途出现几率提升10%。", 200, 0,
            new object[] { global::LevelData.GiftType.磁铁, 0, .5f }));
        SellGoodList.Add(2, new GoodOne(2, GoodsPanel.WindowType.道具, GoodType.AddItemSpawnChance, "icon/djtb_2", "环保安全帽",
            "保护小编，吸收一次伤害。沿途出现几率提升10%。", 200, 0,
            new object[] { global::LevelData.GiftType.护盾, 0, .5f }));
        SellGoodList.Add(3, new GoodOne(3, GoodsPanel.WindowType.道具, GoodType.AddItemSpawnChance, "icon/djtb_3", "得分翻倍",
            "使用以后金币翻倍。沿途出现几率提升10%。", 400, 0,
            new object[] { global::LevelData.GiftType.得分翻倍, 0, .5f }));
        SellGoodList.Add(4, new GoodOne(4, GoodsPanel.WindowType.道具, GoodType.AddItemSpawnChance, "icon/djtb_4", "侏儒蘑菇",
            "缩小以后，变得更容易钻圈。沿途出现几率提升10%。", 0, 40,
            new object[] { global::LevelData.GiftType.变小, 0, .5f }));
        SellGoodList.Add(5, new GoodOne(5, GoodsPanel.WindowType.道具, GoodType.AddItemSpawnChance, "icon/djtb_5", "大力蘑菇",
            "变大以后，拾取更加容易，遇到的所有障碍直接碰碎，沿途出现几率提升10%。", 0, 20,
            new object[] { global::LevelData.GiftType.变大, 0, .5f }));
        SellGoodList.Add(6, new GoodOne(6, GoodsPanel.WindowType.道具, GoodType.AddItemSpawnChance, "icon/djtb_6", "黑锅",
            "急速冲刺一段时间，沿途出现几率提升10%。", 0, 30,
            new object[] { global::LevelData.GiftType.无敌n秒, 0, .5f }));



        // AddBuffAtStart args hold one number equal to the entry's index; entry 9 uses the djtb_8
        // icon.
        SellGoodList.Add(9, new GoodOne(9, GoodsPanel.WindowType.道具, GoodType.AddBuffAtStart, "icon/djtb_8", "死亡接力",
            "死亡以后，换一个人继续跑。", 0, 50,
            new object[] { 9 }));
        SellGoodList.Add(10, new GoodOne(10, GoodsPanel.WindowType.道具, GoodType.AddBuffAtStart, "icon/djtb_10", "死亡冲刺",
            "死亡以后靠毅力冲刺一段时间。", 0, 40,
            new object[] { 10 }));
        SellGoodList.Add(11, new GoodOne(11, GoodsPanel.WindowType.道具, GoodType.AddBuffAtStart, "icon/djtb_11", "开局冲锋",
            "开局自己冲刺一段时间。", 0, 40,
            new object[] { 11 }));


        // ChangeMoney args are a GoodMoneyType and an amount equal to the figure in the name;
        // these gold packs cost jewels, for example 2500 gold for 50.
        SellGoodList.Add(101, new GoodOne(101, GoodsPanel.WindowType.金币, GoodType.ChangeMoney, "icon/djtb_14", "金币X2500",
            "点击购买，直接兑换2500金币。", 0, 50,
            new object[] { GoodMoneyType.Gold, 2500 }));
        SellGoodList.Add(102, new GoodOne(102, GoodsPanel.WindowType.金币, GoodType.ChangeMoney, "icon/djtb_14_2", "金币X5200",
            "点击购买，直接兑换5200金币。", 0, 100,
            new object[] { GoodMoneyType.Gold, 5200 }));
        SellGoodList.Add(103, new GoodOne(103, GoodsPanel.WindowType.金币, GoodType.ChangeMoney, "icon/djtb_14_3", "金币X11000",
            "点击购买，直接兑换11000金币。", 0, 200,
            new object[] { GoodMoneyType.Gold, 11000 }));
        SellGoodList.Add(104, new GoodOne(104, GoodsPanel.WindowType.金币, GoodType.ChangeMoney, "icon/djtb_14_4", "金币X28000",
            "点击购买，直接兑换28000金币。", 0, 500,
            new object[] { GoodMoneyType.Gold, 28000 }));

        SellGoodList.Add(201, new GoodOne(201, GoodsPanel.WindowType.体力, GoodType.ChangeMoney, "icon/djtb_17", "体力值X10",
            "点击购买可拥有10体力值。", 0, 30,
            new object[] { GoodMoneyType.VIT, 10 }));
        SellGoodList.Add(202, new GoodOne(202, GoodsPanel.WindowType.体力, GoodType.ChangeMoney, "icon/djtb_17_2", "体力值X20",
            "点击购买可拥有20体力值。", 0, 58,
            new object[] { GoodMoneyType.VIT, 20 }));
        SellGoodList.Add(203, new GoodOne(203, GoodsPanel.WindowType.体力, GoodType.ChangeMoney, "icon/djtb_17_3", "体力值X50",
            "点击购买可拥有50体力值。", 0, 140,
            new object[] { GoodMoneyType.VIT, 50 }));
        SellGoodList.Add(204, new GoodOne(204, GoodsPanel.WindowType.体力, GoodType.ChangeMoney, "icon/djtb_17_4", "体力值X100",
            "点击购买可拥有100体力值。", 0, 270,
            new object[] { GoodMoneyType.VIT, 100 }));


        // AddCharaceter entries pass a null string icon and one number equal to the index minus
        // 1000.
        SellGoodList.Add(1001, new GoodOne(1001, GoodsPanel.WindowType.买人物, GoodType.AddCharaceter, (string)null, "胖编",
            "我知故我在。", 0, 800,
            new object[] { 1 }));
        SellGoodList.Add(1002, new GoodOne(1002, GoodsPanel.WindowType.买人物, GoodType.AddCharaceter,  (string)null, "孱弱小编",
            "我很强壮也很帅：）", 0, 0,
            new object[] { 2 }));
        SellGoodList.Add(1003, new GoodOne(1003, GoodsPanel.WindowType.买人物, GoodType.AddCharaceter,  (string)null, "女主编曲艺",
            "请叫我女王大人呀！", 0, 1200,
            new object[] { 3 }));

        // AddRankPets args are a count followed by four name and weight pairs. The weights 0.4,
        // 0.3, 0.2 and 0.1 add up to 1. The counts 1, 3 and 5 match the numbers ChongBuyP passes
        // to PetFull for items 2001 to 2003.
        SellGoodList.Add(2001, new GoodOne(2001, GoodsPanel.WindowType.买宠物, GoodType.AddRankPets, (string)null, "买一只星级宠物", string.Empty, 6000, 0,
            new object[] { 1, "星1", .4f, "星2", .3f, "星3", .2f, "星4", .1f }));
        SellGoodList.Add(2002, new GoodOne(2002, GoodsPanel.WindowType.买宠物, GoodType.AddRankPets, (string)null, "买三只星级宠物", string.Empty, 16000, 0,
            new object[] { 3, "星1", .4f, "星2", .3f, "星3", .2f, "星4", .1f }));
        SellGoodList.Add(2003, new GoodOne(2003, GoodsPanel.WindowType.买宠物, GoodType.AddRankPets, (string)null, "买五只星级宠物", string.Empty, 24000, 0,
            new object[] { 5, "星1", .4f, "星2", .3f, "星3", .2f, "星4", .1f }));

        // ChangeRankPets args are a string and the number 5.
        SellGoodList.Add(2012, new GoodOne(2012, GoodsPanel.WindowType.升级宠物, GoodType.ChangeRankPets, (string)null, "用五只星级宠物换一只月级宠物",
            string.Empty, 0, 48,
            new object[] { "星换月", 5}));

        SellGoodList.Add(2013, new GoodOne(2013, GoodsPanel.WindowType.升级宠物, GoodType.ChangeRankPets, (string)null, "用五只月级宠物换一只日级宠物",
            string.Empty, 0, 88,
            new object[] { "月换日", 5}));

        SellGoodList.Add(2014, new GoodOne(2014, GoodsPanel.WindowType.升级宠物, GoodType.ChangeRankPets, (string)null, "用五只日级宠物换一只神级宠物",
            string.Empty, 0, 288,
            new object[] { "日换神", 5}));

        // Has the same args as 2001 at no price; ChongBuyP buys it for the free single purchase.
        SellGoodList.Add(2021, new GoodOne(2021, GoodsPanel.WindowType.买宠物, GoodType.AddRankPets, (string)null, "免费获得一只星级宠物", string.Empty, 0, 0,
            new object[] { 1, "星1", .4f, "星2", .3f, "星3", .2f, "星4", .1f }));


    }
    /// <summary>
    /// Shared by all callers; SetGoodListFromJson changes it in place and does not assign a new
    /// dictionary.
    /// </summary>
    public static Dictionary<int, GoodOne> SellGoodList;

    /// <summary>
    /// Returns null when the index is absent, unlike SellGoodList[index], which throws
    /// KeyNotFoundException.
    /// </summary>
    public static GoodOne FindGood(int index)
    {
        GoodOne g;
        if (SellGoodList.TryGetValue(index, out g))
        {
            return g;
        }
        return null;
    }

    /// <summary>
    /// Expects a JSON array of objects with idx, widx, type, icon, name, desc, gold and jewel, plus
    /// an optional args array. widx and type are read as integers and cast to their enums, and a
    /// number outside the enum still casts without error.
    /// </summary>
    public static void SetGoodListFromJson(string jsonstr)
    {
        // The dictionary is cleared before parsing. Built-in entries that the JSON omits are
        // therefore gone, and a null or non-array result leaves the dictionary empty.
        SellGoodList.Clear();
        var GoodsList = JsonMapper.ToObject(jsonstr);
        if (GoodsList == null || !GoodsList.IsArray)
        {
            return;
        }
        foreach (JsonData good in GoodsList)
        {
            // Null array elements are skipped.
            if (good != null)
            {
                // No extra args are passed here, so args stays empty unless the object has an args
                // key holding an array.
                GoodOne g = new GoodOne(
                    (int)good["idx"],
                    (GoodsPanel.WindowType)(int)good["widx"],
                    (GoodType)(int)good["type"],
                    (string)good["icon"],
                    (string)good["name"],
                    (string)good["desc"],
                    (int)good["gold"],
                    (int)good["jewel"]);
                JsonData args;
                if (good.TryGetValue("args", out args) && args.IsArray)
                {
                    g.args = new object[args.Count];
                    int i = 0;
                    foreach (JsonData arg in args)
                    {
                        // Whole numbers are stored as int, strings as string and other numbers as
                        // float, as in the built-in entries.
                        g.args[i] = arg.IsInt ? (object)(int)arg : arg.IsString ? (object)(string)arg : (float)(double)(arg);
                        i++;
                    }
                }
                // Uses the indexer, not Add, so when idx repeats the last object wins.
                SellGoodList[g.index] = g;
            }
        }
    }
}
