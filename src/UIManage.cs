/*
 * Scene controller for the running game, reached through the static Instance. It moves the player
 * and UI through a run: LoadingOK shows the tutorial or starts the countdown, Go starts or resumes
 * play, GameDie hides the game UI and leads to the revive offer or the results screen, and
 * backMenu loads the menu. PlayerInfo.IsPause links 暂停, 继续 and Go.
 */
using UnityEngine;
using System.Collections;

public class UIManage : MonoBehaviour
{

    public  static UIManage Instance;

    public  PlayerController player;

    public UIGameP UIGame;
    public UIDieP UIDie;

    public GoodsUserPanel UIGooodsUser;
    public UIJiesuanP UIJiesuan;

    public UIPlayTween heibianPT;

    public GameObject UIskill;

    private void Awake()
    {
        // Without UITongyong the Start scene is loaded instead; Instance is assigned either way.
        if (UITongyong.Instance == null)
        {
            Application.LoadLevel("Start");
        }
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (player == null)
        {
            player = FindObjectOfType<PlayerController>();
        }

        // All game panels start hidden; player.To起始 then runs, with the player looked up in the
        // scene if it was not assigned.
        heibianPT.gameObject.SetActive(false);
        UIGame.gameObject.SetActive(false);
        UIDie.gameObject.SetActive(false);
        UIJiesuan.gameObject.SetActive(false);

        player.To起始();
    }

    private bool InNavigate = false;
    // Update is called once per frame
    void Update()
    {

    }

    public void IsDaohang(bool setto)
    {
        // Acts only on a change: entering hides the game UI and skill buttons and plays heibianPT
        // forward, leaving reverses both.
        if (InNavigate != setto)
        {
            InNavigate = setto;
            if (setto)
            {
                heibianPT.Play(true);
                UIGame.gameObject.SetActive(false);
                UIskill.SetActive(false);
            }
            else
            {
                heibianPT.Play(false);
                UIGame.gameObject.SetActive(true);
                UIskill.SetActive(true);
            }
        }
    }

    public void LoadingOK()
    {
        if (UITongyong.Instance != null)
        {
            UITongyong.Instance.UILoadding.Hide();
        }

        // The tutorial shows only before any results screen has set FirstGame and while its
        // training flag is unset; gogogogo is passed as its continuation.
        if (!PlayerInfo.Prop.FirstGame && !PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx玩法))
        {
            UITongyong.Instance.UIJiaoxue.Show玩法(gogogogo);
        }
        else
        {
            gogogogo();
        }
    }
    private void gogogogo()
    {
        player.To321();
        UIPlayTween pt = UIGame.GetComponent<UIPlayTween>();
        // Tween group 0 with DoNotDisable keeps the game UI active after it plays in; GameDie
        // reuses the same UIPlayTween with group 1 and DisableAfterForward to hide it.
        pt.tweenGroup = 0;
        pt.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
        pt.Play(true);
        UIGooodsUser.ShowStartGoods();
        UIGame.begin倒数();
    }

    public void GameDie()
    {
        Debug.Log("GameDie ---------------------------");
        Debug.Log("camera 22 :"+Camera.main.transform.position);
        UIPlayTween pt = UIGame.GetComponent<UIPlayTween>();
        pt.tweenGroup = 1;
        pt.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
        pt.Play(true);

        // ShowDieUI is handed to ShowDieGoods; when that returns false it is called here directly.
        if (!UIGooodsUser.ShowDieGoods(ShowDieUI))
        {
            ShowDieUI();
        }
    }

    #region 暂停

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && !PlayerInfo.IsDie)
        {
            // Going to the background mid-run pauses the game, except in the Windows editor.
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                暂停();
            }
        }
    }
    public void 暂停()
    {
        if (!PlayerInfo.IsPause)
        {
            Debug.Log("暂停");
            UIGame.to暂停();
            PlayerInfo.IsPause = true;
        }
    }
    public void 继续()
    {
        if (PlayerInfo.IsPause)
        {
            Debug.Log("继续");
            // IsPause stays true here; Go later sees it, clears it and skips restarting the
            // player.
            UIGame.to继续();
            UIGame.begin倒数();
        }
    }

    public void 返回()
    {
        StartCoroutine(Instance.backMenu());
    }

    public IEnumerator backMenu()
    {
        PlayerInfo.IsPause = false;

        // Tells the menu to open in its Xuanren state once the scene has loaded.
        UITongyong.Instance.menuState = MenuManage.MenuState.Xuanren;

        UITongyong.Instance.UILoadding.Show();
        yield return Application.LoadLevelAsync("Menu");
    }

    #endregion

    public void ShowDieUI()
    {
        // The revive offer with its price is shown until IsReviveOverMax; after that the game goes
        // straight to the results screen.
        if (!PlayerInterface.IsReviveOverMax())
        {
            UIDie.SetNeedZuan(PlayerInterface.RevivePrice());
            UIDie.GetComponent<UIPlayTween>().Play(true);
        }
        else
        {
            toJiesuan();
        }
    }

    public void toJiesuan()
    {
        PlayerInfo.Player.ModelID = PlayerInfo.Prop.ModelChoice;

        UIDie.GetComponent<UIPlayTween>().Play(false);
        UIJiesuan.GetComponent<UIPlayTween>().Play(true);
        UIJiesuan.showText();
    }
    public void toFuhuo()
    {
        // A failed ReviveGold leaves the die panel up and plays the UI钻石不足 tween.
        if (PlayerInterface.ReviveGold())
        {
            UIDie.GetComponent<UIPlayTween>().Play(false);
        }
        else
        {
            UITongyong.Instance.UI钻石不足.Play(true);
        }
    }
    public void Go()
    {
        if (!PlayerInfo.IsPause)
        {
            Debug.Log("GameStart");
            player.GameStart();
            player.ToGO();
        }
        else
        {
            PlayerInfo.IsPause = false;
        }
        StartCoroutine(IE_Go());
    }

    private IEnumerator IE_Go()
    {
        // One second after Go the pause button is shown and enabled, unless the player is already
        // waiting to die.
        yield return new WaitForSeconds(1);
        Debug.Log("go");
        if (!player.WaitToDie)
        {
            UIGame.暂停按钮.gameObject.SetActive(true);
            UIGame.暂停按钮.enabled = true;
        }
    }
}
