/*
 * Shows the pressed or released sprite on each press change and plays the pad's clip on
 * press-down.
 */
using UnityEngine;

public class PadBehavior : MonoBehaviour {
	public UISprite btnOn;
	public UISprite btnOff;
	// Use this for initialization
	void Start () {
		GetComponent<UISprite>().spriteName = btnOff.spriteName;
	}
	
	void OnPress(bool pressed){
		UISprite sprite = GetComponent<UISprite>();
		if(pressed){
			sprite.spriteName = btnOn.spriteName;
			OnPressDown(pressed);
		}
		else{
			sprite.spriteName = btnOff.spriteName;
			OnPressUp(pressed);
		}
	}
	void OnPressDown(bool pressed){
		audio.Play();
		if(EventRecorder.Instance.isRecording){
			// While recording, logs the seconds since recording began and the clip name separated
			// by a space, the line format RecordPlayer parses.
			EventRecorder.Instance.sb.AppendLine((Time.time-EventRecorder.Instance.startedTime)+" "+audio.clip.name);
		}
	}
	void OnPressUp(bool pressed){
		
	}
}
