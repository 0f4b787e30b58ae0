/*
 * Represents one ring in the chain that QuanManage builds. SetType turns on one of two child
 * variants, Roll or Dianju, and hooks its Roll component to this ring and to the pass callback.
 * NextQuan links forward and UpQuan links backward. Gifts placed through AddGift are recorded in
 * the static QuanManage.giftsGO with belong set to this ring, and ReSet detaches them before
 * reuse. SetType must run before SetSpeed or IsEntered, because it is what sets ro and lastTrans.
 */
using UnityEngine;

public class Quan : MonoBehaviour
{
    /// <summary>
    /// NextQuan points to the ring the player meets next and UpQuan to the one before. QuanManage
    /// walks both when it advances and recycles rings.
    /// </summary>
    public Quan NextQuan = null;
    public Quan UpQuan = null;
    public LevelData.QuanType qType;
    public LevelData.GiftType gType;
    public bool isCamshow = true;
    

    public GameObject GO_Roll;
    public GameObject GO_Dianju;
    public Transform lastTrans = null;
    public float RollSpeed = 0;
    /// <summary>
    /// This Roll is set only by AddZuanCallback and is reused by backQuan and IsEntered.
    /// </summary>
    private Roll ro;


    /// <summary>
    /// Detaching gifts first lets QuanManage.Update later destroy them once the player is far away.
    /// It then removes any world-change effect and hides both variants, so SetType starts from a
    /// blank ring.
    /// </summary>
    public void ReSet()
    {
        for (int i = 0; i < QuanManage.giftsGO.Count; i++)
        {
            //清除参考
            if (QuanManage.giftsGO[i].belong == this.gameObject)
            {
                QuanManage.giftsGO[i].belong = null;
            }
        }
        backQuan();

        this.GO_Roll.SetActive(false);
        this.GO_Dianju.SetActive(false);
    }

    public void AddGift(GameObject _GPre, GameObject gifts_parent, Vector3 pos)
    {
        Gift[] gifts = _GPre.GetComponentsInChildren<Gift>();
        GameObject gift = null;
        // The gift type is drawn on every call. The first matching child of _GPre is cloned, and
        // nothing is placed if no child matches.
        LevelData.GiftType gType = LevelData.GetGType();
        for (int i = 0; i < gifts.Length; i++)
        {
            if (gifts[i].GType == gType)
            {
                gift = (GameObject)GameObject.Instantiate(gifts[i].gameObject);
                break;
            }
        }
        if (gift == null)
        {
            return;
        }
        gift.transform.parent = gifts_parent.transform;
        gift.transform.position = pos;
        Gift g = gift.GetComponent<Gift>();
        g.belong = this.gameObject;
        QuanManage.giftsGO.Add(g);
    }

    /// <summary>
    /// ReSet runs first so that only the variant chosen here stays active. Types other than Roll
    /// and Ju leave both variants hidden and lastTrans null.
    /// </summary>
    public void SetType(QuanData _QData, Vector3 _LocalRotateXZ, Roll.callback _callback)
    {
        ReSet();

        this.qType = _QData.QType;
        switch (qType)
        {
            case LevelData.QuanType.Roll:
                this.GO_Roll.SetActive(true);
                GO_Roll.transform.localRotation = Quaternion.Euler(_LocalRotateXZ.x, 0, _LocalRotateXZ.z);
                this.lastTrans = this.GO_Roll.transform;
                AddZuanCallback(this.GO_Roll, _callback);
                break;
            case LevelData.QuanType.Ju:
                this.GO_Dianju.SetActive(true);
                GO_Dianju.transform.localRotation = Quaternion.Euler(_LocalRotateXZ.x, 0, _LocalRotateXZ.z);
                this.lastTrans = this.GO_Dianju.transform;
                AddZuanCallback(this.GO_Dianju, _callback);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Falls back on qType when lastTrans was never set. Any other type logs an error and returns
    /// null.
    /// </summary>
    public Transform GetlastTrans()
    {
        if (lastTrans == null)
        {
            switch (qType)
            {
                case LevelData.QuanType.Roll:
                    lastTrans = this.GO_Roll.transform;
                    break;
                case LevelData.QuanType.Ju:
                    lastTrans = this.GO_Dianju.transform;
                    break;
                default:
                    Debug.LogError("qType:" + qType);
                    break;
            }
        }
        return lastTrans;
    }

    private void AddZuanCallback(GameObject _lastGO, Roll.callback _callback)
    {
        ro = _lastGO.GetComponentInChildren<Roll>();
        ro.mQ = this;
        // The callback is kept only if none is set yet, so a recycled ring keeps the first
        // callback it was given.
        if (ro.quancallback == null)
        {
            ro.quancallback = _callback;
        }
    }

    public void SetSpeed(float _speed)
    {
        RollSpeed = _speed;
        Roll Rol = GetlastTrans().gameObject.GetComponentInChildren<Roll>();
        Rol.addspeed = RollSpeed;
    }

    public float GetSpeed()
    {
        return RollSpeed;
    }

    /// <summary>
    /// 环境切换
    /// </summary>
    /// <param name="_mapstyle">_mapstyle 地图类型</param>
    public void toChangemap( int _mapstyle)
    {
        // Adds a Roll_ChangeWorld component with 2-second waits before and after the change.
        // backQuan removes it again.
        Roll Rol = GetlastTrans().gameObject.GetComponentInChildren<Roll>();
        Roll_ChangeWorld c = Rol.gameObject.AddComponent<Roll_ChangeWorld>();
        c.WaitTimeAfterChange = 2f;
        c.WaitTimeBeforChange = 2f;
        c.ChangeToWorldType = _mapstyle;
        c.roll = Rol;
    }

    /// <summary>
    /// 关闭切换特效
    /// </summary>
    public void backQuan()
    {
        if (ro == null)
        {
            return;
        }
        // Clears the world-change component and re-enables the Roll, so a reused ring behaves as a
        // plain one.
        Roll_ChangeWorld RC = ro.gameObject.GetComponent<Roll_ChangeWorld>();
        if (RC != null)
        {
            Destroy(RC);
        }
        ro.enabled = true;
    }

    public bool IsEntered
    {
        get
        {
            return ro.GetIsEntered();
        }
    }

    /// <summary>
    /// Rings at a height of 9000 or above, and rings already entered, count as unusable.
    /// GetNextQuan skips such rings.
    /// </summary>
    public bool IsUsable
    {
        get
        {
            return transform.position.y < 9000f && !this.IsEntered;
        }
    }
}
