/*
 * Defines the pet table. PetConfigStruct holds one pet's bonuses and timed rewards, and PetConfig
 * builds a dictionary of all pets keyed by id in its static constructor. Plain pets use ranks 1 to
 * 4, and the 2xx, 3xx and 4xx pets use 11, 21 and 31. NameToRank turns a prefixed rank name into
 * such a number, and GetRankConfigList returns every pet in the same tens band. PetCtrl reads
 * AddBuff from these entries and queues it as a player buff.
 */
using System.Collections.Generic;

/// <summary>
/// One pet's fixed data; every field is public and is set here only by the constructor.
/// </summary>
public class PetConfigStruct
{
    public const int NoBuff = 0; //为之前添加的兼容字段
    /// <summary>
    /// Passing this as _AddBuff makes the constructor store 5000 + id instead.
    /// </summary>
    public const int DefaultBuff = -1; //为之前添加的兼容字段
    [System.Obsolete("不应该再使用,保留以兼容一些前期的方法,注意,宠物ID=450,都没有BuffID=0")]
    public const int NoPet = 0; //为之前添加的兼容字段


    /// <summary>
    /// 为之前添加的兼容字段.确认之前=0的都是替换为Time.time * 24被引用.
    /// </summary>
    [System.Obsolete("现在已经不需要判定为0了,所有的宠物都会添加.")]
    public const int NoPetTime = 0; //为之前添加的兼容字段
    public string name;
    public string desc;
    /// <summary>
    /// Copied unchanged from _id; each table entry passes the same number it uses as its key.
    /// </summary>
    public int id;
    /// <summary>
    /// Tier number. GetRankConfigList compares only rank / 10, so 1 to 4 share one band, and 11, 21
    /// and 31 each start their own.
    /// </summary>
    public int rank;
    public float TotalPointUp;
    /// <summary>
    /// Stored as written, for example 0.06f on pet 101 and 0.15f on pet 107.
    /// </summary>
    public float AddGoldUp;
    public float MagnetTimeUp;
    public float ColorStarUp;
    public float ZoomTimeUp;
    public float RushTimeUp;
    public int DailyQuestUp;
    public int VIT_RenewUp;
    /// <summary>
    /// Buff id that PetCtrl.AddPet queues on the player; never -1 after construction.
    /// </summary>
    public int AddBuff;
    public int AddGold;
    public int AddJewel;
    public int AddItem;
    /// <summary>
    /// Stored as passed; the entries below write it as hours times 3600, so five hours becomes
    /// 18000.
    /// </summary>
    public int AddTime;
    /// <summary>
    /// Entries pass bonuses by name, so the parameter order does not affect them, even though it
    /// puts _ZoomTimeUp before _ColorStarUp unlike the fields. Bonuses not named stay 0.
    /// </summary>
    public PetConfigStruct(int _id, //ID
                           string _name,
                           string _desc,
                           int _rank,
                           float _TotalPointUp = 0, //总分数增加比例
                           float _AddGoldUp = 0, //金币捡取增加比例
                           float _MagnetTimeUp = 0, //当前磁铁时间增加(性能总增加比例*时间)
                           float _ZoomTimeUp = 0, //当前变大时间增加(性能总增加比例*时间)
                           float _ColorStarUp = 0, //彩星(炫彩) 本次获得的比例
                           float _RushTimeUp = 0, //当前加速时间
                           int _DailyQuestUp = 0, //增加的日常任务
                           int _VIT_RenewUp = 0, //护盾恢复分数1/X
                           int _AddBuff = 0, //添加的buffID
                           int _AddGold = 0, //添加的金币
                           int _AddJewel = 0, //添加的钱
                           int _AddItem = 0, //添加的道具ID
                           int _AddTime = 0 //添加道具小时数
        )
    {
        id = _id;
        name = _name;
        desc = _desc;
        rank = _rank;
        TotalPointUp = _TotalPointUp;
        AddGoldUp = _AddGoldUp;
        MagnetTimeUp = _MagnetTimeUp;
        ColorStarUp = _ColorStarUp;
        ZoomTimeUp = _ZoomTimeUp;
        RushTimeUp = _RushTimeUp;
        DailyQuestUp = _DailyQuestUp;
        VIT_RenewUp = _VIT_RenewUp;
        // Pet 109 with _AddBuff -1 stores 5109, and pet 303 stores 5303; 0 and any other value are
        // kept as passed. These ids fall in the 4000–5999 band that BuffCtrl.ClearBuff(false)
        // keeps.
        AddBuff = _AddBuff == DefaultBuff ? 5000 + id : _AddBuff;
        AddGold = _AddGold;
        AddJewel = _AddJewel;
        AddItem = _AddItem;
        AddTime = _AddTime;
    }
}
public class PetConfig
{
    /// <summary>
    /// Assigned once, after the whole table is built, by the static constructor, which runs before
    /// any other use of PetConfig.
    /// </summary>
    public static Dictionary<int, PetConfigStruct> PetConfigList;
    /// <summary>
    /// Dictionary.Add throws on a repeated index. That would fail the type initializer and make
    /// every later use of PetConfig throw TypeInitializationException, so each index must be new.
    /// </summary>
    static PetConfig()
    {
        Dictionary<int, PetConfigStruct> tPetConfigList = new Dictionary<int, PetConfigStruct>();
        // Serves as both the dictionary key and, for most entries, the id passed to the
        // constructor.
        int index = 0;
        #region 普通宠

        // Pets 101 to 108 leave _AddBuff at NoBuff, so AddPet queues buff id 0, which
        // AddBuffImmediately drops unless Buff.BuffConfig holds key 0.
        index = 101;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "团团",
                                            "",
                                            1,
                                            _AddGoldUp: 0.06f,
                                            _MagnetTimeUp: 0.5f,
                                            _RushTimeUp: 0.5f)
                                            );


        // Sets only zoom time and colour-star share; the constructor leaves every other bonus at
        // 0.
        index = 102;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "淘气嗡嗡",
                                            "" ,
                                            1,
                                            _ZoomTimeUp: 0.5f,
                                            _ColorStarUp: 0.5f)
                                            );



        // Rank 2 still gives rank / 10 == 0, so this pet lands in the same GetRankConfigList band
        // as the rank 1 pets.
        index = 103;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "咕咕鸡",
                                            "" ,
                                            2,
                                            _TotalPointUp: 0.02f,
                                            _MagnetTimeUp: 1f)
                                            );


        // _ColorStarUp 0.6f and _RushTimeUp 0.5f are copied unchanged; the constructor converts
        // nothing but _AddBuff.
        index = 104;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "旺财",
                                            "" ,
                                            1,
                                            _ColorStarUp: 0.6f,
                                            _RushTimeUp: 0.5f)
                                            );


        index = 105;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "小葵",
                                            "" ,
                                            1,
                                            _TotalPointUp: 0.01f,
                                            _MagnetTimeUp: 0.5f)
                                            );


        // Sets _AddGoldUp 0.10f and _ZoomTimeUp 0.2f; _AddBuff stays 0.
        index = 106;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "阿赖娃",
                                            "" ,
                                            2,
                                            _AddGoldUp: 0.10f,
                                            _ZoomTimeUp: 0.2f)
                                            );


        index = 107;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "神气小强",
                                            "" ,
                                            3,
                                            _TotalPointUp: 0.05f,
                                            _AddGoldUp: 0.15f,
                                            _MagnetTimeUp: 1.0f)
                                            );


        // Rank 3 with no _AddBuff, so this pet also queues buff id 0 through AddPet.
        index = 108;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "白小狸",
                                            "" ,
                                            3,
                                            _AddGoldUp: 0.15f,
                                            _ZoomTimeUp: 0.8f)
                                            );



        // First entry to pass _AddBuff: -1, so its AddBuff becomes 5000 + 109 = 5109. The
        // description text is stored only in desc and sets no bonus.
        index = 109;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "月光小兔",
                                            "技能：对女性角色的得分增加2%" ,
                                            4,
                                            _AddGoldUp: 0.16f,
                                            _ColorStarUp: 1.2f,
                                            _RushTimeUp: 1f,
                                            _AddBuff: -1)
                                            );


        // AddBuff becomes 5110 by the same rule.
        index = 110;
        tPetConfigList.Add(index,
                        new PetConfigStruct(index, //ID
                                            "蘑菇嘟嘟",
                                            "技能：对男性角色的得分增加2%",
                                            4,
                                            _TotalPointUp: 0.06f,
                                            _AddGoldUp: 0.16f,
                                            _ColorStarUp: 1.2f,
                                            _AddBuff: -1)
                                            );


        #endregion
        #region 专属宠
        // Pets 201 to 209 all use rank 11, band 1, and pass -1, so their buffs run from 5201 to
        // 5209.
        index = 201;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "鬼泥泥",
                                "技能：吃到彩星有一定几率获得磁铁效果",
                                11,
                                _TotalPointUp: 0.08f,
                                _AddGoldUp: 0.18f,
                                _ColorStarUp: 1.5f,
                                _AddBuff: -1)
                                );



        // As with every entry, the description stays in desc; the rates come only from the named
        // arguments.
        index = 202;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "森泥泥",
                                "技能：对所有男性角色得分加成3%",
                                11,
                                _AddGoldUp: 0.12f,
                                _ColorStarUp: 1f,
                                _RushTimeUp: 2.5f,
                                _AddBuff: -1)
                                );


        // Naming _MagnetTimeUp: 0f is the same as leaving it out, since 0 is the default.
        index = 203;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "大力种子",
                                "技能：过电锯圈后有一定几率获得额外的护盾效果。",
                                11,
                                _AddGoldUp: 0.2f,
                                _MagnetTimeUp: 0f,
                                _ZoomTimeUp: 1f,
                                _RushTimeUp: 1f,
                                _AddBuff: -1)
                                );


        // _ColorStarUp 2f is the largest colour-star share set anywhere in the table.
        index = 204;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "西部小猪",
                                "技能：有一定几率在结算比分时加1%",
                                11,
                                _AddGoldUp: 0.21f,
                                _ZoomTimeUp: 1f,
                                _ColorStarUp: 2f,
                                _AddBuff: -1)
                                );


        // _VIT_RenewUp 60 is copied into VIT_RenewUp as an int; 205 and 305 are the only pets that
        // set it.
        index = 205;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "龙王虾",
                                "技能：爱心回复时间改为9分钟",
                                11,
                                _AddGoldUp: 0.12f,
                                _ColorStarUp: 1.5f,
                                _VIT_RenewUp: 60,
                                _AddBuff: -1)
                                );


        // _DailyQuestUp is an int count; 206 and 303 are the only pets that set it, to 1 and 2.
        index = 206;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "肉肉虫",
                                "技能：每天可以完成4个每日任务",
                                11,
                                _AddGoldUp: 0f,
                                _ZoomTimeUp: 1f,
                                _ColorStarUp: 1.5f,
                                _RushTimeUp: 1.5f,
                                _DailyQuestUp: 1,
                                _AddBuff: -1)
                                );


        // _MagnetTimeUp 3f is the largest magnet value in the table, and several later pets share
        // it.
        index = 207;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "捣蛋怪怪",
                                "技能：每切换一次地图，获得1%的金币奖励。",
                                11,
                                _TotalPointUp: 0f,
                                _AddGoldUp: 0.25f,
                                _MagnetTimeUp: 3f,
                                _ColorStarUp: 2f,
                                _AddBuff: -1)
                                );


        // The explicit 0f for magnet and zoom leaves those at the default.
        index = 208;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "大Q阿呆",
                                "技能：对所有女性角色的得分增加3%",
                                11,
                                _TotalPointUp: 0.1f,
                                _AddGoldUp: 0.2f,
                                _MagnetTimeUp: 0f,
                                _ZoomTimeUp: 0f,
                                _RushTimeUp: 2f,
                                _AddBuff: -1)
                                );


        // Same description as 203 but different rates: 0.25f gold and 1.2f zoom, against 0.2f and
        // 1f.
        index = 209;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "郁闷大熊",
                                "技能：过电锯圈后有一定几率获得额外的护盾效果。",
                                11,
                                _AddGoldUp: 0.25f,
                                _MagnetTimeUp: 0f,
                                _ZoomTimeUp: 1.2f,
                                _RushTimeUp: 2f,
                                _AddBuff: -1)
                                );

        // The literal 0301 is decimal 301 in C#, which has no octal literals, so id and key agree.
        // Pets 301 to 307 use rank 21, band 2, and all but 304 pair a reward with _AddTime 5 *
        // 3600 = 18000.
        index = 301;
        tPetConfigList.Add(index,
            new PetConfigStruct(0301, //ID
                                "波波鸟",
                                "技能：所有男性性角色的得分增加3%\r\n技能：每五个小时产生一个“开局冲刺”道具",
                                21,
                                _AddGoldUp: 0.25f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 2f,
                                _AddBuff: -1,
                                _AddItem: 11,
                                _AddTime: 5 * 3600)
                                );


        // 0302 likewise equals 302; AddItem 10 is also used by pet 305.
        index = 302;
        tPetConfigList.Add(index,
            new PetConfigStruct(0302, //ID
                                "骷髅小炎",
                                "技能：所有女性性角色的得分增加3%\r\n技能：每五个小时产生一个“死亡接力”道具",
                                21,
                                _AddGoldUp: 0.25f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 2f,
                                _AddBuff: -1,
                                _AddItem: 10,
                                _AddTime: 5 * 3600)
                                );


        // The only 3xx pet with a jewel reward: AddJewel 3 every 18000, plus DailyQuestUp 2 and
        // AddBuff 5303.
        index = 303;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "海洋精灵",
                                "技能：每日可以完成5个日常任务\r\n技能：每五个小时产生三个钻石",
                                21,
                                _TotalPointUp: 0.15f,
                                _AddGoldUp: 0.2f,
                                _RushTimeUp: 2f,
                                _DailyQuestUp: 2,
                                _AddBuff: -1,
                                _AddJewel: 3,
                                _AddTime: 5 * 3600)
                                );


        // AddTime 9 * 3600 stores 32400, the longest interval in the table, paired with AddGold
        // 800.
        index = 304;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "雷霆咆哮",
                                "技能：吃到彩星有一定几率获得磁铁效果\r\n技能：每九个小时产生一个金币X800",
                                21,
                                _TotalPointUp: 0.15f,
                                _AddGoldUp: 0.18f,
                                _ColorStarUp: 2f,
                                _AddBuff: -1,
                                _AddGold: 800,
                                _AddTime: 9 * 3600)
                                );


        // Passes every rate explicitly, several as 0f, which stores the same values as leaving
        // them out.
        index = 305;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "任性小钳",
                                "技能：爱心回复时间改为9分钟\r\n技能：每五个小时产生一个“死亡冲刺”道具",
                                21,
                                _TotalPointUp: 0f,
                                _AddGoldUp: 0f,
                                _MagnetTimeUp: 3f,
                                _ZoomTimeUp: 0f,
                                _ColorStarUp: 2f,
                                _RushTimeUp: 2.5f,
                                _VIT_RenewUp: 60,
                                _AddBuff: -1,
                                _AddItem: 10,
                                _AddTime: 5 * 3600)
                                );


        index = 306;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "面具小侠",
                                "技能：每切换一次地图，获得1%的金币奖励\r\n技能：每三个小时产生一个“环保安全帽”道具",
                                21,
                                _TotalPointUp: 0f,
                                _AddGoldUp: 0f,
                                _MagnetTimeUp: 0f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 2f,
                                _RushTimeUp: 2.5f,
                                _AddBuff: -1,
                                _AddItem: 2,
                                _AddTime: 5 * 3600)
                                );


        // AddItem 6 with AddTime 18000; _ColorStarUp and _RushTimeUp 0f equal the defaults.
        index = 307;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "小鹿乔巴",
                                "技能：有一定几率在结算比分时加1%\r\n技能：每五个小时产生一个“超级黑锅”道具",
                                21,
                                _TotalPointUp: 0.15f,
                                _AddGoldUp: 0f,
                                _MagnetTimeUp: 3f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 0f,
                                _RushTimeUp: 0f,
                                _AddBuff: -1,
                                _AddItem: 6,
                                _AddTime: 5 * 3600)
                                );
        // Pets 401 to 406 use rank 31, band 3; NameToRank gives 31 for 日 followed by 11. None of
        // them sets a timed reward, so AddTime stays 0.
        index = 401;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "斗眼酱",
                                "技能：吃到彩星有一定几率获得冲刺效果",
                                31,
                                _TotalPointUp: 0.15f,
                                _AddGoldUp: 0.18f,
                                _MagnetTimeUp: 0f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 0f,
                                _RushTimeUp: 2.5f,
                                _AddBuff: -1)
                                );
        // AddBuff 5402; rank 31 keeps it in band 3.
        index = 402;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "萌萌",
                                "技能：吃到彩星有一定几率获得护盾效果",
                                31,
                                _TotalPointUp: 0.15f,
                                _AddGoldUp: 0.25f,
                                _MagnetTimeUp: 3f,
                                _ZoomTimeUp: 0f,
                                _ColorStarUp: 2f,
                                _RushTimeUp: 0f,
                                _AddBuff: -1)
                                );
        index = 403;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "疾风麒麟",
                                "技能：吃到彩星有一定几率获得磁铁效果",
                                31,
                                _TotalPointUp: 0f,
                                _AddGoldUp: 0.18f,
                                _MagnetTimeUp: 0f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 2f,
                                _RushTimeUp: 2.5f,
                                _AddBuff: -1)
                                );
        index = 404;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "喵喵公主",
                                "技能：吃到彩星有一定几率获得变大效果",
                                31,
                                _TotalPointUp: 0.15f,
                                _AddGoldUp: 0f,
                                _MagnetTimeUp: 3f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 0f,
                                _RushTimeUp: 2.5f,
                                _AddBuff: -1)
                                );
        index = 405;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "翡翠之翼",
                                "技能：吃到彩星有一定几率获得得分翻倍效果",
                                31,
                                _TotalPointUp: 0f,
                                _AddGoldUp: 0.18f,
                                _MagnetTimeUp: 3f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 2f,
                                _RushTimeUp: 0f,
                                _AddBuff: -1)
                                );
        index = 406;
        tPetConfigList.Add(index,
            new PetConfigStruct(index, //ID
                                "绷带怪咖",
                                "技能：开局随机召唤一个已有宠物",
                                31,
                                _TotalPointUp: 0f,
                                _AddGoldUp: 0f,
                                _MagnetTimeUp: 3f,
                                _ZoomTimeUp: 1.5f,
                                _ColorStarUp: 2f,
                                _RushTimeUp: 2.5f,
                                _AddBuff: -1)
                                );
        #endregion
        // Published only after every Add has succeeded.
        PetConfigList = tPetConfigList;
    }

    /// <summary>
    /// Adds a prefix offset to the number after the first character: 星 gives 0, 月 10 and 日 20, so
    /// 月1 yields 11 and 日1 yields 21. Any other first character returns 0. A valid prefix followed
    /// by nothing, or by text int.Parse rejects, throws FormatException.
    /// </summary>
    public static int NameToRank(string s)
    {
        int zj = 0;

        if (s.StartsWith("星"))
        {
            zj = 0;
        }
        else if (s.StartsWith("月"))
        {
            zj = 10;
        }
        else if (s.StartsWith("日"))
        {
            zj = 20;
        }
        else
        {
            return 0;
        }

        return zj + int.Parse(s.Substring(1));
    }
    /// <summary>
    /// Matches on rank / 10, so GetRankConfigList(3) and GetRankConfigList(1) both return pets 101
    /// to 110, and 21 returns 301 to 307. A band with no pets gives an empty list; order follows
    /// dictionary enumeration.
    /// </summary>
    public static List<PetConfigStruct> GetRankConfigList(int rank)
    {
        List<PetConfigStruct> list = new List<PetConfigStruct>();
        foreach (KeyValuePair<int, PetConfigStruct> i in PetConfigList)
        {
            if (i.Value.rank / 10 == rank / 10)
            {
                list.Add(i.Value);
            }
        }
        return list;
    } 
}
