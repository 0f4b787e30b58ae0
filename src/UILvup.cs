/*
 * Level-up panel for the character chosen in MenuManage's model info: it shows a preview model,
 * current stats and, below the level limit, the gains of the next level with its gold cost.
 * UpdateInfo reads everything from MenuManage.Instance.UI_Modelinfo.modelInfo, so that info must
 * be current before it runs; LvupButton refreshes it first for this reason.
 */
using UnityEngine;
using GameMessage;

public class UILvup : MonoBehaviour {
	
	public UIPlayTween PT;
	
	public Transform modelTrans;
	public ParticleSystem texiao;
	private PlayerActionCallback modelPlayer;
	public UIPlaySound uiPS;
	
	public UILabel Ldesc;
	public UILabel Lname;
	public UISlider Slct;//磁铁
	public UILabel  SlctL;
	
	public UISlider Slbd;//变
	public UILabel  SlbdL;

	public UISlider Slcc;//冲刺
	public UILabel  SlccL;

	public UILabel Ljin;
	public UILabel Lbiao;
	//lvUPDesc 下部分
	public GameObject lvUPDesc;
	
	public UILabel LNjin;
	public UILabel LNbiao;
	public UILabel[] LNlabels;//磁铁；时间；冲刺

	
	public GameObject Button;
	public UILabel LNneedjin;

	#region 列表显示
	
	
	/// <summary>
	/// Starts at -1; the preview is rebuilt whenever it differs from the current model ID.
	/// </summary>
	private int modleID=-1;
	public void Show(){
		PT.Play(true);
		UpdateInfo(false);
	}
	
	private void CreatModel(){
		modelPlayer = Instantiate(UIModelCtrl.Instance.getSelectModel()).GetComponent<PlayerActionCallback>();
		modelPlayer.transform.parent=modelTrans.transform;
		modelPlayer.transform.localPosition=Vector3.zero;
		modelPlayer.transform.localRotation=Quaternion.identity;
		modelPlayer.transform.localScale=Vector3.one;
		// Only direct children get modelTrans's layer; the root and deeper objects keep theirs.
		foreach(Transform t in modelPlayer.transform){
			t.gameObject.layer=modelTrans.gameObject.layer;
		}
	}
	
	private void UpdateInfo(bool up){
		
		PlayerInterface.ModelInfo modelInfo=MenuManage.Instance.UI_Modelinfo.modelInfo;
		//创建更换模型
		if(modelPlayer!=null){
			if(modleID!=modelInfo.modelID){
				Destroy(modelPlayer.gameObject);
				CreatModel();
			}
		}else{
			CreatModel();
		}
		modleID=modelInfo.modelID;
		// up is true only after a level-up press, and adds the animation, sound and particle
		// effect.
		if(up){
			Debug.Log("15 -------------");
			modelPlayer.ChangeStatus(15);
			uiPS.Play();
			texiao.Play();
		}
		
		Ldesc.text=modelInfo.desc;
		Lname.text="lv"+modelInfo.charProp.Level+" [22ffff]"+modelInfo.name+"[-]";
		#region 进度条
		// Each bar shows the stat as a fraction of its maximum, e.g. 3 of 6 seconds gives 0.5.
		Slct.value=modelInfo.charProp.MagnetTimeUp/modelInfo.charProp.MagnetTimeUpMax;
		SlctL.text="磁铁时间"+modelInfo.charProp.MagnetTimeUp+"秒";
		
		Slbd.value=modelInfo.charProp.ZoomTimeUp/modelInfo.charProp.ZoomTimeUpMax;
		SlbdL.text="变大时间"+modelInfo.charProp.ZoomTimeUp+"秒";
		
		Slcc.value=modelInfo.charProp.RushTimeUp/modelInfo.charProp.RushTimeUpMax;
		SlccL.text="冲刺时间"+modelInfo.charProp.RushTimeUp+"秒";

		#endregion
		//最上侧显示
		Ljin.text="金币[ffff00]+"+JFTools.Round(modelInfo.charProp.AddGoldUp*100f,2)+"%[-]";
		Lbiao.text="表现[ffff00]+"+JFTools.Round(modelInfo.charProp.TotalPointUp*100f,2)+"%[-]";

		//下面的升级属性
		//level up
		if(modelInfo.charProp.Level<modelInfo.charProp.LevelLimit){
			lvUPDesc.SetActive(true);

			CharacterProp newModel=new CharacterProp();
			// Builds the next level's stats into a fresh CharacterProp to show what the upgrade
			// gives.
			PlayerInterface.SetLevelProp(modelInfo.modelID,modelInfo.charProp.Level+1,ref newModel);
			
			LNjin.text="+"+JFTools.Round(newModel.AddGoldUp*100f,2)+"%";
			LNbiao.text="+"+JFTools.Round(newModel.TotalPointUp*100f,2)+"%";
			
			// Each stat that grows takes the next free label in order; if only zoom and rush grow,
			// labels 0 and 1 show them and label 2 is hidden.
			bool[] used=new bool[LNlabels.Length];
			for(int i=0;i<used.Length;i++){
				used[i]=false;
			}
			if(newModel.MagnetTimeUp>modelInfo.charProp.MagnetTimeUp){
				for(int i=0;i<used.Length;i++){
					if(!used[i]){
						used[i]=true;
						LNlabels[i].gameObject.SetActive(true);
						LNlabels[i].text="磁铁时间";
						break;
					}
				}
			}
			if(newModel.ZoomTimeUp>modelInfo.charProp.ZoomTimeUp){
				for(int i=0;i<used.Length;i++){
					if(!used[i]){
						used[i]=true;
						LNlabels[i].gameObject.SetActive(true);
						LNlabels[i].text="变大时间";
						break;
					}
				}
			}
			if(newModel.RushTimeUp>modelInfo.charProp.RushTimeUp){
				for(int i=0;i<used.Length;i++){
					if(!used[i]){
						used[i]=true;
						LNlabels[i].gameObject.SetActive(true);
						LNlabels[i].text="冲刺时间";
						break;
					}
				}
			}
			for(int i=0;i<used.Length;i++){
				if(!used[i]){
					LNlabels[i].gameObject.SetActive(false);
				}
			}			
			
			LNneedjin.text=modelInfo.levelupGold.ToString("F0");
		}else{
			lvUPDesc.SetActive(false);
		}
	}
	


	public void Hide(){
		PT.Play(false);
	}
	#endregion
	
	
	#region 按钮事件
	
	public void LvupButton(){
		Debug.Log("升级");
		PlayerInterface.ModelInfo modelInfo=MenuManage.Instance.UI_Modelinfo.modelInfo;
		// A maxed level shows a message and too little gold opens the shared not-enough-gold box;
		// both stop before LevelUp.
		if(modelInfo.charProp.Level>=modelInfo.charProp.LevelLimit){
            UITongyong.Instance.UIMsg.Show("等级已经达到上限！");
			return;
		}
		if(PlayerInterface.GetGold()<modelInfo.levelupGold)
		{
			Debug.Log("金币不足");
			MenuManage.Instance.Box_金币不足.Play(true);
			return;
		}else{
			if(PlayerInterface.LevelUp(modelInfo.modelID)){
				Debug.Log("升级成功!");
			}else{
				Debug.Log("升级失败!");
			}
			
		}
		// Refreshes with the level-up effect even when LevelUp returns false; the info panel first,
		// so the next level's price is read afresh.
		MenuManage.Instance.UI_Modelinfo.UpdateInfo();
		UpdateInfo(true);
	}
	#endregion
}
