/*
 * Refresh buff that gives only its icon, icon/djtb_1, and a factory for new instances.
 */
using UnityEngine;

public class Buff_刷新_磁铁 : Buff {

    public Buff_刷新_磁铁() {
    }
    public override string iconPath {
        get {
            return "icon/djtb_1";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_刷新_磁铁();
    }
}
