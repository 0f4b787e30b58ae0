/*
 * Calls UIManage.Instance.Go every time this object is enabled.
 */
using UnityEngine;

public class UI321go : MonoBehaviour {

    void OnEnable()
    {
        UIManage.Instance.Go();
    }
}
