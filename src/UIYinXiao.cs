using UnityEngine;

public class UIYinXiao : MonoBehaviour {
	
	public AudioSource AS;
	/// <summary>
	/// Starts true, so music set to off mutes on the first Update. Volume is only written when the
	/// setting flips.
	/// </summary>
	private bool isPlay = true;
	// Use this for initialization
	void Awake () 
	{
		if (AS == null)
		{
			AS = GetComponent<AudioSource>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isPlay != PlayerInfo.Setting.IsMusicON)
		{
			isPlay = PlayerInfo.Setting.IsMusicON;
			if (isPlay)
			{
				AS.volume = 1;
			}
			else
			{
				AS.volume = 0;
			}
		}
	}
}
