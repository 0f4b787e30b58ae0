/*
 * Every 0.1 seconds rebuilds text listing the player's invincible, navigate and magnet states and
 * each buff with its remaining seconds and metres.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UIBuffShow : MonoBehaviour 
{
    public UILabel label;
    private IEnumerator up()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1F);
            StringBuilder sb = new StringBuilder(4096);
            if (PlayerInfo.Player != null)
            {

                if (PlayerInfo.Player.IsInvincible)
                {
                    sb.Append("无敌状态\r\n");
                }
                if (PlayerInfo.Player.InNavigate)
                {
                    sb.Append("导航状态\r\n");
                }
                if (PlayerInfo.Player.UseMagnet)
                {
                    sb.Append("磁铁状态\r\n");
                }
                sb.Append("---------------------\r\n");

                if (PlayerInfo.Player.buffctrl != null)
                {
                    foreach (var buff in PlayerInfo.Player.buffctrl.bufflist)
                    {
                        Buff b = buff.Value;
                        sb.Append(b.name);
                        sb.Append("   ");
                        // A NaN limit is left out; others are rounded by adding 0.5 and
                        // truncating, e.g. 2.6 shows 3.
                        if (!float.IsNaN(b.LifeSecondLeft))
                        {
                            sb.Append("剩余" + ((int)(b.LifeSecondLeft + 0.5F)).ToString() + "秒 ");
                        }
                        if (!float.IsNaN(b.LifeMeterLeft))
                        {
                            sb.Append("剩余" + ((int)(b.LifeMeterLeft + 0.5F)).ToString() + "米 ");
                        }
                        sb.Append("\r\n");
                    }
                }
            }
            // Writes the label only when the text changed.
            if (label.text != sb.ToString())
            {
                label.text = sb.ToString();
            }
        }
    }

    void Start()
    {
        StartCoroutine(up());
    }
}
