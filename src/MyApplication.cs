/*
 * Exposes the last-awakened instance through Instance and keeps a settable isRecording flag that
 * Awake clears.
 */
using UnityEngine;


public class MyApplication : MonoBehaviour {

	void Awake() {
		Instance = this;
		isRecording = false;

		if(Application.platform == RuntimePlatform.Android){
 
		}
	}
	public static MyApplication Instance { get; private set; }

	public bool isRecording{ get; set;}

	// Update is called once per frame
	void Update () {
	}
}
