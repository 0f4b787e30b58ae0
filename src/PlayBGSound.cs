/*
 * Keeps the background AudioSource in step with the shared UITongyong.isPlayBGSound flag. The flag
 * is seeded from the saved music setting on Start and on each enable, and Update starts or stops
 * the source when its state differs.
 */
using UnityEngine;

public class PlayBGSound : MonoBehaviour
{
    public AudioSource BGSound;
    // Use this for initialization
    bool isPlay = true;
	void Awake( )
    {
        if (BGSound == null)
        {//如果没有指定背景声音，那么默认为获取当前的source
            BGSound = GetComponent<AudioSource>();
        }
    }
    void Start ( )
    {
        UITongyong.isPlayBGSound = PlayerInfo.Setting.IsMusicON;
    }

    // Update is called once per frame
    void Update ( )
    {
        // Because this is checked every frame, a non-looping clip that ends while the flag is true
        // is started again.
        if (BGSound.isPlaying != UITongyong.isPlayBGSound)
        {
            //记录
            isPlay = UITongyong.isPlayBGSound;
            if (isPlay)
            {
                BGSound.Play();
            }
            else
            {
                BGSound.Stop();
            }
        }
    }
    void OnEnable()
    {
        UITongyong.isPlayBGSound = PlayerInfo.Setting.IsMusicON;
        
    }
}
