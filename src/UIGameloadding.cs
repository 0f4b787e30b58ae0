/*
 * Shows a loading panel with one randomly chosen tip, first playing the shared message popup and
 * the low-diamond popup tweens backwards to close them; Hide deactivates the panel again.
 */
using UnityEngine;

public class UIGameloadding : MonoBehaviour {

	public UILabel LTip;

	public GameObject PT;
	string[] tips=new string[]{
								"Tip: 在游戏中拾取道具，会增加表现分哦！",
								"Tip: 彩星分数的加成高于普通的黄色星星呢！",
								"Tip: 在商城里面购买道具以后，会增加道具在游戏中出现的几率。",
								"Tip: 升级人物可以让你获取更多的金币。",
								"Tip: 合成宠物可以让你获取更高级的宠物。"," Tip: 购买人物可以获得新的人物技能帮你飞得更远。"," Tip: 完成成就和每日任务可以让你获取钻石或金币。"," Tip: 体力值每10分钟恢复1次。"," Tip: 玩家可以在设置里面设置游戏的声音和操作方式。"," Tip: 部分高级宠物可以产出钻石和道具。"," Tip: 高级宠物会有厉害的技能哦！"," Tip: 哇，比皮卡丘还厉害的神宠来啦！"," Tip: 因为有梦想，胖编也能飞啦！"," Tip: 还没有背过黑锅？去商城去看看吧！"," Tip: 飞行有风险，请带好环保安全帽！"," Tip: 飞行路漫漫，容易孤单，快去领养一只宠物吧！",
		"Tip: 安卓系统的上充值的金币是无法在苹果系统中使用的哟！",
		"Tip: 大力蘑菇听上去好好吃的样子呢，",
		"Tip: 今年过节不收礼，收礼只收大礼包。",
		"Tip: 想赚更多钻石，一定要关注每日任务。"};


	void Awake()
	{
		// With no panel assigned, Show and Hide toggle this component's own GameObject.
		if(PT==null)
			PT=this.gameObject;
	}

	void LoadLevels()
	{
		NGUITools.mListener = null;
	}

	public void Show()
	{
		UITongyong.Instance.UIMsg.PT.Play(false);
		UITongyong.Instance.UI钻石不足.Play(false);
		// The integer Random.Range excludes its upper bound, so with 20 tips the index runs 0 to
		// 19.
		LTip.text=tips[Random.Range(0,tips.Length)];
		LoadLevels();
		PT.SetActive(true);
	}

	public void Show(GameObject _model)
	{
		// The model argument is ignored.
		Show();
	}

	public void Hide()
	{
		if(PlayerInfo.Setting.IsMusicON)
			PlayerInfo.Setting.IsMusicON=true;
		PT.SetActive(false);
	}
}
