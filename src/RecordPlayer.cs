/*
 * Holds the selected record name and the tempo, parses the record's lines into parallel time and
 * clip-name arrays, and replays them in a loop. play clones Sounder once per pad, giving each
 * clone that pad's clip, then a coroutine plays the clone whose clip matches each entry and waits
 * until the next entry's time; stop ends the coroutine and destroys the clones. generateAudioMap
 * has to run before play, because playRecord reads the arrays it fills.
 */
using UnityEngine;
using System.Collections;

public class RecordPlayer : MonoBehaviour {
	
	public GameObject Sounder;
	private float[] timeOrder;
	private string[] audioOrder;
	
	private GameObject[] sounders;
	
	public static RecordPlayer Instance{ get; private set;}
	public int bpm{ get; set;}
	public string recordName{ get; set;}
	public bool isPlaying{ get; set;}
	void Awake(){
		Instance = this;
		bpm = 120;
		GameObject.Find("DisplayBpm").GetComponentInChildren<UILabel>().text = bpm.ToString();
	}
	
	public void bpmUp(){
		bpm++;
		GameObject.Find("DisplayMetronome").GetComponent<MetronomeTick>().setDelay(bpm);
		GameObject.Find("DisplayBpm").GetComponentInChildren<UILabel>().text = bpm.ToString();
	}
	public void bpmDown(){
		// Below 1 the metronome's delay would be infinite or negative.
		if(bpm <= 1) return;
		bpm --;
		GameObject.Find("DisplayMetronome").GetComponent<MetronomeTick>().setDelay(bpm);
		GameObject.Find("DisplayBpm").GetComponentInChildren<UILabel>().text = bpm.ToString();
	}
	
	public void generateAudioMap(){
		parseMap(EventRecorder.Instance.readRecord(recordName));
	}
	
	public void play(){
		// No record is selected, as when none exists, so there is nothing to play.
		if(recordName == null) return;
		isPlaying = true;
		
		GameObject[] pads = GameObject.FindGameObjectsWithTag("Pad");
		sounders = new GameObject[pads.Length];
		
		for(int i=0;i<pads.Length;i++){
			sounders[i] = Instantiate(Sounder) as GameObject;
			sounders[i].audio.clip = pads[i].audio.clip;
		}
		
		StartCoroutine("playRecord");
	}
	
	private IEnumerator playRecord(){
		int i = -1;
		
		while(isPlaying){
			i ++;
			
			// Wraps to repeat the record from the start, also when a shorter record was parsed meanwhile.
			if(i >= timeOrder.Length){
				i=0;
			}
			// The last entry is the stop line ButtonRecord writes with the word null; it plays
			// nothing and yields for zero seconds before the loop wraps back to the first entry.
			if(i != timeOrder.Length-1){
				
				//再生したいactionの音源を探して鳴らす
				for(int j=0;j<sounders.Length;j++){
					if(sounders[j].audio.clip.name.Equals(audioOrder[i])){
						sounders[j].audio.Play();
						break;
					}
				}
				
				// Waits out the gap to the next timestamp: entries at 1.2 and 1.7 seconds give a
				// 0.5-second wait.
				yield return new WaitForSeconds(timeOrder[i+1]-timeOrder[i]);
				
			}else{
				yield return new WaitForSeconds(0);
				
			}
		}
	}
	public void stop(){
		isPlaying = false;
		//ここで次の音を止める
		StopCoroutine("playRecord");
		for(int i=0;i<sounders.Length;i++){
			Destroy(sounders[i]);
		}
	}
	private void parseMap(string[] str){
		
		char ch = ' ';
		timeOrder = new float[str.Length];
		audioOrder =new string[str.Length];
		
		//time,audioNameの順番で格納
		for(int i=0;i<str.Length;i++){
			// Each line is a time in seconds and a clip name separated by a single space; a line
			// with no space throws when index 1 is read.
			timeOrder[i] = System.Convert.ToSingle(str[i].Split(ch)[0]);
			audioOrder[i] = str[i].Split(ch)[1];
		}
	}
}
