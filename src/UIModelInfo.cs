/*
 * Fills and animates the model info panel. SetModelinfo writes name and level, shows the skill
 * button unless the skill type is 无效, and switches between level-up and buy buttons. Gold and 表现
 * bonuses print as percentages, adding the chosen pet's bonuses for bought models. Buy checks both
 * currencies, then refreshes through UpdateInfo. Several steps open tutorials whose flags are
 * unset.
 */
using System.Collections;
using UnityEngine;

public class UIModelInfo : MonoBehaviour
{
    public UIPlayTween PT;
    public UIPlayTween PTButton;

    public PlayerInterface.ModelInfo modelInfo;

    public UILabel Lname;
    public UILabel Llvlimit;
    public UILabel Ljinbi;
    public UILabel Lbiaoxian;

    [Header("技能")]
    public GameObject SkillButton;
    public SkillDesc SkillDescp;

    [Header("购买")]
    public GameObject BuyButton;
    public UISprite icon;
    public UILabel Buyjiage;

    [Header("升级")]
    public GameObject LVUpButton;

    public void Show()
    {
        PT.Play(true);
        PTButton.Play(true);
        // One second after showing, opens the pet tutorial if the menu is in Xuanren during the
        // first game and that flag is unset.
        StartCoroutine(jxIsShow());
    }
    private IEnumerator jxIsShow()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("Show宠物:" + (MenuManage.Instance.nowState == MenuManage.MenuState.Xuanren) + "||" + PlayerInfo.Prop.FirstGame + PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx宠物));
        if (MenuManage.Instance.nowState == MenuManage.MenuState.Xuanren && PlayerInfo.Prop.FirstGame && !PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx宠物))
        {
            UITongyong.Instance.UIJiaoxue.Show宠物();
        }
    }
    public void Hide()
    {
        PT.Play(false);
        PTButton.Play(false);
    }

	public void SetModelinfo(PlayerInterface.ModelInfo _info)
    {
		modelInfo = _info;
        Lname.text = _info.name+" Lv."+_info.charProp.Level;
        Llvlimit.text = "最高等级 "+ _info.charProp.LevelLimit;

        float AddGoldUp = _info.charProp.AddGoldUp;
        float TotalPointUp = _info.charProp.TotalPointUp;


        Skill _skill = Skill.SkillConfig[_info.modelID];
        if(_skill.type==Skill.SkillType.无效)
        {
            SkillButton.gameObject.SetActive(false);
        }
        else
        {
            SkillButton.gameObject.SetActive(true);
            if (!PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx技能))
            {
                UITongyong.Instance.UIJiaoxue.Show技能();
            }
        }

        if (_info.isBuyed)
        {
            BuyButton.SetActive(false);
            LVUpButton.SetActive(true);
            if (!PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx升级))
            {
                UITongyong.Instance.UIJiaoxue.Show升级();
            }
            var petSave = PlayerInfo.Prop.PetChoice;
            if (petSave != null)
            {
                AddGoldUp += petSave.petConfig.AddGoldUp;
                TotalPointUp += petSave.petConfig.TotalPointUp;
            }
        }
        else
        {
            LVUpButton.SetActive(false);
            BuyButton.SetActive(true);
            // Gold is shown when its price is above 0; otherwise the jewel price is shown.
            if (_info.goldPrice > 0)
            {
                icon.spriteName = "jin";
                Buyjiage.text = _info.goldPrice.ToString("F0");
            }
            else
            {
                icon.spriteName = "zuan";
                Buyjiage.text = _info.jewelPrice.ToString("F0");
            }
        }

        // Bonuses are fractions shown as percentages: 0.15 becomes 15 before JFTools.Round and the
        // NGUI color tags.
        Ljinbi.text = "金币 [ffff00]+" + JFTools.Round(AddGoldUp * 100,2)+"%[-]";
        Lbiaoxian.text = "表现 [ffff00]+" + JFTools.Round(TotalPointUp * 100, 2) + "%[-]";
    }
    public void Buy()
    {
        // Both balances are checked against both prices, so a price of 0 passes whenever the
        // balance isn't negative. For example, a jewelPrice of 50 with 30 jewels stops at the
        // jewel message.
        if (PlayerInterface.GetGold()< modelInfo.goldPrice)
        {
            Debug.Log("金币不足");
            MenuManage.Instance.Box_金币不足.Play(true);
            return;
        }
        if (PlayerInterface.GetJewel() < modelInfo.jewelPrice)
        {
            Debug.Log("钻石不足！");
            UITongyong.Instance.UI钻石不足.Play(true);
            return;
        }
        if (PlayerInterface.MenuBuyModel(modelInfo.modelID))
        {
            UpdateInfo();
        }
    }

    public void UpdateInfo()
    {
        // openLock plays the unlock change on bought models before the panel reloads this model's
        // info.
        UIModelCtrl.Instance.openLock();
        SetModelinfo(PlayerInterface.MenuGetModelInfo(modelInfo.modelID));
    }


    public void ShowSkill( ) 
    {
        var _skill = Skill.SkillConfig[modelInfo.modelID];
        

        string Descp;
        // An empty or null descPath falls back to a default description texture path.
        if (string.IsNullOrEmpty(_skill.descPath))
        {
            Descp = "skill/desc_1";
        }
        else
        {
            Descp = _skill.descPath;
        }
        SkillDescp.skillDesc.mainTexture = Resources.Load<Texture2D>(Descp);
        SkillDescp.gameObject.GetComponent<UIPlayTween>().Play(true);
    }
}
