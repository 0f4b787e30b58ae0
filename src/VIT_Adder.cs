using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class VIT_Adder : MonoBehaviour {

    public int diff = 0;
    public int VIT_Max = 10;
    public int VIT_AddCycleSec = 10 * 60;

	// Use this for initialization
	void Start () {
        // Kept across scene loads so refilling keeps running.
        DontDestroyOnLoad(gameObject);

        CtrlVIT();

        StartCoroutine(Loop());
	}

    /// <summary>
    /// Adds one stamina point per VIT_AddCycleSec (600 s) less the pets' VIT_RenewUp, up to
    /// VIT_Max. Does nothing until the player is loaded.
    /// </summary>
    void CtrlVIT()
    {
        if (!PlayerInfo.PlayerLoaded)
        {
            return;
        }

        long now = JFTools.GetNowSecLong();
        //计算下次加VIT时间
        if (PlayerInfo.Prop.lastAddVIT == 0 || PlayerInfo.Prop.VIT >= VIT_Max)
        {
            if (PlayerInfo.Prop.VIT < VIT_Max) PlayerInfo.Prop.VIT = VIT_Max;
            PlayerInfo.Prop.lastAddVIT = JFTools.GetNowSecLong(); // 记录用户上一次领取经验时的时间
        }
        int AddCycleSec = VIT_AddCycleSec - PlayerInfo.Prop.VIT_RenewUp;
        diff = (int)(JFTools.GetNowSecLong() - PlayerInfo.Prop.lastAddVIT); // 计算现在距离上次领经验多少秒
        if (diff < AddCycleSec)
            return;
        // Example: diff 1500 s gives add 2, and lastAddVIT advances by 1200 s, keeping the 300 s
        // remainder toward the next point.
        int add = diff / AddCycleSec; // 领取次数
        PlayerInfo.Prop.lastAddVIT = PlayerInfo.Prop.lastAddVIT + add * AddCycleSec;
        //再计算添加多少VIT
        if (PlayerInfo.Prop.VIT < VIT_Max)
        {
            add = Math.Min(add, VIT_Max - PlayerInfo.Prop.VIT);
            if (add > 0)
                PlayerInterface.AddVIT(add);
        }
    }

    IEnumerator Loop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            CtrlVIT();
        }
    }
}
