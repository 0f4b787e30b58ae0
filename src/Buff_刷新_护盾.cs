/*
 * Refresh buff that gives only its icon, icon/djtb_2 (the same path as Buff_2001_技能), and a
 * factory.
 */
using UnityEngine;

public class Buff_刷新_护盾 : Buff {

    public Buff_刷新_护盾() {
    }
    public override string iconPath {
        get {
            return "icon/djtb_2";
        }
    }

    public override Buff CreateBuff() {
        return new Buff_刷新_护盾();
    }
}
