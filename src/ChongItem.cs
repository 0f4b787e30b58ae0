/*
 * Shows one pet card. SetPetDate fills the name, new and in-use markers, a model loaded under
 * ModleTrans, the rank stars and the bonus text. Cards built by ChongItems have ChongBao set,
 * which turns on press, click and the per-frame gift timer. Cards built by ChongNewlist have
 * mChongNewlist set and remove themselves after selection. ShowJi and ShowShu switch LDesc between
 * the config description and the bonus lines.
 */
using UnityEngine;
using System.Text;

public class ChongItem : MonoBehaviour 
{
    public PetSaveStruct SaveStruct;

    public UILabel LName;
    public Transform ModleTrans;


    public ChongRankCount GridTrans;

    public UILabel LDesc;
    public UISprite isNew;
    public UISprite isUser;


    public GameObject ButtonJi;
    public GameObject ButtonShu;


    /// <summary>
    /// Model instance owned by this card; CleanModel destroys it and SetPetDate replaces it.
    /// </summary>
    GameObject ptmodle;

    public ChongItemAddgift AddGift;

    /// <summary>
    /// Assigned by ChongItems after SetPetDate; when non-null, press, click and gift handling
    /// become active.
    /// </summary>
    [HideInInspector]
    public ChongItems ChongBao;
    [HideInInspector]
    public ChongNewlist mChongNewlist;

    public void Showthis()
    {
        GetComponent<UIPlayTween>().Play(true);
    }
    /// <summary>
    /// Reverses the tween, then asks the owning list to destroy this card and show the next, so it
    /// relies on mChongNewlist being set.
    /// </summary>
    public void Hidethis()
    {
        Debug.Log("aaa");
        GetComponent<UIPlayTween>().Play(false);
        mChongNewlist.HideOne();
    }
    void OnPress(bool isDown)
    {
        if(ChongBao!=null)
        {
            if(isNew!=null)
            {
                // Pressing clears the new flag on the save data itself and hides the marker
                // without rebuilding the card.
                if(isDown && SaveStruct.isNew)
                {
                    SaveStruct.isNew = false;
                    isNew.enabled = SaveStruct.isNew;
                }
            }
        }
    }
    void OnClick()
    {
        if (ChongBao != null)
        {
            SetSelect();
        }
    }
    void OnEnable()
    {
        // Re-applies the STATUS 2 animator value that SetPetDate sets when the model is created.
        if (ptmodle)
        {
            ptmodle.GetComponent<Animator>().SetInteger("STATUS", 2);
        }
    }
    void Update()
    {

        // Runs every frame but does nothing unless both SaveStruct and ChongBao are set.
        ChangeGift();
    }
    //显示极简
    public void ShowJi()
    {

        // Switches to the description view; the Shu button becomes the way back.
        ButtonJi.SetActive(false);
        ButtonShu.SetActive(true);

        if (LDesc != null)
        {
            LDesc.text = SaveStruct.petConfig.desc;
        }
    }
    //显示属性
    public void ShowShu()
    {

        // Switches to the bonus view; the Ji button appears only if a description exists.
        if (ButtonShu != null)
            ButtonShu.SetActive(false);


        if (ButtonJi != null)
        {
            if (!string.IsNullOrEmpty(SaveStruct.petConfig.desc))
            {
                ButtonJi.gameObject.SetActive(true);
            }
            else
            {
                //没有描述的宠物 不再显示详细界面
                ButtonJi.gameObject.SetActive(false);
            }
        }

        if (LDesc != null)
        {
            StringBuilder bonuses = new StringBuilder(128);
            // Each bonus line appears only when positive; fractional bonuses are multiplied by 100
            // for a percent, time bonuses are appended as is with "s".
            if (SaveStruct.petConfig.TotalPointUp>0)
            {
                bonuses.Append("表现增益 +");
                bonuses.Append(JFTools.Round(SaveStruct.petConfig.TotalPointUp * 100, 2));
                bonuses.Append("%\n");
            }
			if (SaveStruct.petConfig.AddGoldUp>0)
            {
                bonuses.Append("金币增益 +");
                bonuses.Append(JFTools.Round(SaveStruct.petConfig.AddGoldUp * 100, 2));
                bonuses.Append("%\n");
            }
			if (SaveStruct.petConfig.MagnetTimeUp>0)
            {
                bonuses.Append("磁铁时间 +");
                bonuses.Append(SaveStruct.petConfig.MagnetTimeUp);
                bonuses.Append("s\n");
            }
			if (SaveStruct.petConfig.ColorStarUp>0)
            {
                bonuses.Append("彩星增益 +");
                bonuses.Append(JFTools.Round(SaveStruct.petConfig.ColorStarUp * 100, 2));
                bonuses.Append("%\n");
            }
			if (SaveStruct.petConfig.ZoomTimeUp>0)
            {
                bonuses.Append("变形时间 +");
                bonuses.Append(SaveStruct.petConfig.ZoomTimeUp);
                bonuses.Append("s\n");
            }
			if (SaveStruct.petConfig.RushTimeUp>0)
            {
                bonuses.Append("冲刺时间 +");
                bonuses.Append(SaveStruct.petConfig.RushTimeUp);
                bonuses.Append("s\n");
            }
            
			if (SaveStruct.petConfig.DailyQuestUp > 0)
            {
                bonuses.Append("每日任务 +");
                bonuses.Append(SaveStruct.petConfig.DailyQuestUp);
                bonuses.Append("\n");
            }
            
			if (SaveStruct.petConfig.VIT_RenewUp > 0)
            {
                bonuses.Append("体力回复 +");
                bonuses.Append(SaveStruct.petConfig.VIT_RenewUp);
                bonuses.Append("\n");
            }


            // With no positive bonus the label ends up empty.
            LDesc.text = bonuses.ToString();

        }

    }

    void ChangeGift()
    {
        // GetTimeToGetGift decides whether the pet has a gift and fills nextDT.
        if(SaveStruct!=null)
            if (ChongBao != null)
            {

                System.DateTime nextDT = new System.DateTime();
                if (SaveStruct.GetTimeToGetGift(ref nextDT))
                {
                    AddGift.gameObject.SetActive(true);

                    Texture2D icon = null;
                    // Icon choice runs gold, then jewel, then item: gold uses djtb_13, jewel
                    // djtb_14, otherwise djtb_ plus the item id; with none positive the icon is
                    // null.
                    if (SaveStruct.petConfig.AddGold > 0)
                    {
                        icon = Resources.Load<Texture2D>("icon/djtb_" + 13);
                    }
                    else if (SaveStruct.petConfig.AddJewel > 0)
                    {
                        icon = Resources.Load<Texture2D>("icon/djtb_" + 14);
                    }else if (SaveStruct.petConfig.AddItem > 0)
                    {
                        icon = Resources.Load<Texture2D>("icon/djtb_" + SaveStruct.petConfig.AddItem);
                    }


                    AddGift.icon.mainTexture = icon;
                    AddGift.Ltime.text = nextDT.ToString("HH:mm:ss");

                    // A positive remaining time disables and greys the button; zero or less
                    // enables it in white.
                    if (JFTools.DateTimeSecToLong(nextDT) > 0)
                    {
                        AddGift.collider.enabled = false;
                        AddGift.Ltime.color = new Color(0.2F, 0.2F, 0.2F);
                        AddGift.icon.color = new Color(0.6F, 0.6F, 0.6F);
                    }
                    else
                    {
                        AddGift.collider.enabled = true;
                        AddGift.Ltime.color = new Color(1F, 1F, 1F);
                        AddGift.icon.color = new Color(1F, 1F, 1F);
                    }

                }else
                    if(AddGift!=null)
                        AddGift.gameObject.SetActive(false);
            }
    }
    public void GetGift()
    {
        SaveStruct.AddGift();
    }

    public void CleanModel()
    {
        // Safe to call with no model; the reference is always cleared afterwards.
        if (ptmodle != null)
            Destroy(ptmodle.gameObject);
        ptmodle = null;
    }

    public void SetPetDate(PetSaveStruct _pet)
    {
        SaveStruct = _pet;

        LName.text = SaveStruct.petConfig.name;
        if (isNew != null)
            isNew.enabled = SaveStruct.isNew;
        // An in-use pet also loses its new flag on the save data.
        if (isUser != null)//使用标志
            if (SaveStruct.isInUse)
            {
                isUser.enabled = true;
                SaveStruct.isNew = false;
                isNew.enabled = SaveStruct.isNew;
            }
            else
            {
                isUser.enabled = false;
            }
        ;


        CleanModel();

        #region set model
        // Model path is chong/BB_ plus the pet id; if the resource is missing the card shows no
        // model.
        UnityEngine.Object Model = Resources.Load("chong/BB_" + _pet.petid);
        if (Model != null)
        {
            GameObject modle = (GameObject)Instantiate(Model);
            modle.transform.parent = ModleTrans.transform;
            modle.transform.localPosition = Vector3.zero;
            modle.transform.localRotation = Quaternion.identity;
            modle.transform.localScale = Vector3.one;
            // The model takes ModleTrans's layer so it renders with the card's holder.
            JFTools.ChangeLayer(modle, ModleTrans.gameObject.layer, true);
            modle.GetComponent<Animator>().SetInteger("STATUS", 2);
            ptmodle = modle;
        }
        #endregion

        // Units digit sets the star count and tens digit the star sprite, e.g. rank 23 shows 3
        // stars using "xing2".
        GridTrans.SetCount(_pet.petConfig.rank % 10);
        var stars = GridTrans.GetRankList();
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].GetComponent<UISprite>().spriteName = "xing" + (_pet.petConfig.rank / 10);
        }


        ShowShu();
    }

    //选择这个宠物
    public void SetSelect()
    {
        Debug.Log("选择:" + SaveStruct.petid + " NAME=" + SaveStruct.petConfig.name);
        Debug.Log("GUID: " + SaveStruct.guid);

        // Clicking the pet already in use clears the choice; any other pet becomes the chosen one.
        if (SaveStruct.isInUse)
        {
            PlayerInterface.SetChoicePet(null);
        }
        else
        {
            PlayerInterface.SetChoicePet(SaveStruct);
        }

		// After refreshing the info and model views, the list is flagged to rebuild on its next
		// Update while keeping its scroll position once.
		MenuManage.Instance.UI_Modelinfo.UpdateInfo();
        UIModelCtrl.Instance.UpdatePetModel();
        ChongItems.isUpdateItemlist = true;
        ChongItems.isResetPostion = false;

        if (mChongNewlist != null)
        {

            Hidethis();
        }
    }
}
