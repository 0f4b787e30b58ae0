/*
 * Plain data holders for the ring track. Ring is a node in a doubly linked chain, holding its
 * position, rotation, scale, an optional forced kind and its scene object. RingGroup gathers rings
 * under a name with a created flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ring
{
    //前后圈
    public Ring 下一个圈;
    public Ring 前一个圈;
    //圈的属性

    public int 标识;
    public bool 正在使用;
    // 圈的位置
    public Vector3 位置 = Vector3.zero;
    // 圈的旋转
    public Vector3 旋转 = Vector3.zero ;
    // 圈的缩放
    public Vector3 缩放 = Vector3.zero;
    //强制刷出圈的类型（如测试关卡时,全部刷电锯,全部刷相同的类型)
    public RingConst.圈类型 强制圈类型 = RingConst.圈类型.随机;
    //节点自己的界面
    public GameObject go;
}

//生成的那队圈
public class RingGroup
{
    public bool 已经创建 = false;
    // 一大组的名字
    public string 名称 = string.Empty;
    // 一大队圈中所有的圈
    public List<Ring> 圈列表 = new List<Ring>();
}

//管理所有模型的池子
public class ModelChunk
{
    //这堆圈...
    public List<GameObject> 圈池 = new List<GameObject>();
    /// <summary>
    /// ModelChunk keeps one GameObject pool per model kind.
    /// </summary>
    public List<GameObject> 电锯池 = new List<GameObject>();
    public List<GameObject> 奔驰轮池 = new List<GameObject>();
    public List<GameObject> 风扇池 = new List<GameObject>();

}
