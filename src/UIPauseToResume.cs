/*
 * Four real-time seconds after each enable, hides itself and clears PlayerInfo.IsPause; the
 * countdown uses unscaled time, so Time.timeScale does not affect it.
 */
using UnityEngine;

public class UIPauseToResume : MonoBehaviour 
{
	
	float StartTime;
	
	
	
	void InitWait()
	{
		StartTime = Time.realtimeSinceStartup;
	}
	void OnEnable()
	{
		InitWait();
	}
	
	void OnGUI()
	{
		if(Time.realtimeSinceStartup < (StartTime + 4f))
		{
			return;
		}
		
		gameObject.SetActive(false);
		PlayerInfo.IsPause = false;
	}
}
