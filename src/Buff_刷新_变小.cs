/*
 * Refresh buff that gives only its icon, icon/djtb_4, and a factory for new instances.
 */
using UnityEngine;

public class Buff_刷新_变小 : Buff {

    public Buff_刷新_变小() {
    }
    public override string iconPath {
        get {
            return "icon/djtb_4";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_刷新_变小();
    }
}
