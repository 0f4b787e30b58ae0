/*
 * Music and control-mode toggles: each setter updates PlayerInfo.Setting, flips the toggle sprite
 * to show the state and saves the settings at once; Start applies the stored values through the
 * same setters.
 */
using UnityEngine;
using GameMessage;

public class SettingPanel : MonoBehaviour {
	public UISprite 声音toggleS;
	public UISprite 操作toggleS;
	public BoxCollider HelpCollider;

	// Use this for initialization
	void Start () {
		Debug.Log("isPlayBGSound :"+PlayerInfo.Setting.IsMusicON);
		if(PlayerInfo.Setting.IsMusicON){
			Set声音ON();
		}else{
			Set声音OFF();
		}
		if(PlayerInfo.Setting.IsGyroON){
			Set操作TILP();
		}else{
			Set操作TAP();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Set声音ON(){
		Debug.Log("开");
		UITongyong.isPlayBGSound=true;
		PlayerInfo.Setting.IsMusicON=true;
		// Unflipped means music on; flipped horizontally means off.
		声音toggleS.flip=UIBasicSprite.Flip.Nothing;
		PlayerSave.SaveSetting();
	}
	
	public void Set声音OFF(){
		Debug.Log("关");
		UITongyong.isPlayBGSound=false;
		PlayerInfo.Setting.IsMusicON=false;
		声音toggleS.flip=UIBasicSprite.Flip.Horizontally;
		PlayerSave.SaveSetting();
	}
	
	public void Set操作TAP(){
		PlayerInfo.Setting.IsGyroON=false;
		// Tap mode shows the sprite unflipped and tilt mode flipped; only tilt sets IsGyroON.
		操作toggleS.flip=UIBasicSprite.Flip.Nothing;
		PlayerSave.SaveSetting();
	}
	
	public void Set操作TILP(){
		PlayerInfo.Setting.IsGyroON=true;
		操作toggleS.flip=UIBasicSprite.Flip.Horizontally;
		PlayerSave.SaveSetting();
	}
	
	public void OpenHelp()
	{
		HelpCollider.gameObject.SetActive(true);
	}
	
	public void CloseHelp()
	{
		HelpCollider.gameObject.SetActive(false);
	}
}
