/*
 * Drives the main menu as a small state machine: ChangeState opens the screen for a MenuState and
 * records nowState, while Back closes whatever nowState shows and returns to lastState. Character
 * select (Xuanren) is the hub that Quest and Shop open over, and lastState remembers whether the
 * Go button has to be hidden and restored around them. Settings, save clearing and ranking act as
 * overlays that leave nowState unchanged. Go checks ownership and stamina, then gogogo spends
 * stamina, saves, and loads the Game scene only after the save reports OK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameMessage;

public class MenuManage : MonoBehaviour {

	public enum MenuState{
		Start,
		Xuanren,
		Quest,
		Shop,
		Seting,
		Lianxi,
		Paihang,
	}
	
	public static MenuManage Instance;

	//背景动画

	public UIPlayTween ScenceCamera;

	////////选人相关///////
	public UIModelCtrl modelCtrl;
	public UIPlayTween UI_Kuaijie;
	public UIModelInfo UI_Modelinfo;
	public UIPlayTween Button_GO;
	public GameObject GO_Dang;

	//大窗体
	public PanelPlayTween UI_Quest;
	public PanelPlayTween UI_Shop;
	public UIPlayTween UI_Setting;
	public UIpaihang ui_paihang;
	//菜单
	public UIPlayTween UI_Exit;
	//道具购买
	public GoodsBuyBox Box_GoodsBuy;
	public UIPlayTween Box_金币不足;
	#region  菜单数据
	public MenuState nowState;
	public MenuState lastState;
	#endregion

	[Header( "扣除体力动画" )]

	public UIPlayTween PlayTili;
	public PlayParticle PlayLizi;

	[Header( "SDK" )]

	public UIPlayTween sdkPT;

	#region 生命周期
	private void Awake(){
		// Without the shared UITongyong object this scene cannot run, so it reloads the Start
		// scene; otherwise it saves all player data on entry.
		if(UITongyong.Instance==null){ //没初始化 回 start
			Application.LoadLevel("Start");
		}else{
			PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);
		}
		Instance=this;
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(loaddingOK());
		GO_Dang.SetActive(false);
		// Reset hides these widgets before ChangeState reopens the menu state kept on UITongyong.
		Reset();
		PlayerInfo.Player=null;

		
		ChangeState(UITongyong.Instance.menuState);
		QuestMain.OpenNextQuest();
	}
	private IEnumerator loaddingOK(){
		yield return new WaitForSeconds(.5f);
		UITongyong.Instance.UILoadding.Hide();
		PlayerSave.UpdateRankingList("GETJF|GETDIS|GETPTS");
	}
	#endregion
	#region 一般函数
	private void Reset(){
		UI_Kuaijie.gameObject.SetActive(false);
		UI_Modelinfo.PTButton.gameObject.SetActive(false);
		UI_Modelinfo.gameObject.SetActive(false);
		Button_GO.gameObject.SetActive(false);
		UI_Exit.gameObject.SetActive(false);
		Box_GoodsBuy.gameObject.SetActive(false);
		Box_金币不足.gameObject.SetActive(false);
	}
	

	/// <summary>
	/// 改变界面状态
	/// </summary>
	/// <param name="_state">State.</param>
	public void ChangeState(MenuState _state){
		
		switch(_state){
		case MenuState.Start:
			sdkPT.Play(true);
			lastState=_state;
			break;
		case MenuState.Xuanren:
			sdkPT.Play(false);
			lastState=_state;
			// Closes an open panel first; since lastState was just set to Xuanren, Back leaves
			// nowState on Xuanren.
			switch(nowState){
			case MenuState.Quest:
			case MenuState.Shop:
			case MenuState.Seting:
			case MenuState.Lianxi:
					Back();
				break;
			}


			Button_GO.Play(true);

			modelCtrl.SetSelect(PlayerInfo.Prop.ModelChoice-1);

			UI_Kuaijie.Play(true);
			UI_Modelinfo.Show();
            UI_Modelinfo.UpdateInfo();
			ScenceCamera.Play(true);
			break;
		case MenuState.Quest:
			// Hiding the Go button only when coming from character select matches Back, which
			// shows it again in the same case.
			if(lastState==MenuState.Xuanren){
				Button_GO.Play(false);
			}
            UI_Quest.Show();
			break;
		case MenuState.Shop:
			if(lastState==MenuState.Xuanren){
				Button_GO.Play(false);
			}
			UI_Shop.Show();
			break;
		case MenuState.Seting:
			// Overlays keep the current state, so ChangeState never stores Seting, Lianxi or
			// Paihang and Back never sees them from here.
			_state=nowState;
			UI_Setting.Play(true);
			break;
		case MenuState.Lianxi:
			_state=nowState;
			Debug.Log("清空存档");
			PlayerSave.ClearServerData();
			PlayerPrefs.DeleteAll();
			UITongyong.Instance.UIMsg.Show("存档已经清除，请关闭游戏重开！",()=>{Application.Quit();});
			break;
		case MenuState.Paihang:
			_state=nowState;
            PlayerInfo.Prop.SetTrainingFlgs(PlayerProp.jx排行榜, true);
            Debug.Log("排行");
            ui_paihang.ShowPaihang();
			break;
		}
		
		
		nowState=_state;
	}
	
	#endregion
	
	public void Back(){
		Debug.Log("Back:"+nowState);
		switch(nowState){
		case MenuState.Start:
			UI_Exit.Play(true);
			break;
		case MenuState.Xuanren:
				sdkPT.Play(true);
				// Setting lastState to Start makes the closing assignment leave the menu on Start.
				lastState=MenuState.Start;
				Button_GO.Play(false);
			
			ScenceCamera.Play(false);
			UI_Kuaijie.Play(false);
			UI_Modelinfo.Hide();
			break;
		case MenuState.Quest:
			if(lastState==MenuState.Xuanren){
				Button_GO.Play(true);
			}
            UI_Quest.Hide();
			break;
		case MenuState.Shop:
			if(lastState==MenuState.Xuanren){
				Button_GO.Play(true);
			}
			UI_Shop.Hide();
			Box_GoodsBuy.Hide();
			break;
		case MenuState.Seting:
		case MenuState.Lianxi:
			Debug.LogError("可能进入"+nowState+"状态");
			break;
		}
		
		nowState=lastState;
	}

	public void Exit(){
		Application.Quit();
	}

	#region 商店跳转

	public void OpenShopJin(){
		ChangeState(MenuState.Shop);
		// ChangeState runs first so the shop is open before UIShop selects tab 1.
		UI_Shop.GetComponent<UIShop>().SetShowshop(1);
	}

	public void OpenShopZuan(){
		ChangeState(MenuState.Shop);
		UI_Shop.GetComponent<UIShop>().SetShowshop(2);
	}

	public void Chongzhi(){
		Debug.Log("买买买~！");
		PlayerInterface.AddJewel(1000,MoneyGetByWay.debug);

	}
	#endregion
	public void Go(){
		Debug.Log("GO");
		// Checks ownership, then stamina; when this is not the first game and the stamina guide
		// flag is unset, the guide is shown with gogogo as its callback.
		if(PlayerInterface.IsHaveCharacter(UI_Modelinfo.modelInfo.modelID))
		{
			if(PlayerInterface.GetVIT()<=0){ //体力不足
                UITongyong.Instance.UIMsg.Show("亲，体力不足哦~");
                return;
			}
			if(!PlayerInfo.Prop.FirstGame&&!PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx体力)){
				UITongyong.Instance.UIJiaoxue.Show体力(gogogo);
			}else{
				gogogo();
			}
		
		}else{ //没有该角色
			UITongyong.Instance.UIMsg.Show("尚未拥有[000022]"+UI_Modelinfo.modelInfo.name+"[-]");
		}
	}
	
	private void gogogo(){
		Debug.LogWarning("Gogogo");
		GO_Dang.SetActive(true);
		// Disabling the Go collider blocks a second press while the save and scene load are under
		// way.
		Button_GO.GetComponentInChildren<BoxCollider>().enabled=false;
		PlayTili.Play(true);
		PlayLizi.PlayPS();
		PlayerInterface.SubVIT(1);
		PlayerInterface.SetModelChoice(UI_Modelinfo.modelInfo.modelID);
		PlayerInterface.AddJiFen(5);
		// The scene loads only when the save status is exactly OK; any other status goes to
		// DefaultSaveCallback.
		PlayerSave.SaveAll(()=>{
			Debug.Log(PlayerSave.SaveStatus);
			if(PlayerSave.SaveStatus=="OK"){
				StartCoroutine(Palygame());
			}else{
				PlayerSave.DefaultSaveCallback();
			}
		});
	}
	
	/// <summary>
	/// Waits one second, shows the loading screen, waits half a second more, then loads Game
	/// asynchronously.
	/// </summary>
	private  IEnumerator Palygame(){
		
		yield return new WaitForSeconds(1f);
		
		UITongyong.Instance.UILoadding.Show();
		Debug.Log("want Change To GameScenes...");
		yield return new WaitForSeconds(.5f);
		Debug.Log("Change To GameScenes......");
		yield return Application.LoadLevelAsync("Game");
	}
	
	
	public void Open钻石商城(){
		UITongyong.Instance.充值钻石();
	}
	
	#region 管理&达人
	
	public void button管理(){
		UITongyong.Instance.sdk163go.管理();
	}
	public void button达人(){
		UITongyong.Instance.sdk163go.达人();
	}
	#endregion
}
