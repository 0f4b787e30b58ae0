/*
 * On start, attaches one "PlayAudio" animation event to the object's default animation clip at
 * EventTime, then starts the animation after a random delay of 0.1 to 5.5 seconds. When the event
 * fires, PlayAudio plays the bound AudioSource only if the music setting is on.
 */
using UnityEngine;
using System.Collections.Generic;
public class Audio_AnimationCall : MonoBehaviour {
	public float EventTime;
	public AudioSource AS;
	public static List<string> isHaveevent = new List<string>();

	void Start () {
	 
		if(AS==null){
			Debug.LogError("没有绑定音效");
		}
		AddEvent ();
		Invoke ("PlayAnim",Random.Range(0.1f,5.5f));
	}
	void PlayAnim(){
		GetComponent<Animation> ().Play ();
	}

	void AddEvent(){

		// The static list is shared by all instances, so a clip name already listed gets no second
		// event that would play the sound twice.
		foreach (string item in isHaveevent) {
			if(GetComponent<Animation>().clip.name==item)return;
		}
		AnimationEvent audioEvent = new AnimationEvent();
		audioEvent.time = EventTime;
		audioEvent.functionName = "PlayAudio";
		GetComponent<Animation>().clip.AddEvent(audioEvent);
		isHaveevent.Add(GetComponent<Animation>().clip.name);
	}

	public void PlayAudio(){
		if(PlayerInfo.Setting.IsMusicON){
			AS.Play();
		}
	}
}
