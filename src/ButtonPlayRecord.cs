/*
 * Toggles record playback on press-down and swaps this button's sprite to match.
 */
using UnityEngine;

public class ButtonPlayRecord : MonoBehaviour {
	public UISprite btnPlayOn;
	public UISprite btnPlayOff;

	void OnPress(bool pressed){
		RecordPlayer recordPlayer = RecordPlayer.Instance;
		if(pressed){
			if(!recordPlayer.isPlaying){
				recordPlayer.play();
				// play returns early when no record is selected, so the sprite switches only if
				// playback really started.
				if(recordPlayer.isPlaying)
					GetComponent<UISprite>().spriteName = btnPlayOn.spriteName;
			}else{
				recordPlayer.stop();
				GetComponent<UISprite>().spriteName = btnPlayOff.spriteName;
			}
		}
	}
}
