/*
 * Refresh buff that gives only its icon, icon/djtb_3, and a factory for new instances.
 */
using UnityEngine;

public class Buff_刷新_得分翻倍 : Buff {

    public Buff_刷新_得分翻倍() {
    }
    public override string iconPath {
        get {
            return "icon/djtb_3";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_刷新_得分翻倍();
    }
}
