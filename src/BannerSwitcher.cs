/*
 * When hasBanner is set, reserves a strip whose height scales with the screen's short side by
 * setting the background's bottom anchor and this widget's top anchor to it, then shrinks every
 * widget under Container-tagged objects in the same proportion.
 */
using UnityEngine;

public class BannerSwitcher : MonoBehaviour {
	public bool hasBanner;

	void Start(){
		if(hasBanner){
			GameObject background = GameObject.Find("background");
			
			float shortSide = Mathf.Min(Screen.width,Screen.height);
			// A 640-pixel short side gives a 100-pixel banner.
			float bannerHeight = shortSide*50f/320f;
			
			
			background.GetComponent<UIWidget>().bottomAnchor.absolute = (int)bannerHeight;
			this.GetComponent<UIWidget>().topAnchor.absolute = (int)bannerHeight;
			
			// With that example resize is 1 - 100/640 = 0.84375, so a widget 200 wide becomes 168,
			// truncated by the int casts.
			float resize = (1f-bannerHeight/shortSide);

			GameObject[] containers = GameObject.FindGameObjectsWithTag("Container");
			foreach(GameObject container in containers){

				UIWidget[] widgets = container.GetComponentsInChildren<UIWidget>();

				foreach(UIWidget widget in widgets){
					widget.height = (int)(widget.height*resize);
					widget.width = (int)(widget.width*resize);
				}
			}
		}
	}
	void Update () {

	}
}
