/*
 * Gives the player's sound, vibration and camera-shake feedback and routes its collisions. On
 * trigger entry it applies a gift found in Gift.GiftList to the player and Player.buffctrl, then
 * plays a clip chosen by the gift's GType. It also forwards trigger enter, stay and exit to
 * Player.buffctrl. Once the run has started, a solid collision kills the player unless the other
 * collider is on layer 9 or the player is invincible. Update keeps one looping source for
 * gift_heiguo playing only while Player.InNavigate and music are both on.
 */
using UnityEngine;
using System.Collections.Generic;
using static LevelData;
public class PlayerCollisionCheck : MonoBehaviour
{
    public AudioClip gift_tongyong;
    public AudioClip gift_defaultqian;
    public AudioClip[] gift_caixing;
    public AudioClip gift_zuanqian;
    public AudioClip gift_citie;
    public AudioClip gift_biggu;
    public AudioClip gift_xiaogu;
    public AudioClip gift_heiguo;
    public AudioClip roll_die;
    public AudioClip roll_maozi;
    public AudioClip height_die;
    public PlayerController Player;
    /// <summary>
    /// Maps a clip to the AudioSource added for it. Only gift_heiguo is ever added, once, by
    /// Update, so this holds at most one entry.
    /// </summary>
    public Dictionary<AudioClip, AudioSource> yinxiaoSource = new Dictionary<AudioClip, AudioSource>();
    void OnTriggerEnter(Collider collider)
    {
        Gift gift;
        // Gift handling needs all of these: this object is PlayerInfo.Player, the player is alive,
        // the collider is on layer 9 and it is registered in Gift.GiftList. The layer-8 sound and
        // the buff forwarding below run whatever these give.
        if (gameObject == PlayerInfo.Player.gameObject && !PlayerInfo.IsDie && collider.gameObject.layer == 9 && Gift.GiftList.TryGetValue(collider.gameObject, out gift))
        {
            gift.OnHit(gameObject);
            Player.buffctrl.OnGift(gift);
            if (PlayerInfo.Setting.IsMusicON)
            {
                switch (gift.GType)
                {
                    case GiftType.星星0:
                        AudioSource.PlayClipAtPoint(gift_defaultqian, transform.position);
                        break;
                    case GiftType.星星1:
                    case GiftType.星星2:
                    case GiftType.星星3:
                    case GiftType.星星4:
                    case GiftType.星星5:
                    case GiftType.星星6:
                        // The int overload of Random.Range excludes its upper bound, so with three
                        // clips the index is 0, 1 or 2.
                        AudioSource.PlayClipAtPoint(gift_caixing[Random.Range(0, gift_caixing.Length)], transform.position);
                        break;
                    case GiftType.钻石:
                        AudioSource.PlayClipAtPoint(gift_zuanqian, transform.position);
                        break;
                    case GiftType.磁铁:
                        AudioSource.PlayClipAtPoint(gift_citie, transform.position);
                        break;
                    case GiftType.变小:
                        AudioSource.PlayClipAtPoint(gift_xiaogu, transform.position);
                        break;
                    case GiftType.变大:
                        AudioSource.PlayClipAtPoint(gift_biggu, transform.position);
                        break;
                    case GiftType.护盾:
                    case GiftType.得分翻倍:
                    case GiftType.原地重生:
                    case GiftType.死亡接力:
                    case GiftType.死亡冲刺:
                        AudioSource.PlayClipAtPoint(gift_tongyong, transform.position);
                        break;
                }
            }
        }
        // Layer-8 hits play roll_maozi only while invincible and with music on.
        if (Player.IsInvincible && PlayerInfo.Setting.IsMusicON && collider.gameObject.layer == 8)
        {
            AudioSource.PlayClipAtPoint(roll_maozi, transform.position);
        }
        Player.buffctrl.OnCollisionEnterCheck(collider);
    }
    void Update()
    {
        // With music off the looping source is still reached, so that it is stopped.
        if (PlayerInfo.Setting.IsMusicON || yinxiaoSource.Count > 0)
        {
            AudioSource loopSource = null;
            if (Player.InNavigate && PlayerInfo.Setting.IsMusicON)
            {
                // The source is made once on the first frame it is needed and then reused. Later
                // frames only restart it if it has stopped.
                if (!yinxiaoSource.TryGetValue(gift_heiguo, out loopSource))
                {
                    loopSource = gameObject.AddComponent<AudioSource>();
                    loopSource.clip = gift_heiguo;
                    loopSource.playOnAwake = false;
                    loopSource.loop = true;
                    yinxiaoSource.Add(gift_heiguo, loopSource);
                }
                if (!loopSource.isPlaying)
                {
                    loopSource.Play();
                }
            }
            else
            {
                // The component is only stopped, not removed, so it can be played again later.
                if (yinxiaoSource.TryGetValue(gift_heiguo, out loopSource))
                {
                    if (loopSource.isPlaying)
                    {
                        loopSource.Stop();
                    }
                }
            }
        }
    }
    void OnTriggerExit(Collider collider)
    {
        Player.buffctrl.OnCollisionExitCheck(collider);
    }

    void OnTriggerStay(Collider collider)
    {
        Player.buffctrl.OnCollisionStayCheck(collider);
    }

    void OnCollisionEnter(Collision collision)
    {

        // Collisions before the run starts are ignored entirely.
        if (!PlayerInfo.IsStart)
        {
            return;
        }
        if (collision.collider.gameObject.layer != 9 && !Player.IsInvincible)
        {

            // Sound, vibration and shake are skipped when the player is already dead or waiting to
            // die, but Die(false) is still called on every qualifying hit.
            if (!PlayerInfo.IsDie && !Player.WaitToDie)
            {
                if (PlayerInfo.Setting.IsMusicON)
                {
                    AudioSource.PlayClipAtPoint(roll_die, transform.position);
                }
                Handheld.Vibrate();
                Camera.main.transform.shake(1.5f, new Vector3(3, 3, 3), GoShakeType.Position, 1, false);
            }
            Player.Die(false);
        }
    }
    /// <summary>
    /// Gives only sound, shake and vibration; unlike OnCollisionEnter it does not call Player.Die.
    /// </summary>
    public void OnHeightDie()
    {
        if (PlayerInfo.Setting.IsMusicON)
        {
            AudioSource.PlayClipAtPoint(height_die, transform.position);
        }
        Camera.main.transform.shake(1.5f, new Vector3(3, 3, 3), GoShakeType.Position, 1, false);
        Handheld.Vibrate();
    }
}
