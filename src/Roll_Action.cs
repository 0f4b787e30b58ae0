/*
 * Plays the ring-break effect using two copies of the child "1": Awake clones it as "2". Each
 * CreateActionRoll shows the effect matching the ring's type on one copy at the ring's pose, parks
 * the other copy far away, then switches copies for the next call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Roll_Action : MonoBehaviour
{
    public static Roll_Action Instance;
    Dictionary<GameObject, Roll_ActionMember> animatorList = new Dictionary<GameObject, Roll_ActionMember>();
    void Awake()
    {
        // Needs a direct child named "1"; the clone becomes sibling "2" at the same local spot.
        GameObject go = transform.FindChild("1").gameObject;
        go = (GameObject)GameObject.Instantiate(go);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.name = "2";
    }
    void Start()
    {
        // Instance is set in Start, so CreateActionRoll before then finds it null.
        Instance = this;
    }

    /// <summary>
    /// Which copy the next call shows. Alternating means the chosen copy was set to show false on
    /// the previous call, so setting show true really changes it and re-sends STATUS 1; reusing one
    /// copy would stop at the setter's equal-value check.
    /// </summary>
    int nowuse = 1;
    private static void SelectQuan(Roll roll, GameObject go)
    {
        if (roll.mQ.qType == LevelData.QuanType.Roll)
        {
            Transform t = go.transform.FindChild("GO_Roll_Action");
            t.position = roll.transform.position;
            t.rotation = roll.transform.rotation;
            // The effect is drawn at 1.8 times the ring's own local scale; ring types other than
            // Roll and Ju show nothing.
            t.localScale = roll.mQ.transform.localScale * 1.8f;
            t.GetComponent<Roll_ActionMember>().show = true;
        }
        else if (roll.mQ.qType == LevelData.QuanType.Ju)
        {
            Transform t = go.transform.FindChild("GO_Dianju_Action");
            t.position = roll.transform.position;
            t.rotation = roll.transform.rotation;
            t.localScale = roll.mQ.transform.localScale * 1.8f;
            t.GetComponent<Roll_ActionMember>().show = true;
        }
    }
    private static void ResetQuan(GameObject go)
    {
        // Parking both effects 20000 units up and clearing show hides them without disabling the
        // objects.
        Vector3 pos = new Vector3(0, 20000, 0);
        go.transform.FindChild("GO_Roll_Action").position = pos;
        go.transform.FindChild("GO_Dianju_Action").position = pos;
        go.transform.FindChild("GO_Roll_Action").GetComponent<Roll_ActionMember>().show = false;
        go.transform.FindChild("GO_Dianju_Action").GetComponent<Roll_ActionMember>().show = false;
    }
    public static void CreateActionRoll(Roll roll)
    {
        if (Instance.nowuse == 1)
        {
            SelectQuan(roll, Instance.transform.FindChild("1").gameObject);
            ResetQuan(Instance.transform.FindChild("2").gameObject);
            Instance.nowuse = 2;
        }
        else
        {
            SelectQuan(roll, Instance.transform.FindChild("2").gameObject);
            ResetQuan(Instance.transform.FindChild("1").gameObject);
            Instance.nowuse = 1;
        }
    }
}
