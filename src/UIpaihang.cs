/*
 * Ranking panel that asks for a player name when none is stored, filters the name as it is typed,
 * and exposes static labels through which SetMyPaihang shows rank and score; those labels are set
 * in Start, so SetMyPaihang needs a Start to have run.
 */
using UnityEngine;
using GameMessage;

public class UIpaihang : MonoBehaviour {

	public GameObject Setname;
	public UIInput SetnameInput;
	public UIPlayTween PaihangPT;

    public UILabel 名次;
    public UILabel 分数;
    public static UILabel s名次;
    public static UILabel s分数;
    	
	// Use this for initialization
	void Start () {
        s名次 = 名次;
        s分数 = 分数;

		if(string.IsNullOrEmpty(PlayerInfo.Auth.Name)){
			ShowSetName();
		}else{
			Debug.Log("my name is " +PlayerInfo.Auth.Name);
		}
	}
	
	
	public void ShowSetName(){
		Setname.SetActive(true);
	}
	
	public void SetNameOK(){
		Debug.Log("name:"+SetnameInput.value);
		// The name is stored before the empty check, so an empty entry clears it but is not saved
		// and the panel stays open.
		PlayerInfo.Auth.Name=SetnameInput.value;
		if(string.IsNullOrEmpty(PlayerInfo.Auth.Name)){
			return;
		}
		//保存
		PlayerSave.SaveAll();
		
		Setname.SetActive(false);
	}
	
	private string oldstr;
	/// <summary>
	/// 计算字符串长度（英文算一个字符，中文算两个字符）
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	private int CalcStringLength(string s) 
	{
		int length = 0;
		foreach (int c in s.ToCharArray())
		{
			length += (c < 256) ? 1 : 2;
		}
		return length;
	}
	
	public void CharacterName(){
		if(oldstr==SetnameInput.value){
			return ;
		}

		string newStr=JFTools.ToGoodString(BadWordCtrl.CtrlBadWord(SetnameInput.value));

		// Drops the last character until the weighted length fits characterLimit, where characters
		// below 256 count one and others two, so "ab" plus one Chinese character counts 4.
		while(CalcStringLength(newStr)>SetnameInput.characterLimit){
			newStr=newStr.Substring(0,newStr.Length-1);
		}

		if(SetnameInput.value!=newStr){
			SetnameInput.value=newStr;
		}

		oldstr=SetnameInput.value;
	}



	public void ShowPaihang(){
		PaihangPT.Play(true);
	}
    //showrank
    public static void SetMyPaihang(string _mingci, string _fenshu)
    {
        s名次.text = "第" + _mingci + "名";
        s分数.text = _fenshu;
    }
}
