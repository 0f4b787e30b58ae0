using UnityEngine;

/// <summary>
/// 动态圈管理类.
/// </summary>

public class RoundManager : MonoBehaviour
{
    /// <summary>
    /// Eight is only the default; the Inspector value overrides it.
    /// </summary>
    public int 最小创建圈数量 = 8;

    public static RoundManager manager = null;   //自己的静态引用 
}
