/*
 * Drives login, account dialogs and in-app purchase through the Android current activity; results
 * come back as strings to the private callback methods. Update keeps starting 登陆 until a login is
 * pending or done, and the Windows player marks login done at once. A purchase saves the player
 * first, and only a save status of "OK" leads to an order and a JSON payload for the activity's
 * pay method. payDone later credits the stored WillJewel amount. IsOrderd blocks a second purchase
 * and is cleared only by payDone and the Windows player branch.
 */
using UnityEngine;
using LitJson;
using AssemblyCSharp;

public class SDK163 : MonoBehaviour {
	void Start() {
		UITongyong.Instance.UIWebWaiting.Show = true;
	}

    private bool showLogin;
    public static bool isLogin;
    public static string devId = string.Empty;//设备ID
    public static string uid = string.Empty;//用户ID
    public static string token = string.Empty;//登录返回的令牌信息
    private Payment payment;
    private string gameName = "Fly";

	private double WillPrice;
	private double WillJewel;

	private bool IsOrderd;


	void  OnGUI ()
	{
	}

	void Update ()
	{
		// showLogin stays true while a login is pending, so 登陆 runs once per attempt, not every
		// frame; logoutCallback resets both flags, which restarts login on the next frame.
		if (!isLogin&&!showLogin) {
			登陆();
			return;
		}
	}


    public void 登陆()
    {
        // The Windows player has no Android activity, so login counts as done without any uid or
        // token.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            SDK163.isLogin = true;
            return;
        }
        showLogin = true;
        // This placeholder stays in uid until loginSuccessCallback or guestBindCallback replaces
        // it.
        uid = "登陆";
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        //用户未登录
        jo.Call("authenticateUser", "call the login api");
    }

    public void 管理()
    {
        Debug.Log("管理");
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showUserDialog", "call the logout api");
    }

    public void 达人()
    {
        Debug.Log("达人");
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showDaren", "call the logout api");
    }
    
    //购买函数
	public void Buy10()
	{
		// Each pack pairs a price with a jewel count, e.g. 20 gives 210 jewels and 100 gives 1100.
		BuyOther (10, 100);
	}

	public void Buy20()
	{
		BuyOther (20, 210);
	}

	public void Buy50()
	{
		BuyOther (50, 540);
	}

	public void Buy100()
	{
		BuyOther (100, 1100);
	}

	public void BuyOther(double price, double jewel)
	{
		if (IsOrderd) {
			return;		
		}
		IsOrderd = true;
		WillPrice = price;
		WillJewel = jewel;
		// The player is saved before paying; any status other than "OK" goes to the default save
		// callback and no order is made.
		PlayerSave.SaveAll(delegate{
			if(PlayerSave.SaveStatus == "OK"){
				BuyOther_Action(price.ToString());
			}else{
				PlayerSave.DefaultSaveCallback();
			}
		});
	}

	public void BuyOther_Action(string price)
	{
		if (uid == null)
		{
			UITongyong.Instance.UIMsg.Show("还没有登录。");
			return;
		}
		
		// WillJewel is a double, so a value of 100 formats as "100Jewel".
		string goodsName = WillJewel+"Jewel";
		Debug.Log("买买买："+price);
		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{

			IsOrderd=false;
			float fprice = 0f;
			// On Windows the jewels granted are price times ten, not WillJewel, e.g. price 50
			// gives 500 rather than 540.
			if(float.TryParse(price, out fprice)){
				PlayerInterface.AddJewel(fprice*10, MoneyGetByWay.debug);
				PlayerSave.SaveCharPayRecord(fprice*10, 0, PlayerInterface.GetJewel());
			}
			return;
		}

		// In debug mode the order is skipped and payDone runs its success branch with "0".
		if(PlayerInfo.isDebug){
			payDone("0");//假装交易成功
			return;
		}

        payment = OrderApply.apply(uid, goodsName, price);
        if (!payment.success)
        {
            //订单申请出错
			UITongyong.Instance.UIMsg.Show("OrderApply.apply: " + payment.error_msg);
            return;
        }
        //格式化消费点的Json数据，并调用Android的支付接口
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The doubled braces are literal braces for string.Format; placeholders 0 to 4 take
        // gameName, goodsName, price, order id and uid.
        string jsonString = "{{\"gameName\" : \"{0}\", \"goodsName\" : \"{1}\", \"price\" : \"{2}\", \"orderId\" : \"{3}\", \"uid\" : \"{4}\"}}";
        string json = string.Format(jsonString, gameName, goodsName, price, payment.order_id, uid);

        jo.Call("pay", json);
    }

    private void loginSuccessCallback(string str)
    {
        showLogin = false;
        // The string must be a JSON object whose uid, devId and token are JSON strings, since the
        // explicit casts require that.
        JsonData json = JsonMapper.ToObject(str);
		uid = (string)json["uid"];
        devId = (string)json["devId"];
        token = (string)json["token"];
        isLogin = true;

		Debug.Log("Debug - uid = "+uid);
        Debug.Log("Debug - devId = " + devId);
        Debug.Log("Debug - token received");
        
    }

    private void guestBindCallback(string str)
    {
        showLogin = false;
        JsonData json = JsonMapper.ToObject(str);

		uid = (string)json["uid"];
        devId = (string)json["devId"];
        token = (string)json["token"];
        isLogin = true;
        Debug.Log("Debug - uid = " + uid);
        Debug.Log("Debug - devId = " + devId);
        Debug.Log("Debug - token received");        
        
    }

    private void logoutCallback(string str)
    {
        showLogin = false;
        Debug.Log("Debug - user has logout!");
		uid = string.Empty;
        devId = string.Empty;
        token = string.Empty;
        
        // With isLogin and showLogin both false, Update starts a fresh login; the Start scene is
        // reloaded unless it is already the loaded level.
        isLogin = false;
        if (Application.loadedLevelName != "Start")
        {
            Application.LoadLevel("Start");
        }
    }

    private void payDone(string status)
    {
        Debug.Log("Debug - Pay Finished!");
        // Only status "0" credits WillJewel, records the payment with WillPrice and saves; "1",
        // "2", "3" and any other code only show a message.
        if (status.Equals("0"))
        {
			PlayerInterface.AddJewel(WillJewel,MoneyGetByWay.pay);
			UITongyong.Instance.UIMsg.Show("支付成功，获得[00ff00]"+WillJewel.ToString()+
			                                 "[-]钻石，现有[ffff00]"+PlayerInterface.GetJewel().ToString()+"[-]钻石。");
			
			PlayerSave.SaveCharPayRecord(WillJewel, WillPrice, PlayerInterface.GetJewel());
			PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);
        }
        else if (status.Equals("1"))
        {
			UITongyong.Instance.UIMsg.Show("支付失败。");
        }
        else if (status.Equals("2"))
        {
			UITongyong.Instance.UIMsg.Show("支付结果未知。");
        }
        else if (status.Equals("3"))
        {
			UITongyong.Instance.UIMsg.Show("登录已失效，请重新登录。");
        }
        else
        {
			UITongyong.Instance.UIMsg.Show("支付失败。");
        }
		// Cleared for every status so that another purchase can begin.
		IsOrderd=false;
       
    }
}
