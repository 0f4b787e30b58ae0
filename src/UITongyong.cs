/*
 * Shared UI host that survives scene loads and is reached through the static Instance. Awake caps
 * the frame rate at 30 and turns off multi-touch. Each frame it follows the device between the two
 * landscape orientations, and it offers helpers that call into the Android activity.
 */
using UnityEngine;

public class UITongyong : MonoBehaviour
{
	public static UITongyong Instance;
	public MenuManage.MenuState menuState;
	public UIGameloadding UILoadding;
	public UIMSG UIMsg;
	public UIPlayTween UI钻石不足;
	public ZuanChongzhi 钻石商城;
	public static bool isPlayBGSound = true;
	
	[Header("SDK")]
	public SDK163 sdk163go;
	
	public UIPlaySound SoundQian;
	
	public JiaoxueP UIJiaoxue;
	
	public UIWebWaiting UIWebWaiting;
	
	void Awake()
	{
		
		Application.targetFrameRate = 30;
		Input.multiTouchEnabled = false;
		DontDestroyOnLoad(gameObject);
		Instance = this;
	}
	
	void Update()
	{
		//判断横竖屏切换
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			// Portrait or flat device orientations leave the screen unchanged; the check avoids
			// reassigning the orientation every frame.
			if (Screen.orientation != ScreenOrientation.LandscapeLeft)
				Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			if (Screen.orientation != ScreenOrientation.LandscapeRight)
				Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
	
	
	
	
	public static AndroidJavaObject Current()
	{
		return new AndroidJavaClass("com.unity3d.player.UnityPlayer")
			.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// Sets the keep-screen-on flag on the current activity's window, so it only works on Android.
	/// </summary>
	public static void DisableScreenLock()
	{
		Current () 
			.Call<AndroidJavaObject> ("getWindow") 
				.Call ("addFlags", 128); // FLAG_KEEP_SCREEN_ON = 128
	}

	public void 充值钻石()
	{
		钻石商城.Show1();
	}
	
	
}
