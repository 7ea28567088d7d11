using UnityEngine;
using System.Collections;

public class MetronomeTick : MonoBehaviour {

	private float delay;

	private bool isHighlight;
	public bool isPlaying;

	void Start () {
		setDelay(RecordPlayer.Instance.bpm);
		isHighlight = true;
		isPlaying = false;
	}
	

	public void play(){
		isPlaying = true;
		// A chain from a recording stopped less than a beat ago would still run beside the new one.
		StopCoroutine("playMetronome");
		StartCoroutine("playMetronome");
	}
	public void stop(){
		isPlaying = false;
		Debug.Log ("cor");
	}

	public void setDelay(int bpm){
		// Seconds per beat; 120 bpm gives 0.5 s; bpmDown keeps bpm at 1 or more.
		delay = 60f/bpm;
	}

	/// <summary>
	/// Re-starts itself each beat while isPlaying; stop only clears the flag, so the last beat
	/// finishes before the colour resets, unless play starts a new chain first.
	/// </summary>
	private IEnumerator playMetronome(){
		audio.Play();
		changeColor();
		yield return new WaitForSeconds(delay);
		if(isPlaying)
			StartCoroutine("playMetronome");
		else{
			GetComponent<UIWidget>().color = Color.white;
		}
	}
	
	/// <summary>
	/// Alternates green and white each beat.
	/// </summary>
	private void changeColor(){
		if(isHighlight){
			GetComponent<UIWidget>().color = Color.green;
		}else{
			GetComponent<UIWidget>().color = Color.white;
		}
		isHighlight = !isHighlight;
	}
}
