/*
 * When a record-list item's collider enters this trigger, that item's label becomes the selected
 * record and the record is parsed for playback.
 */
using UnityEngine;

public class CenterScrollBehavior : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
	void OnTriggerEnter(Collider other){
		if(other != null){
			
			RecordPlayer.Instance.recordName = other.gameObject.GetComponent<UILabel>().text;
			
			RecordPlayer.Instance.generateAudioMap();
			
		}	
	}
	
	private void refresh(string path){
		
	}
}
