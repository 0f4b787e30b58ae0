/*
 * Base for collectable pickups: each registers its GameObject in a static lookup while alive, can
 * be pulled toward a target once FlyTo is called, and hides itself in OnHit. Update lerps a flying
 * gift from where the flight began toward the target's current position; outside a running game
 * with a living player, the flight is cancelled and the gift is parked far above the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gift : MonoBehaviour
{
    /// <summary>
    /// GameObject-to-component lookup, filled in Awake and emptied in OnDestroy; Awake skips a key
    /// that is already present.
    /// </summary>
    public static Dictionary<GameObject, Gift> GiftList = new Dictionary<GameObject, Gift>();

    void Awake()
    {
        if (!GiftList.ContainsKey(gameObject))
        {
            GiftList.Add(gameObject, this);
        }
    }
    public GameObject belong;
    float schedule;
    Vector3 startpoint = Vector3.zero;
    Vector3 startscale = Vector3.zero;
    float distance;
    GameObject FlyTarget;
    bool IsUseMagnet;
    public LevelData.GiftType GType;
    void Update()
    {
        if (FlyTarget != null)
        {
            if (PlayerInfo.IsStart && !PlayerInfo.IsDie)
            {
                if (IsUseMagnet)
                {
                    transform.position = Vector3.Lerp(startpoint, FlyTarget.transform.position, schedule);
                    transform.localScale = Vector3.Lerp(startscale, Vector3.one * 0.2f, schedule);
                    // At 3 per second the lerp reaches the target in about a third of a second;
                    // the other path uses 9.
                    schedule += 3 * Time.deltaTime;
                }
                else
                {
                    transform.position = Vector3.Lerp(startpoint, FlyTarget.transform.position, schedule);
                    // Scale is the remaining distance over the starting distance from FlyTo, so it
                    // falls from about 1 toward 0 as the gift arrives.
                    transform.localScale = Vector3.one * ((FlyTarget.transform.position - transform.position).magnitude / distance);
                    schedule += 9 * Time.deltaTime;
                }
            }
            else
            {
                ReSet();
                transform.position = new Vector3(0, 30000, 0);
            }
        }
    }
    void OnDestroy()
    {
        GiftList.Remove(gameObject);
    }
    /// <summary>
    /// 星星被吃掉时调用
    /// </summary>
    /// <param name="hiter"></param>
    public virtual void OnHit(GameObject hiter)
    {
        // belong must be set here; its Quan becomes the player's navigation target before the link
        // is dropped.
        PlayerInfo.Player.NavigateQ = belong.GetComponent<Quan>();
        gameObject.SetActive(false);
        belong = null;
    }

    public virtual void FlyTo(GameObject target, bool isUseMagnet)
    {
        // A flight in progress is never restarted; only ReSet clears FlyTarget.
        if (FlyTarget == null)
        {
            schedule = 0;
            startpoint = transform.position;
            startscale = transform.localScale;
            FlyTarget = target;
            distance = (target.transform.position - transform.position).magnitude;

            IsUseMagnet = isUseMagnet;
        }
    }
    public bool IsFlyTo
    {
        get
        {
            return FlyTarget != null;
        }
    }
    public virtual void ReSet()
    {
        schedule = 0;
        FlyTarget = null;
    }
}
