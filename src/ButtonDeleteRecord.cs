using UnityEngine;

public class ButtonDeleteRecord : MonoBehaviour {

	void OnClick(){
		// No record exists, so none is selected.
		if(RecordPlayer.Instance.recordName == null) return;
		// Deletes whichever record the scroll view last centred; the list is then rebuilt.
		System.IO.File.Delete(EventRecorder.Instance.GetFullPath(RecordPlayer.Instance.recordName));
		GameObject.Find("Scroll View").GetComponent<RecordList>().refreshRecords();
		}
}
