/*
 * Singleton that shows exactly one of the start, fail and win panels after LoadingOK, UIGameDie or
 * UIGameWin, with all hidden at Start.
 */
using UnityEngine;

public class EditUIManage : MonoBehaviour {

    public static EditUIManage Instance;
    public PlayerController player;

    public GameObject B_start;
    public GameObject B_shibai;
    public GameObject B_win;

    void Awake()
    {
        Instance = this;
    }
	void Start () {
        if (player == null)
        {
            // Falls back to any PlayerController in the scene when none is assigned.
            player = GameObject.FindObjectOfType<PlayerController>();
        }

        B_start.SetActive(false);
        B_shibai.SetActive(false);
        B_win.SetActive(false);
	}

    public void LoadingOK()
    {
        B_start.SetActive(true);
        B_shibai.SetActive(false);
        B_win.SetActive(false);
    }
    public void UIGameDie()
    {
        B_start.SetActive(false);
        B_shibai.SetActive(true);
        B_win.SetActive(false);
    }
    public void UIGameWin()
    {
        B_start.SetActive(false);
        B_shibai.SetActive(false);
        B_win.SetActive(true);
    }
}
