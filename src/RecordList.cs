/*
 * Fills this grid with one labelled item per existing record file and selects one for playback;
 * refreshRecords destroys all Item-tagged objects first so entries are not listed twice.
 */
using UnityEngine;
using System.IO;

public class RecordList : MonoBehaviour {

	public GameObject Item;
	void Start () {
		generateRecords();
	}
	public void refreshRecords(){
		GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
		foreach(GameObject item in items){
			Destroy (item);
		}
		generateRecords();
	}
	private void generateRecords(){
		int suffix = 1;
		string path = EventRecorder.Instance.GetFullPath(EventRecorder.Instance.basicName+suffix);
		RecordPlayer.Instance.recordName = null;

		// Only suffixes 1 through 99 are checked.
		while(suffix != 100){
			if(File.Exists(path)){
				GameObject go = (GameObject)Instantiate(Item);
				string name = EventRecorder.Instance.basicName+suffix;
				go.GetComponent<UILabel>().text = name;
				go.transform.parent = this.transform;
				go.transform.localScale = new Vector3(1f,1f,1f);
				// Each found name overwrites the selection, so the highest existing suffix ends up
				// selected; with none it stays null, which play and the delete button treat as
				// nothing selected.
				RecordPlayer.Instance.recordName = name;
			}

			suffix++;
			path = EventRecorder.Instance.GetFullPath(EventRecorder.Instance.basicName+suffix);
		}

		if(RecordPlayer.Instance.recordName != null){
			RecordPlayer.Instance.generateAudioMap();
		}
		GetComponent<UIGrid>().Reposition();
	}
}
