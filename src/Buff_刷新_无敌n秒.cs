/*
 * Refresh buff that gives only its icon, icon/djtb_6, and a factory for new instances.
 */
using UnityEngine;

public class Buff_刷新_无敌n秒 : Buff {

    public Buff_刷新_无敌n秒() {
    }
    public override string iconPath {
        get {
            return "icon/djtb_6";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_刷新_无敌n秒();
    }
}
