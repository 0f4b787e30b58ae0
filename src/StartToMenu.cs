/*
 * Each frame, Update waits for login and for PlayerSave.LoadStatus to become OK. It then either
 * shows StartKaichang on a first run or, once HasRunedGame and isLUAloaded are true, loads the
 * Menu scene. A failed load shows a message whose callback quits the application.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 第一次启动游戏显示开场动画，开场动画播完以后进入主菜单界面
/// </summary>
public class StartToMenu : MonoBehaviour
{

    public StartKaichang kaichang;
    void Awake()
    {
        kaichang.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// UIStart runs once, on the first frame after OK; IsWebFaild stops all polling after a
    /// failure.
    /// </summary>
    bool IsRunUIStart = true;
    bool IsWebFaild = false;
    void UIStart()
    {
        PlayerInterface.SetPetProp(new PetSaveStruct[]{PlayerInfo.Prop.PetChoice});
        if (!PlayerInfo.Prop.HasRunedGame)
        {
            toKaichang();
        }
    }
	// Update is called once per frame
	void Update () {
        if (!SDK163.isLogin)
        {
            return;
        }
        if (IsWebFaild)
        {
            return;
        }

        if (PlayerSave.LoadStatus != "OK")
        {
            // WAIT and FIRST mean the load is still pending; any other non-OK status counts as a
            // failure.
            if (PlayerSave.LoadStatus == "WAIT" || PlayerSave.LoadStatus == "FIRST")
            {
                
            }
            else
            {
                IsWebFaild = true;
                // Only the part after the first '@' is compared with the fixed version-mismatch
                // text.
                string[] meg = PlayerSave.LoadStatus.Split('@');
                if (meg != null && meg.Length >= 2)
                {
                    if (meg[1] == "版本号不符。")
                    {
                        UITongyong.Instance.UIMsg.Show("游戏版本过于陈旧，无法登陆游戏，请更新。", delegate()
                        {
                            Application.Quit();
                        }
                        );
                        return;
                    }

                }
                UITongyong.Instance.UIMsg.Show("从网络获取玩家资料失败，请重新开始游戏。", delegate()
                {
                    Application.Quit();
                }
                );
            }
            return;
        }
        else
        {
            if (IsRunUIStart)
            {
                IsRunUIStart = false;
                UIStart();
                return;
            }
            if (PlayerInfo.Prop.HasRunedGame)
            {
                if (isLUAloaded)
                {
                    if (!isMenuLoading)
                    {
                        // Adds 30 JiFen at most once per local calendar day.
                        if (PlayerInfo.Prop.LastAddLoginJF.Date != DateTime.Now.Date)
                        {
                            PlayerInfo.Prop.LastAddLoginJF = DateTime.Now.Date;
                            PlayerInterface.AddJiFen(30);
                        }
                        toMenu();
                    }

                }
            }
        }
	}

    void toKaichang()
    {
        kaichang.gameObject.SetActive(true);
    }
    bool isMenuLoading = false;
    /// <summary>
    /// Nothing in this class sets it to true; the menu load waits until it is.
    /// </summary>
    public static bool isLUAloaded = false;
    public void toMenu()
    {
        // Set first so that later frames do not start a second load.
        isMenuLoading = true;
        UITongyong.Instance.menuState = MenuManage.MenuState.Start;
        UITongyong.Instance.UILoadding.Show();
        StartCoroutine(LoadMenuAsync());
    }

    System.Collections.IEnumerator LoadMenuAsync()
    {
        yield return Application.LoadLevelAsync("Menu");
    }
}
