/*
 * Show flag that, only on an actual change, sets every animator's STATUS integer to 1 when shown
 * or 0 when hidden.
 */
using UnityEngine;

public class Roll_ActionMember : MonoBehaviour
{
    bool m_show;
	public bool show
    {
        get{return m_show;}
        set
        {
            if(m_show == value)return;
            m_show = value;
            foreach(var t in amis)
            {
                t.SetInteger("STATUS", m_show? 1 : 0);
            }
        }
    }
	public Animator[] amis;
}
