/*
 * Singleton HUD. ShowText sets the label and plays its tween. Keypad1 triggers ShowBILIBILI, which
 * gives every child of Twlist a random message and colour and scrolls it right to left across the
 * screen over 6 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHUD : MonoBehaviour {

    public static UIHUD Instance;

    public UILabel hudeLabel;
    public UIPlayTween PT;

    public Transform Twlist;
    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            ShowBILIBILI();
        }
    }

    public void ShowText(string str)
    {
        hudeLabel.text = str;
        PT.Play(true);
    }

    /// <summary>
    /// Message pool; each call copies it so removals keep messages distinct within that call.
    /// </summary>
    private string[] DMs_Po = new string[] 
    { 
        "飞行技术哪家强！！",
        "上海人民前来作死！",
        "这货开挂了吧，这个游戏没法玩了。",
        "恐高的人也可以破记录啊？这不科学",
        "这不科学！这不科学这不科学！这不科学",
        "这货一定吃了表侄女的大鸡腿........",
        "这飞行技术实在蓝翔学的吗？",
        "牛B!!!牛B!!!!!!!",
        "从前有个美女追我，我从来没有答应，我飞太快她根本追不上我。",
        "施主留步，等等我！",
        "我一直不明白为什么胖编可以飞，谁能解释下。",
        "为什么我只能跑100米",
        "我女朋友一只手都可以玩这分",
        "我到这个分数的时候是用脸滚出来的",
        "莫名的鸡冻",
        "好紧张哟！真的好紧张哟。",
        "微博观光团",
        "前方高能请注意。",
        "哇！！ 哇哇哇",
        "谁知道用了多少道具，这个操作一般般吧",
        "帅哭！",
        "你太帅了，我要给你生猴子！！！",
        "‘(*>﹏<*)′ 好刺激.. ",
        "( ⊙ o ⊙ )这样水平都敢出来飞",
        "别得瑟，漏底裤啦漏底裤啦漏底裤啦漏底裤啦",
        "每日一顶",
        "妈妈问我为什么跪着看电脑（＋﹏＋）（＋﹏＋）（＋﹏＋）",
        "@闪电侠 @闪电侠 @闪电侠",
        "233333333333333333333333333333",
        "wwwwwwwwwwwwwwwwwwwww",
		"我经常飞着飞着就迷路了，你们也会吗"
    };
    public void ShowBILIBILI()
    {
        
        List<string> DMs = new List<string>();
        {
            for (int i = 0; i < DMs_Po.Length; i++)
            {
                DMs.Add(DMs_Po[i]);
            }
        }

        // White fills 6 of the 12 entries, so half the picks are white.
        List<Color> colors = new List<Color>();
        colors.Add(Color.red);
        colors.Add(Color.blue);
        colors.Add(Color.green);
        colors.Add(Color.yellow);
        colors.Add(Color.black);
        colors.Add(Color.grey);
        colors.Add(Color.white);
        colors.Add(Color.white);
        colors.Add(Color.white);
        colors.Add(Color.white);
        colors.Add(Color.white);
        colors.Add(Color.white);

        foreach (Transform item in Twlist)
        {
            UILabel l = item.gameObject.GetComponent<UILabel>();

            // Removing the picked message prevents repeats, so Twlist may have at most as many
            // children as the pool has messages (31).
            int textIndex = Random.Range(0, DMs.Count);
            l.text = DMs[textIndex];
            DMs.RemoveAt(textIndex);

            int colorIndex = Random.Range(0, colors.Count);
            l.color = colors[colorIndex];
            TweenPosition tp = item.gameObject.GetComponent<TweenPosition>();

            // Integer range gives 0 to 99; start and end sit beyond half the screen width by the
            // label width plus this offset, mirrored on each side.
            float offend = Random.Range(0, 100);
            tp.from = new Vector3(Screen.width / 2 + l.width+ offend, item.localPosition.y);
            tp.to = new Vector3(-Screen.width / 2 - l.width- offend, item.localPosition.y);
            tp.duration = 6;
            item.gameObject.GetComponent<UIPlayTween>().Play(true);
        }
    }
}
