/*
 * Mirrors the player's buff list into two sets of icons every frame: one for buffs that come from
 * goods, laid out in a grid under haveTrans, and one for active named buffs, each tweened from
 * near the lower-left screen corner into a column. Each set is a dictionary keyed like bufflist;
 * new keys get a prefab copy, and keys no longer shown are destroyed and removed after the scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlayerBuffs : MonoBehaviour {

    #region have
    public Transform haveTrans;

    public Dictionary<int, UIBuffhave> haveBuffs = new Dictionary<int, UIBuffhave>();

    public UIBuffhave havBuffPre = null;

    private Vector2 havaestartPos = new Vector2 (-200, -40);

    /// <summary>
    /// Step per icon; both parts are negative, so the grid grows left and downward.
    /// </summary>
    private Vector2 size = new Vector2(-60, -60);

    /// <summary>
    /// Icons per row before wrapping to the next row.
    /// </summary>
    private int maxHang = 9;
    #endregion

    #region now
    public Dictionary<int, UIBuffnow> nowBuffs = new Dictionary<int, UIBuffnow>();

    public UIBuffnow nowBuffPre = null;

    private Vector2 startPos = new Vector2(-100, -210);
    /// <summary>
    /// Vertical gap between entries in the active column.
    /// </summary>
    private float height = 60;
    #endregion
    void Start()
    {

    }

    void Update()
    {
        UpdateHaveBuffs();

        UpdateNowBuffs();
    }

    void UpdateHaveBuffs()
    {
        int count = 0;
        
        List<int> buffTypes = new List<int>();
        foreach (KeyValuePair<int, Buff> item in PlayerInfo.Player.buffctrl.bufflist)
        {
            //  竟然图标为null
            if (string.IsNullOrEmpty(item.Value.iconPath))
            {
                continue;
            }
            if (item.Value.fromgood==null )
            {
                continue;
            }

            //  如果没有这个buff 就创建一个
            if (!haveBuffs.ContainsKey(item.Key))
            {
                if (string.IsNullOrEmpty(item.Value.iconPath))
                {
                    continue;
                }
                UIBuffhave bh = (UIBuffhave)Instantiate(havBuffPre);
                bh.name = "have_" + item.Key + item.Value.name;
                bh.transform.parent = haveTrans;
                bh.transform.localScale = Vector3.one;
                bh.icon.mainTexture = Resources.Load<Texture2D>(item.Value.iconPath);
                haveBuffs.Add(item.Key, bh);
            }

            UIBuffhave Tempbh = haveBuffs[item.Key];
            if (Tempbh == null)
            {
                Debug.LogError("Have"+item.Key + "buff图标");
                continue;
            }
            // count % maxHang sets x and count / maxHang sets y, so the eleventh icon, count 10,
            // sits at (-260, -100).
            int hang = count % maxHang;
            int lie = count / maxHang;
            Tempbh.transform.localPosition = new Vector3(havaestartPos.x + hang * size.x, havaestartPos.y + lie * size.y);
            count ++;

            // Keys placed this frame; any other key in haveBuffs is removed below.
            buffTypes.Add(item.Key);
        }

        //  当前包含的buff类型
        List<int> removelist = new List<int>();
        foreach (KeyValuePair<int, UIBuffhave> item in haveBuffs)
        {
            bool flg = false;
            for (int i = 0; i < buffTypes.Count; i++)
            {
                if (buffTypes[i] == item.Key)
                {
                    flg = true;
                    // Removing the match keeps later searches shorter; the list is only a scratch
                    // copy.
                    buffTypes.RemoveAt(i);
                    break;
                }
            }
            if (!flg)
            {
                //  这是需要删除的buff类型
                removelist.Add(item.Key);
            }
        }
        // Removal happens after the loop because a Dictionary cannot be changed while it is being
        // enumerated.
        foreach (int item in removelist)
        {
            Destroy(haveBuffs[item].gameObject);
            haveBuffs.Remove(item);
        }
        
    }

    void UpdateNowBuffs()
    {
        int count = 0;

        List<int> buffTypes = new List<int>();
        foreach (KeyValuePair<int, Buff> item in PlayerInfo.Player.buffctrl.bufflist)
        {
            // Only active buffs with a name get an entry here.
            if (!item.Value.IsActive)
            {
                continue;
            }
            //  竟然名字为null
            if (string.IsNullOrEmpty(item.Value.name))
            {
                continue;
            }
            //  如果没有这个buff 就创建一个
            if (!nowBuffs.ContainsKey(item.Key))
            {
                UIBuffnow bh = (UIBuffnow)Instantiate(nowBuffPre);
                bh.name = "now_" + item.Key + item.Value.name;
                bh.transform.parent = haveTrans;
                bh.transform.localScale = Vector3.one;
                bh.icon.mainTexture = Resources.Load<Texture2D>(item.Value.iconPath);
                bh.desc.text = item.Value.name;
                nowBuffs.Add(item.Key, bh);
            }

            UIBuffnow Tempbh = nowBuffs[item.Key];
            if (Tempbh == null)
            {
                Debug.LogError("Now" + "没有" + item.Key + "buff图标");
                continue;
            }
            TweenPosition tween = Tempbh.gameObject.GetComponent<TweenPosition>();
            // The start point is 50 units in from the bottom-left corner of the screen, computed
            // from its pixel size, so 1280x720 gives (-590, -310); the end point stacks entries 60
            // apart downward from (-100, -210).
            tween.from = new Vector3(0- (UnityEngine.Screen.width / 2-50), 0- (UnityEngine.Screen.height / 2 - 50));
            tween.to = new Vector3(startPos.x, startPos.y - height * count);
            // The from and to values and Play(true) are reapplied every frame for every shown
            // entry, so each entry's target follows its current position in the list.
            Tempbh.gameObject.GetComponent<UIPlayTween>().Play(true);
            count++;

            buffTypes.Add(item.Key);
        }

        //  当前包含的buff类型
        List<int> removelist = new List<int>();
        // Same cleanup as for the grid.
        foreach (KeyValuePair<int, UIBuffnow> item in nowBuffs)
        {
            bool flg = false;
            for (int i = 0; i < buffTypes.Count; i++)
            {
                if (buffTypes[i] == item.Key)
                {
                    flg = true;
                    buffTypes.RemoveAt(i);
                    break;
                }
            }
            if (!flg)
            {
                //  这是需要删除的buff类型
                removelist.Add(item.Key);
            }
        }
        foreach (int item in removelist)
        {
            Destroy(nowBuffs[item].gameObject);
            nowBuffs.Remove(item);
        }

    }
}
