/*
 * End-of-run results screen. Show reads the run's score totals and places the player model and
 * pet, after which AnimText, driven by Update, counts three displayed numbers up to those totals;
 * when all arrive, or return or share cuts the count short, ShowOver plays the end sound and shows
 * gold, the record marker and the light. isShow gates both the counting and ShowOver, and click
 * blocks repeated presses. Return saves through PlayerSave before the menu loads; share writes a
 * screenshot and sends it with an Android share intent.
 */
using UnityEngine;
using System.Collections;

public class UIJiesuanP : MonoBehaviour
{
    public UIPlayTween 新纪录;
    public GameObject BGlight;
    public UILabel 最高分;
    public UILabel 总分;
    public UILabel 距离;
    public UILabel 操作;
    public UILabel 金币;
    public UILabel jinbiAdd;
    public UILabel biaoxianAdd;
    public Transform ModelPostion;
    public Transform ChongPostion;
    public AudioSource ASloop;
    public AudioClip ACOver;

    private bool isShow = false;
    /// <summary>
    /// The 0 fields are the values currently displayed, the 1 fields the targets they count up to.
    /// </summary>
    private int 总分0 = 0;
    private int 距离0 = 0;
    private int 操作0 = 0;
    private int 总分1 = 0;
    private int 距离1 = 0;
    private int 操作1 = 0;
    /// <summary>
    /// Set by 返回 and 分享 to ignore repeated presses; Show clears it, and 截屏 clears it after sharing.
    /// </summary>
    private bool click = false;

    public GameObject buttonsGO;

    public GameObject fenxiangGO;
    public UILabel fenxiangName;

    private Texture2D logImg = null;


	public void Start ()
	{
        新纪录.gameObject.SetActive(false);
	}


	private void Update ()
	{
        AnimText();
	}

    #region show-showover
    public void Show()
    {
        if (!PlayerInfo.Prop.FirstGame)
        {
            PlayerInfo.Prop.FirstGame = true;
        }

        UITongyong.isPlayBGSound = false;
        PlayerInterface.OnGameEnd();

        总分0 = 0;
        距离0 = 0;
        操作0 = 0;

        // Bonus fractions are multiplied by 100 for a percent, so 0.15 shows as 15 inside NGUI
        // colour tags.
        jinbiAdd.text = "金币 [ffff00]+" + JFTools.Round(PlayerInfo.CharProp.AddGoldUp * 100, 2) + "%[-]";
        biaoxianAdd.text = "表现 [ffff00]+" + JFTools.Round(PlayerInfo.CharProp.TotalPointUp * 100, 2) + "%[-]";

        最高分.text = PlayerInterface.Get最高分().ToString("F0");

        总分1 = (int)PlayerInterface.Get总分();
        距离1 = (int)PlayerInterface.Get距离();
        操作1 = (int)PlayerInterface.Get操作分();

        金币.text = string.Empty;
        showText();

        GameObject model = PlayerInterface.getModel();
        if (model!=null)
        {
            model.transform.parent = ModelPostion;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            model.transform.localScale = Vector3.one;
        }

        GameObject mainPet = PlayerInterface.getMainPet();
        if (mainPet != null)
        {
            mainPet.transform.parent = ChongPostion;
            mainPet.transform.localPosition = Vector3.zero;
            mainPet.transform.localRotation = Quaternion.identity;
            mainPet.transform.localScale = Vector3.one;
            // The pet is also moved to layer 5, Unity's built-in UI layer.
            JFTools.ChangeLayer(mainPet, 5, true);
        }


        click = false;
        isShow = true;
        if (PlayerInfo.Setting.IsMusicON)
        {
            ASloop.Play();
        }
    }

    public void ShowOver()
    {
        // AnimText, fanhui and 截屏 can all call this; the flag makes only the first call per Show
        // take effect.
        if (isShow)
        {
            Debug.Log("ShowOver");
            isShow = false;
            ASloop.Stop();
            if (PlayerInfo.Setting.IsMusicON)
            {
                AudioSource.PlayClipAtPoint(ACOver, Camera.main.transform.localPosition);
            }
            // Jumps the displayed values straight to the targets, so cutting the animation short
            // still shows the final numbers.
            总分0 = 总分1;
            距离0 = 距离1;
            操作0 = 操作1;

            金币.text = PlayerInterface.Get金币().ToString("F0");

            if (PlayerInterface.is新纪录())
            {
                新纪录.Play(true);
            }
            BGlight.SetActive(true);
            showText();
        }
    }
    #endregion

    private void AnimText()
    {
        if (isShow)
        {
            int flg = 0;
            flg += numberText(总分1, ref 总分0);
            flg += numberText(距离1, ref 距离0);
            flg += numberText(操作1, ref 操作0);
            // flg counts how many values are still moving; at zero ShowOver ends the animation,
            // which clears isShow.
            if (flg==0)
            {
                ShowOver();
            }
            showText();
        }
    }
    private int numberText(int max, ref int now)
    {
        // Each call adds 10000 and then 100 only while the result stays below max, plus 1, so the
        // value never passes max. With now 0 and max 25050 it goes 10101, 20202, 20303 and so on
        // until exactly 25050; it returns 1 while still moving.
        if (now < max)
        {
            if (now + 10000  < max)
            {
               now += 10000;
            }
            if (now + 100 < max)
            {
                now += 100;
            }
            now += 1;
            return 1;
        }
        return 0;
    }

    public void showText()
    {
        总分.text = 总分0.ToString("F0");
        距离.text = 距离0.ToString("F0");
        操作.text = 操作0.ToString("F0");
    }


    public void 返回()
    {
        if (!click)
        {
            click = true;
            // Everything is saved first; only an "OK" SaveStatus leads back to the menu, any other
            // status goes to PlayerSave.DefaultSaveCallback.
            PlayerSave.SaveAll(delegate ()
            {
                Debug.Log(PlayerSave.SaveStatus);
                if (PlayerSave.SaveStatus == "OK")
                {
                    StartCoroutine(fanhui());
                }
                else
                {
                    PlayerSave.DefaultSaveCallback();
                }
            });
        }
    }

    private IEnumerator fanhui()
    {
        // If the count is still running it is finished, and the results stay visible for 1.5
        // seconds before the menu loads.
        if (isShow)
        {
            ShowOver();
            yield return new WaitForSeconds(1.5f);
        }

        StartCoroutine(UIManage.Instance.backMenu());
    }


    public void 分享()
    {
        if (!click)
        {
            click = true;
            Debug.Log("----------分享");
            StartCoroutine(截屏());

            PlayerInfo.OtherInfo.ShareCount++;
        }

    }
    public void weixin()
    {
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        AndroidJavaObject componentName = new AndroidJavaObject("android.content.ComponentName", "com.tencent.mm", "com.tencent.mm.ui.tools.ShareToTimeLineUI");
        intent.Call<AndroidJavaObject>("setComponent", componentName);
        intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
        intent.Call<AndroidJavaObject>("setType", "image/*");
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", "发不鸟文字");
        AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
        AndroidJavaObject path = jc.CallStatic<AndroidJavaObject>("getExternalStoragePublicDirectory", jc.GetStatic<string>("DIRECTORY_PICTURES"));
        AndroidJavaObject file = new AndroidJavaObject("java.io.File", getJietuPath());
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromFile", file);
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", uri);
        UITongyong.Current().Call("startActivity", intent);
    }

    private IEnumerator 截屏()
    {
        string imgPath = getJietuPath();
        // A bundled jieytu texture is written out as a PNG when no file exists yet, so a file is
        // present at that path before sharing.
        if (!System.IO.File.Exists(imgPath))
        {
            Texture2D jieytu = Resources.Load("jieytu") as Texture2D;
            System.IO.File.WriteAllBytes(imgPath, jieytu.EncodeToPNG());

            yield return 1;
        }


        // Buttons are hidden and the share overlay with the player's name is shown so they appear
        // in the capture; the count is finished first so the final values are in it.
        buttonsGO.SetActive(false);

        fenxiangGO.SetActive(true);
        fenxiangName.text = PlayerInfo.Auth.Name;
        if (isShow)
        {
            ShowOver();
            yield return 1;
        }
        // CaptureScreenshot saves at the end of the frame, so the frame wait keeps the overlay in
        // place until the capture is taken.
        Application.CaptureScreenshot("jieytu.png");

        yield return 1;

        buttonsGO.SetActive(true);
        fenxiangGO.SetActive(false);

        click = false;

        weixin();
    }

    /// <summary>
    /// Android and iOS use persistentDataPath, as do the platforms not named below; in the Windows
    /// editor "/Assets" is stripped to get the project root.
    /// </summary>
    private string getJietuPath()
    {
        string LocalPath = Application.persistentDataPath;
        string NamePath = "/jieytu.png";
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)//ANDROID
        {
            LocalPath = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            LocalPath = Application.dataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            LocalPath = Application.dataPath;
            // Removing "/Assets" moves from the Assets folder to the project root: C:/Game/Assets
            // becomes C:/Game, giving C:/Game/jieytu.png; every occurrence in the path is removed.
            LocalPath = LocalPath.Replace("/Assets", "");
        }
        LocalPath += NamePath;
        return LocalPath;
    }

}
