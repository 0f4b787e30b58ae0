/*
 * Builds the chain of rings ahead of the player and recycles it as the player flies through. The
 * startup coroutine lays out CreatMaxcount - 1 rings plus spares in hideList. Each ring's pass
 * callback, OnZuan, advances NextQuan, lays new rings onto the end from hideList, and pushes the
 * passed ring and the rings behind it back into hideList. QuanArrange takes a queue of QuanData
 * entries, one per ring, and places gifts between consecutive rings. Gifts are tracked in the
 * static giftsGO, and Update destroys gifts that are detached and far from the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuanManage : MonoBehaviour
{
    /// <summary>
    /// 圈的预设
    /// </summary>
    public Quan QuanPre;

    public int CreatMaxcount = 10;
    public GameObject GiftPre;
    public GameObject Gifts_Parent;

    private bool isFirst = true;
    /// <summary>
    /// quanList holds the rings built at startup and hideList holds recycled spares. QuanCreate
    /// takes the last entry of hideList before it instantiates anything new.
    /// </summary>
    private List<Quan> quanList = new List<Quan>();
    private List<Quan> hideList = new List<Quan>();
    private List<QuanData> readyCreatTrans = new List<QuanData>();

    /// <summary>
    /// NextQuan is static so that GetNextQuan can be called without an instance. It holds the first
    /// ring, then the ring after each one passed.
    /// </summary>
    private static Quan NextQuan;
    private Quan LastQuan;
    private Quan wei;
    private Transform lastTrans;

    public static List<Gift> giftsGO = new List<Gift>();

    // Use this for initialization
    void Start()
    {
        LevelData.SetLevel(0);
        QuanSeq.current = new LineQuanSqe();
        StartCoroutine(CreatQuanlist());
    }

    IEnumerator CreatQuanlist()
    {
        // 创建显示圈
        isFirst = true;
        LastQuan = null;

        // 再回收后面圈，应该不会出现之前问题
        for (int i = 0; i < this.hideList.Count; i++)
        {
            // Rings already hidden are destroyed, while the visible ones are reset and moved into
            // hideList so the rebuild below reuses them.
            Destroy(this.hideList[i].gameObject);
        }
        this.hideList.Clear();
        for (int i = 0; i < this.quanList.Count; i++)
		{
			this.quanList[i].ReSet();
			this.hideList.Add(this.quanList[i]);
		}

        ClearAllGifts();

		this.quanList.Clear();
		this.readyCreatTrans.Clear();

        // With CreatMaxcount at 10, nine visible rings are laid out 0.1 s apart, then the next
        // loop runs from 9 to 10 and adds one spare.
        for (int i = 0; i < CreatMaxcount - 1; i++)
        {
            Quan q = QuanCreate();
            QuanArrange(q, 1);
            quanList.Add(q);
            LastQuan = q;
		    yield return new WaitForSeconds(0.1f);
		}

        // for hide
        for (int i = quanList.Count; i < CreatMaxcount; i++)
        {
            Quan q = QuanCreate();
            q.ReSet();
            // Each spare hangs behind the first ring, so findWei finds it as the chain tail.
            quanList[0].UpQuan = q;
            hideList.Add(q);
        }
        
        UIManage.Instance.LoadingOK();
    }

    private Quan QuanCreate()
    {
        Quan q;
        if (hideList.Count <= 0)
        {
            q = (Quan)GameObject.Instantiate(QuanPre);
            q.name = "Quan_" + quanList.Count;
            q.transform.parent = this.transform;
        }
        else
        {
            int last = hideList.Count - 1;
            q = hideList[last];
            hideList.RemoveAt(last);
        }
        // Both new and reused rings take the scale of the current level.
        q.transform.localScale = LevelData.GetScale();
        return q;
    }

    /// <summary>
    /// The first call uses the player transform as the anchor and moves the player to its start
    /// point. It queues a Roll ring pitched -10°. Later calls queue a random type and yaw, and
    /// _state 1 forces Roll. A Random type returns null before anything is placed.
    /// </summary>
    private Quan QuanArrange(Quan _quan, int _state)
    {
        if (readyCreatTrans.Count <= 0)
        {
            //决定下一步的变化
            if (this.isFirst)
            {
                isFirst = false;
                this.lastTrans = GameObject.FindGameObjectWithTag("Player").transform;
                this.lastTrans.position = PlayerController.起始点;
                NextQuan = _quan;
                QuanData qd = new QuanData();
                qd.Direction = Quaternion.Euler(-10, 0, 0);
                qd.QType = LevelData.QuanType.Roll;
                qd.GType = LevelData.GetGType();
                this.readyCreatTrans.Add(qd);
            }
            else
            {
                LevelData.QuanType type = LevelData.GetQType();
                if (_state == 1) type = LevelData.QuanType.Roll; // 第一个永远为Roll
                switch (type)
                {
                    case LevelData.QuanType.Roll:
                    case LevelData.QuanType.Ju:
                        QuanData qd = new QuanData();
                        qd.SetDirectionY(lastTrans.rotation, LevelData.GetRotateY());
                        qd.QType = type;
                        qd.GType = LevelData.GetGType();
                        readyCreatTrans.Add(qd);
                        break;
                    case LevelData.QuanType.Random:
                        Debug.LogError("错误的组合" + type);
                        return null;
                }
            }
        }
        QuanData d = readyCreatTrans[0];
        readyCreatTrans.RemoveAt(0);

        _quan.SetType(d, new Vector3(PlayerInfo.everyTaitou, 0, 0), new Roll.callback(OnZuan));
        // Each ring is placed relative to the anchor of the previous one, then its own variant
        // transform becomes the anchor for the next ring.
        QuanSeq.current.PlaceQuan(this.lastTrans, _quan.transform);
        lastTrans = _quan.GetlastTrans();
        _quan.SetSpeed(d.Speed);
        // Linking relies on the caller setting LastQuan to the returned ring after each call.
        if (LastQuan != null)
        {
            LastQuan.NextQuan = _quan;
            _quan.NextQuan = null;
            _quan.UpQuan = LastQuan;
        }

        // With no previous ring, PlaceGift returns at once, so the first ring gets only its centre
        // gift.
        GiftSeq.PlaceGift(GiftPre, Gifts_Parent, _quan, LastQuan);
        _quan.AddGift(GiftPre, Gifts_Parent, _quan.transform.position);
        // The 180° yaw comes after gift placement, so the lane offsets used the ring's right
        // vector from before the turn.
        _quan.transform.eulerAngles += new Vector3(0, 180, 0);
        return _quan;
    }

    public void ClearAllGifts()
    {
        for (int i = 0; i < giftsGO.Count; i++)
        {
            if (giftsGO[i] != null)
            {
                Destroy(giftsGO[i].gameObject);
            }
        }

        giftsGO.Clear();
    }

    public static Quan GetNextQuan()
    {
        Quan newRes = NextQuan;
        while (true)
        {
            if (newRes.IsUsable)
                break;
            newRes = newRes.NextQuan;
        }
        return newRes;
    }

    public static Transform GetNextTrans()
    {
        return GetNextQuan().transform;
    }

    void Update()
    {
        // compress null (destroyed gifts too: they only equal null through Object's ==)
        giftsGO.RemoveAll(g => g == null);

        for (int i = 0; i < giftsGO.Count; i++)
        {
            if (giftsGO[i].belong == null && 
                JFTools.Distance2D(giftsGO[i].transform.position, PlayerInfo.Player.transform.position) > 100)
            {
                // Destroy takes effect at the end of the frame, so the RemoveAll pass on the next
                // frame removes the dead entry.
                Destroy(giftsGO[i].gameObject);
            }
        }
    }

    /// <summary>
    /// defaultCallback runs first, so the count used below already includes this pass.
    /// </summary>
    void OnZuan(Quan thisQ)
    {
        defaultCallback();
        //首先钻中的要给与下一个
        NextQuan = thisQ.NextQuan;
        findWei(thisQ);
        // The count is taken before the loop because QuanCreate shrinks hideList on every pass.
        int keepout = hideList.Count;
        for (int i = 0; i < keepout; i++)
        {
            Quan q = QuanCreate();
            QuanArrange(q, 0);
            this.LastQuan = q;

            // A world change is attached once the sum reaches a multiple of 40. For example, with
            // CreatMaxcount 10 and FlyRollCount 30, the ring at i = 0 gets one.
            if ((this.CreatMaxcount + PlayerInfo.Runtime.FlyRollCount + i) % 40 == 0)
            {
                // The draw covers 0 to StyleCount-2, and values at or above nowStyle shift up by
                // one. With 4 styles and nowStyle 1, draws 0, 1 and 2 become 0, 2 and 3, so the
                // current style is never drawn.
                int nmapstyle = UnityEngine.Random.Range(0, MapManage.mapmange.StyleCount - 1);
                if (nmapstyle >= MapManage.mapmange.nowStyle)
                {
                    nmapstyle++;
                }
                q.toChangemap(nmapstyle);
            }

        }
        hideWei(thisQ);
    }

    /// <summary>
    /// Follows UpQuan back to the ring with no predecessor and stores it in wei.
    /// </summary>
    void findWei(Quan _wei)
    {
        if (_wei.UpQuan == null)
        {
            //找到最后一个
            this.wei = _wei;
        }
        else
        {
            findWei(_wei.UpQuan);
        }
    }

    /// <summary>
    /// Moves the passed ring and each ring behind it into hideList, cutting their UpQuan links. It
    /// stops at the ring whose name matches wei, and that ring is not added.
    /// </summary>
    void hideWei(Quan _thisQ)
    {
        Quan q = _thisQ.UpQuan;
        _thisQ.UpQuan = null;
        hideList.Add(_thisQ);
        if (q.name != this.wei.name)
        {
            hideWei(q);
        }
        else
        {
            return;
        }
    }

    public static void defaultCallback()
    {
        //发送通知有人钻过圈了
        PlayerInfo.Runtime.FlyRollCount++;
    }

}

public class QuanData
{
    public bool isLast = false;
    public LevelData.QuanType QType;
    public LevelData.GiftType GType;
    public Vector3 GTrans;
    public float Speed=0;//设置转速
    public Quaternion Direction;

    /// <summary>
    /// Speed starts at PlayerInfo.Defaultaddspeed, and QuanArrange passes it to SetSpeed.
    /// </summary>
    public QuanData()
    {
        isLast = false;
        Speed = PlayerInfo.Defaultaddspeed;//设置转速
    }

    /// <summary>
    /// Keeps only yaw, the earlier yaw plus _Y. For example, a yaw of 30 plus 15 gives Euler(0, 45,
    /// 0), with pitch and roll dropped.
    /// </summary>
    public void SetDirectionY(Quaternion _Direction, float _Y)
    {
        Direction = Quaternion.Euler(0, _Direction.eulerAngles.y + _Y, 0);
    }

    public float GetDirectionY()
    {
        return Direction.eulerAngles.y;
    }
}
