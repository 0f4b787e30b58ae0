/*
 * Fills and lays out one row of the quest or achievement window. SetData stores the data and
 * owning QuestPanel, writes the description and progress, shows the button for the status and the
 * reward unless it was already claimed. ResetWidth places the parts against the background width,
 * every frame once a panel is set. A successful claim makes the panel rebuild all rows.
 */
using UnityEngine;


public class QuestItem : MonoBehaviour
{

    private QuestPanel panel;
    public UISprite BG;
    public UITexture TIcon;
    public int TIconLP = 50;
    public UILabel LDesc;
    public UISprite SJiangli;
    public UILabel LJiangli;
    public Transform ButtonTrans;
    public QuestButton buttons_领取;
    public GameObject buttons_未完成;
    public GameObject buttons_未开启;
    public GameObject buttons_已领取;

    public UILabel LJindu;
    /// <summary>
    /// Left offsets are measured from BG's left edge and right offsets from its right edge.
    /// OtherWidth is taken from BG's width to give LDesc's width.
    /// </summary>
    int LDescLP = 90;
    int OtherWidth = 360;
    int SJiangliRP = 50;
    int buttonsRP = 122;
    int LJinduRP = 220;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (panel != null)
        {
            ResetWidth();
        }
    }
    public void ResetWidth()
    {
        BG.leftAnchor.target = panel.transform;
        BG.rightAnchor.target = panel.transform;
        // Example with BG.width 800: the icon sits at x -350 and the description at -310 with
        // width 440. The reward sits at 350, the buttons at 278 and the progress at 180.
        TIcon.transform.localPosition = new Vector3(-BG.width / 2 + TIconLP, TIcon.transform.localPosition.y, TIcon.transform.localPosition.z);
        LDesc.transform.localPosition = new Vector3(-BG.width / 2 + LDescLP, LDesc.transform.localPosition.y, LDesc.transform.localPosition.z);
        LDesc.width = BG.width - OtherWidth;
        SJiangli.transform.localPosition = new Vector3(BG.width / 2 - SJiangliRP, SJiangli.transform.localPosition.y, SJiangli.transform.localPosition.z);
        ButtonTrans.transform.localPosition = new Vector3(BG.width / 2 - buttonsRP, ButtonTrans.transform.localPosition.y, ButtonTrans.transform.localPosition.z);
        LJindu.transform.localPosition = new Vector3(BG.width / 2 - LJinduRP, LJindu.transform.localPosition.y, LJindu.transform.localPosition.z);
    }

    AchievementData Data;
    public void SetData(QuestPanel _panel, AchievementData _data)
    {
        Data = _data;
        panel = _panel;
        LDesc.text = _data.desc.ToString();
		if (_data.Status == AchievementStatus.未完成)
		{
			buttonType (2);
			// Rows marked gameendclear show progress as 0/1 or 1/1 instead of the current and
			// target values.
			if (_data.gameendclear) {
				LJindu.text = "0/1";
			} else {
				LJindu.text = JFTools.Round (_data.myfinished.Data, 2) + "/" + JFTools.Round (_data.condition.Data, 2);
			}
		}
		else if (_data.Status == AchievementStatus.已完成)
		{
			buttonType (1);
			if (_data.gameendclear) {
				LJindu.text = "1/1";
			} else {
				LJindu.text =  JFTools.Round (_data.condition.Data, 2) + "/" + JFTools.Round (_data.condition.Data, 2);
			}
		}
		else if (_data.Status == AchievementStatus.未开启)
		{
			buttonType (3);
			if (_data.gameendclear) {
				LJindu.text = "0/1";
			} else {
				LJindu.text = 0 + "/" + JFTools.Round (_data.condition.Data, 2);
			}
		}
		else if (_data.Status == AchievementStatus.已领取)
		{
			buttonType (4);
			if (_data.gameendclear) {
				LJindu.text = "1/1";
			} else {
				LJindu.text =  JFTools.Round (_data.condition.Data, 2) + "/" + JFTools.Round (_data.condition.Data, 2);
			}
		}
		// Claimed rows hide the reward. Other rows show gold first, then jewels, and show VIT only
		// when both of those are 0 or less.
		if (_data.Status == AchievementStatus.已领取)
		{
			SJiangli.gameObject.SetActive (false);
			LJiangli.gameObject.SetActive (false);
		}
		else
		{
			SJiangli.gameObject.SetActive (true);
			LJiangli.gameObject.SetActive (true);

			if (_data.Gift.Gold > 0)
			{
				SJiangli.spriteName = "jin";
				LJiangli.text = _data.Gift.Gold + "";
			}
			else if (_data.Gift.Jewel > 0)
			{
				SJiangli.spriteName = "zuan";
				LJiangli.text = _data.Gift.Jewel + "";
			}
			else
			{
				SJiangli.spriteName = "ti";
				LJiangli.text = _data.Gift.VIT + "";
			}
		}

		ResetWidth();
    }

    /// <summary>
    /// Shows one of the four state buttons: 1 shows buttons_领取, 2 buttons_未完成, 3 buttons_未开启 and 4
    /// buttons_已领取. A button left unset is skipped, and the claim button is pointed back at this
    /// row.
    /// </summary>
    void buttonType(int _i)
    {
        if (buttons_领取 != null)
        {
            buttons_领取.item = this;
            buttons_领取.gameObject.SetActive(_i == 1);
        }
        if (buttons_未完成 != null)
        {
            buttons_未完成.SetActive(_i == 2);
        }
        if (buttons_未开启 != null)
        {
            buttons_未开启.SetActive(_i == 3);
        }
        if (buttons_已领取 != null)
        {
            buttons_已领取.SetActive(_i == 4);
        }
    }

    /// <summary>
    /// Needs SetData first, because it reads panel and Data. The window type picks which list sends
    /// the gift for Data.index. On success, UpdateData reloads the data and rebuilds every row,
    /// destroying this one.
    /// </summary>
    public void 领取()
    {
        bool isSucceed = false;

        if (panel.windowsType == QuestPanel.QuestWindowType.quest)
        {
            Debug.Log("任务");
            isSucceed = QuestMain.SendGift(Data.index);
        }
        else
        {
            Debug.Log("成就");
            isSucceed = AchievementMain.SendGift(Data.index);
        }

        if (isSucceed)
        {
            panel.UpdateData();
        }
    }
    /// <summary>
    /// Refreshes this row in place by looking up its data again, by index, in the list that matches
    /// the window type.
    /// </summary>
    public void Gengxin()
    {
        if (panel.windowsType == QuestPanel.QuestWindowType.quest)
        {
            SetData(panel, QuestMain.FindData(Data.index));
        }
        else
        {
            SetData(panel, AchievementMain.FindData(Data.index));
        }
    }
}
