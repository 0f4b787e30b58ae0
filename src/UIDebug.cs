/*
 * Debug overlay that works only when PlayerInfo.isDebug is set: it counts frames to display an
 * averaged FPS and appends the lines passed to AddLog.
 */
using UnityEngine;

public class UIDebug : MonoBehaviour 
{
    public UILabel TDebug;
    public UILabel TLog;
    public UILabel TFPS;
	
	private float f_LastInterval;
	private int i_Frames;
	private float f_Fps;
	
	public float f_UpdateInterval = 0.5f;
	
	void Start()
    {
		TDebug.gameObject.SetActive(PlayerInfo.isDebug);
        TLog.gameObject.SetActive(PlayerInfo.isDebug);
        TFPS.gameObject.SetActive(PlayerInfo.isDebug);
        if(PlayerInfo.isDebug)
        {
            TLog.text = string.Empty;
			f_LastInterval = Time.realtimeSinceStartup;
            i_Frames = 0;
        }
    }

    void Update()
    {
		if(PlayerInfo.isDebug)
		{
			++i_Frames;
            
			// FPS is averaged per interval, so 15 frames over 0.52 s gives 28.85; the label shows
			// 0 until the first interval ends.
			if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
			{
			    f_Fps = (float)i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
			    i_Frames = 0;
			    f_LastInterval = Time.realtimeSinceStartup;
			}
			TFPS.text = "FPS:" + f_Fps.ToString("f2");
		}
    }
    public void AddLog(string _log)
    {
        if(PlayerInfo.isDebug)
        {
            TLog.text += "\n" + _log;
        }
    }

	
}
