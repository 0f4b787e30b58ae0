/*
 * Static probability tables for level generation. SetLevel turns the chosen level's weight tables
 * into shares that sum to 1, and it must run before any roll because those arrays start null.
 * GetQType, GetSimpQType and GetGType subtract shares from a uniform 0..1 roll and return the enum
 * index where it first drops to zero or below. GetScale gives a uniform scale from FlyRollCount.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public static class LevelData {

    /// <summary>
    /// Ring-type weights indexed by QuanType, Roll then Ju; none of these tables has a slot for
    /// Random.
    /// </summary>
    static float[] QuanTypelv_Simp = new float[2] {
        80,  20
    };
    static float[] QuanTypelv_0 = new float[2] {
        70,  10
    };
    static float[] QuanTypelv_1 = new float[2] {
        40,  20
    };

    static int debugIndex = 0;
    /// <summary>
    /// Cooldown length in GetQType calls; now转弯类型间隔 holds the calls left, and SetLevel resets it to
    /// 0.
    /// </summary>
    static int 转弯类型间隔 = 10;
    static int now转弯类型间隔 = 0;
    static int 水平线 = 0;

    public enum QuanType {
        Roll,
        Ju,
        Random,
    }

    static float[] Godsjilv_QuanTypeSimp;

    static float[] Godsjilv_QuanType;

    public enum GiftType {
        没有 = 0,
        星星0 = 1,
        星星1 = 2,
        星星2 = 3,
        星星3 = 4,
        星星4 = 5,
        星星5 = 6,
        星星6 = 7,
        磁铁 = 8,
        护盾 = 9,
        得分翻倍 = 10,
        变小 = 11,
        变大 = 12,
        无敌n秒 = 13,
        无敌n米 = 14,
        原地重生 = 15,
        死亡接力 = 16,
        死亡冲刺 = 17,
        钻石 = 18,
        随机 = 19,
        总数 = 20,
    }
    /// <summary>
    /// These weights add up to 100, so each reads as a percent; types missing here, 没有 among them,
    /// get weight 0.
    /// </summary>
    public static Dictionary<GiftType, float> GiftTypeGods = new Dictionary<GiftType, float>() {
        {GiftType.星星0, 86.8f},
        {GiftType.星星1,  1},
        {GiftType.星星2,  1},
        {GiftType.星星3,  1},
        {GiftType.星星4,  3},
        {GiftType.星星5,  3},
        {GiftType.星星6,  3},
        {GiftType.磁铁,  0.2f},
        {GiftType.护盾,  0.1f},
        {GiftType.得分翻倍,  0.2f},
        {GiftType.变小,  0.2f},
        {GiftType.变大,  0.2f},
        {GiftType.无敌n秒,  0.1f},
        {GiftType.钻石, 0.2f}
    };
    static float[] Godsjilv_GiftType;

    static int[] DirectionLevels = new int[3] {
        4,  8,  12
    };
    static float Godsjilv_Dir;

    static int nowLevel = 0;

    public static LevelData.QuanType GetQType() {
        LevelData.QuanType result = LevelData.QuanType.Roll;

        float mayType = UnityEngine.Random.Range(0f, 1f);
        // While the cooldown runs, the simple table decides; any result besides Roll or Ju below
        // restarts the cooldown at 10.
        if (now转弯类型间隔 > 0) {
            result = GetSimpQType();
        } else {
            // With level-0 shares of 0.875 and 0.125, a roll of 0.9 leaves 0.025 after Roll and
            // -0.1 after Ju, giving Ju. A rounding leftover above zero keeps the Roll default.
            for (int i = 0; i < Godsjilv_QuanType.Length; i++) {
                mayType -= Godsjilv_QuanType[i];
                if (mayType <= 0) {
                    result = (LevelData.QuanType)i;
                    break;
                }
            }
        }
        if (now转弯类型间隔 > 0) {
            now转弯类型间隔--;
        }

        if (result != LevelData.QuanType.Roll && result != LevelData.QuanType.Ju) {
            now转弯类型间隔 = 转弯类型间隔;
        }
        return result;
    }

    public static LevelData.QuanType GetSimpQType() {
        LevelData.QuanType result = LevelData.QuanType.Roll;

        float mayType = UnityEngine.Random.Range(0f, 1f);

        for (int i = 0; i < Godsjilv_QuanTypeSimp.Length; i++) {
            mayType -= Godsjilv_QuanTypeSimp[i];
            if (mayType <= 0) {
                result = (LevelData.QuanType)i;
                break;
            }
        }
        return result;
    }

    public static float[] GiftTypeGodsToArray() {
        // Sized to 总数 (20) so each GiftType value indexes its own slot.
        float[] list = new float[(int)GiftType.总数];
        foreach (var pair in GiftTypeGods) {
            list[(int)pair.Key] = pair.Value;
        }
        return list;
    }

    public static LevelData.GiftType GetGType() {
        float mayType = UnityEngine.Random.Range(0f, 1f);
        // A roll of exactly 0 matches index 0, whose share is 0, and returns 没有; a leftover after
        // the last share also falls through to 没有.
        for (int i = 0; i < Godsjilv_GiftType.Length; i++) {
            mayType -= Godsjilv_GiftType[i];
            if (mayType <= 0) {
                return (LevelData.GiftType)i;
            }
        }
        return GiftType.没有;
    }

    public static float GetRotateY() {
        return 0;
    }

    public static Vector3 GetScale() {
        // Falls linearly with FlyRollCount: 0 gives 1.5, 100 gives 1.3, and from 250 on the clamp
        // holds it at 1.
        float ScaleX = 1 + (0.5f - PlayerInfo.Runtime.FlyRollCount / 500f);

        if (ScaleX < 1) {
            ScaleX = 1;
        }

        return new Vector3(ScaleX, ScaleX, ScaleX);
    }

    public static void SetLevel(int _level) {
        //区分地图
        now转弯类型间隔 = 0;
        nowLevel = _level;

        float[] _QuanTypelv = null;
        float[] _GiftTypeGods = null;
        // Any level other than 1, 0 included, takes the level-0 tables.
        switch (nowLevel) {
            default: {
                    _QuanTypelv = QuanTypelv_0;
                    _GiftTypeGods = GiftTypeGodsToArray();
                    Godsjilv_Dir = DirectionLevels[0];
                    break;
                }
            case 1: {
                    _QuanTypelv = QuanTypelv_1;
                    _GiftTypeGods = GiftTypeGodsToArray();
                    Godsjilv_Dir = DirectionLevels[1];
                    break;
                }
        }

        //算出极简模式的转盘概率
        float simp_sum = 0;
        // Each table is divided by its own sum, so the simple weights 80 and 20 become 0.8 and
        // 0.2.
        for (int i = 0; i < QuanTypelv_Simp.Length; i++) {
            simp_sum += QuanTypelv_Simp[i];
        }
        Godsjilv_QuanTypeSimp = new float[QuanTypelv_Simp.Length];
        for (int i = 0; i < QuanTypelv_Simp.Length; i++) {
            Godsjilv_QuanTypeSimp[i] = QuanTypelv_Simp[i] / simp_sum;
        }

        //算出转盘类型概率
        float sum = 0;
        for (int i = 0; i < _QuanTypelv.Length; i++) {
            sum += _QuanTypelv[i];
        }
        Godsjilv_QuanType = new float[_QuanTypelv.Length];
        for (int i = 0; i < _QuanTypelv.Length; i++) {
            Godsjilv_QuanType[i] = _QuanTypelv[i] / sum;
        }

        //算出奖励类型概率
        sum = 0;
        for (int i = 0; i < _GiftTypeGods.Length; i++) {
            sum += _GiftTypeGods[i];
        }
        Godsjilv_GiftType = new float[_GiftTypeGods.Length];
        for (int i = 0; i < _GiftTypeGods.Length; i++) {
            Godsjilv_GiftType[i] = _GiftTypeGods[i] / sum;
        }
    }
}
