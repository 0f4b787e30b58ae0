/*
 * Constants for ring layout: where the first ring sits, the spacing between rings, and percentage
 * weight tables for picking ring, trap and combo kinds.
 */
using UnityEngine;

public class RingConst
{

    //第一个圈的坐标
    static public readonly Vector3 首个环位置 = new Vector3(43.41f, 23.2287f, 40.50501f);
    //环于环的距离
    static public readonly float 环间距 = 40f;

    //刷出圈的几率 普通->电锯->奔驰轮; 
    static public readonly float[] 刷圈几率 = { 85, 7.5f, 7.5f };
    //刷出陷阱的几率  扇->流星 
    static public readonly float[] 陷阱出现几率 = { 90,5,5 };
    //刷出组合圈的几率
    static public readonly float[] 组合圈出现几率 = { 100 };

    // 圈的类型
    public enum 圈类型
    {
        普通圈 = 0,
        电锯圈 = 1, 
        奔驰圈 = 2,
        /// <summary>
        /// Not a concrete kind; it is the default meaning no forced type.
        /// </summary>
        随机 = 3,
    }

    //陷阱的类型
    public enum 陷阱类型
    {
        风扇 = 0,
        流星 = 1,
    }
};
