/*
 * Refresh buff that gives only its icon, icon/djtb_5, and a factory for new instances.
 */
using UnityEngine;

public class Buff_刷新_变大 : Buff {

    public Buff_刷新_变大() {
    }
    public override string iconPath {
        get {
            return "icon/djtb_5";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_刷新_变大();
    }
}
