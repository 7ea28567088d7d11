/*
 * Toggles recording on press-down, keeping EventRecorder, the metronome, this button's sprite and
 * the record list in step.
 */
using UnityEngine;

public class ButtonRecord : MonoBehaviour {
	public UISprite recordOn;
	public UISprite recordOff;

	// Use this for initialization
	void Start () {
		GetComponent<UISprite>().spriteName =recordOff.spriteName;
	}
	
	void OnPress(bool pressed){

		if(pressed){

			if(EventRecorder.Instance.isRecording){
				// Before saving, adds a last line holding the stop time and the word null;
				// RecordPlayer plays no sound for it and uses it only to time the gap after the
				// previous sound.
				EventRecorder.Instance.sb.AppendLine((Time.time - EventRecorder.Instance.startedTime)+" null");
				EventRecorder.Instance.stopRecord();
				GameObject.Find("DisplayMetronome").GetComponent<MetronomeTick>().stop();
				gameObject.GetComponent<UISprite>().spriteName = recordOff.spriteName;
				GameObject.FindGameObjectWithTag("ScrollView").GetComponent<RecordList>().refreshRecords();
			}else{
				gameObject.GetComponent<UISprite>().spriteName = recordOn.spriteName;
				EventRecorder.Instance.startRecord();
				GameObject.Find("DisplayMetronome").GetComponent<MetronomeTick>().play();
			}
		}
	}
}
