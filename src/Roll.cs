/*
 * Boost ring: each instance registers under its parent GameObject. The first time the player's
 * gift collider enters it after it is enabled, it reports its Quan through quancallback; if the
 * player accepts the roll, it points the player toward the next ring and sets a new speed. Break
 * plays the break effect through Roll_Action and then moves the ring far away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Roll : MonoBehaviour
{
    public delegate void callback(Quan q);

    public static Dictionary<GameObject, Roll> RollList = new Dictionary<GameObject, Roll>();

    void Awake()
    {
        // Dictionary.Add throws if another Roll has already registered this parent.
        RollList.Add(transform.parent.gameObject, this);
    }
    void OnDestroy()
    {
        RollList.Remove(transform.parent.gameObject);
    }
    void Start()
    {

    }
    void Update()
    {
    }
    protected bool IsEntered = false;
    public float addspeed;
    public callback quancallback;
    public Animator[] animators;
    public GameObject onbreakdisables;
    [HideInInspector]
    public Quan mQ;

    void OnEnable()
    {
        // Re-arms the ring each time it is enabled, so a reused ring can trigger again.
        IsEntered = false;
    }
    public virtual void OnTriggerEnter(Collider collider)
    {
        if (!PlayerInfo.IsNormal)
            return;
        if (PlayerInfo.Player.WaitToDie)
            return;
        GameObject go = collider.gameObject;
        if (collider.gameObject == PlayerInfo.Player.GoCollisionGift)
        {
            if (IsEntered)
                return;
            IsEntered = true;
            if (quancallback != null)
            {
                quancallback(mQ);
            }
            if (PlayerInfo.Player.OnRoll(this))
            {
                go = go.transform.parent.gameObject;
                Vector3 lastAngle = go.transform.eulerAngles;

                go.transform.LookAt(QuanManage.GetNextTrans());
                Vector3 nowAngle = go.transform.eulerAngles;
                // Only the pitch from LookAt is kept; yaw and roll stay as they were.
                go.transform.eulerAngles = new Vector3(nowAngle.x, lastAngle.y, lastAngle.z);
                float addSpeed = addspeed;
                addSpeed += PlayerInfo.Runtime.FlyRollCount / 10.0f;
                Vector3 v = go.rigidbody.velocity;
                // The cap of 60 applies before the climb and fall factors, so a falling player can
                // leave at up to 69. Example: addspeed 40 with FlyRollCount 50 gives 45, then
                // 51.75 when falling faster than 1.
                if (addSpeed > 60) addSpeed = 60;
                if (v.y > 1)
                {
                    addSpeed *= 0.85f;
                }
                else if (v.y < -1)
                {
                    addSpeed *= 1.15f;
                }
                // The old velocity is replaced, not added to.
                go.rigidbody.velocity = addSpeed * go.transform.forward;
            }
        }
    }
    IEnumerator waitBreak()
    {
        Roll_Action.CreateActionRoll(this);
        // Yielding a number waits one frame before the ring is moved away.
        yield return 2;
        mQ.transform.position = new Vector3(0, 10000, 0);
    }
    public virtual void Break()
    {
        StartCoroutine(waitBreak());
    }
    public bool GetIsEntered()
    {
        return IsEntered;
    }
    /// <summary>
    /// Walks upward from go through its parents and returns the first registered Roll, or null at
    /// the root; since keys are parents, any object under a ring finds it.
    /// </summary>
    public static Roll FindRollInChildrens(GameObject go)
    {
        while (go != null)
        {
            Roll r;
            if (RollList.TryGetValue(go, out r))
                return r;
            if (go.transform.parent == null)
                break;
            go = go.transform.parent.gameObject;
        }
        return null;
    }
}
