// Stand-in for NGUI's widgets, written from what src/ and example/ call: the values that the scripts
// set, which example's show prints. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public class AnchorPoint {
		public int absolute;
	}
	public Color color = Color.white;
	public int width, height;
	public AnchorPoint topAnchor = new AnchorPoint(), bottomAnchor = new AnchorPoint();
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text;
}

public class UIGrid : MonoBehaviour {
	const float cellHeight = 100;

	/// <summary>Lays the active children out top to bottom, in child order.</summary>
	public void Reposition() {
		int index = 0;
		foreach (Transform child in transform.children)
			if (child.gameObject.active) child.localPosition = new Vector3(0, 0 - cellHeight * index++, 0);
	}
}
