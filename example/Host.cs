// The host's part, which Unity and the game's scene do on a device: builds the scene in code on the
// stand-in engine, runs the player loop, and turns typed commands into the player's touches.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Takes the data folder as the first argument and creates it if missing; with no argument it
	/// exits with 2. It then builds the scene and runs one command per line of standard input until
	/// input ends, returning 0.
	/// </summary>
	public static int Main(string[] args) {
		if (args.Length == 0) {
			Console.Error.WriteLine("usage: dotnet run --project example -- FOLDER [--banner]");
			return 2;
		}
		Application.persistentDataPath = Directory.CreateDirectory(args[0]).FullName;
		// The flag counts only after the folder, since IndexOf gives 0 when it is the first
		// argument, which is taken as the folder name, and -1 when it is absent.
		BuildScene(Array.IndexOf(args, "--banner") > 0);
		// Zero seconds round to zero frames, but Run still calls Start on every live behaviour
		// first, so the scene has started at time 0 before the first command.
		PlayerLoop.Run(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Do(line.Split(' '));
			} catch (Exception) {
				Console.WriteLine("unknown: " + line);
			}
		}
		return 0;
	}

	/// <summary>
	/// Order matters here, because AddComponent runs Awake at once on an active object, so a
	/// script's Awake sees only the objects and components made above it.
	/// </summary>
	static void BuildScene(bool banner) {
		new GameObject("DisplayBpm").AddComponent<UILabel>();
		GameObject manager = new GameObject("Manager");
		manager.AddComponent<MyApplication>();
		manager.AddComponent<EventRecorder>();
		GameObject sounder = Prefab("Sounder");
		sounder.AddComponent<AudioSource>();
		// Sounder is assigned after AddComponent has already run Awake, so it is still null during
		// Awake and set by the time Start runs.
		manager.AddComponent<RecordPlayer>().Sounder = sounder;

		GameObject metronome = new GameObject("DisplayMetronome");
		metronome.AddComponent<UISprite>();
		Sound(metronome, "tick");
		metronome.AddComponent<MetronomeTick>();
		new GameObject("background").AddComponent<UISprite>();
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<UIWidget>();
		// hasBanner is likewise set after Awake, so only Start and later code see the --banner
		// choice.
		panel.AddComponent<BannerSwitcher>().hasBanner = banner;

		GameObject pads = new GameObject("Pads");
		pads.tag = "Container";
		string[] clips = { "kick", "snare", "hihat", "cymbal" };
		// All four pads share both sprites, and the sprites' objects are inactive, so neither Find
		// nor show reaches them.
		UISprite padOn = Sprite("pad_on"), padOff = Sprite("pad_off");
		for (int i = 0; i < clips.Length; i++) {
			// Pad1 to Pad4 are the names that the press and release commands address, and pad i
			// gets the clip at index i of the array.
			GameObject pad = new GameObject("Pad" + (i + 1));
			pad.tag = "Pad";
			pad.transform.parent = pads.transform;
			UISprite sprite = pad.AddComponent<UISprite>();
			sprite.width = sprite.height = 256;
			Sound(pad, clips[i]);
			PadBehavior behavior = pad.AddComponent<PadBehavior>();
			behavior.btnOn = padOn;
			behavior.btnOff = padOff;
		}

		GameObject record = new GameObject("Record");
		record.AddComponent<UISprite>();
		ButtonRecord buttonRecord = record.AddComponent<ButtonRecord>();
		buttonRecord.recordOn = Sprite("record_on");
		buttonRecord.recordOff = Sprite("record_off");
		GameObject play = new GameObject("Play");
		play.AddComponent<UISprite>();
		ButtonPlayRecord buttonPlay = play.AddComponent<ButtonPlayRecord>();
		buttonPlay.btnPlayOn = Sprite("play_on");
		buttonPlay.btnPlayOff = Sprite("play_off");
		new GameObject("Delete").AddComponent<ButtonDeleteRecord>();

		GameObject scrollView = new GameObject("Scroll View");
		scrollView.tag = "ScrollView";
		scrollView.AddComponent<UIGrid>();
		// The Item template is inactive. A copy that Instantiate makes is active, named
		// Item(Clone), and has the tag, label and collider copied, and the center command searches
		// those copies by label text.
		GameObject item = Prefab("Item");
		item.tag = "Item";
		item.AddComponent<UILabel>();
		item.AddComponent<Collider>();
		scrollView.AddComponent<RecordList>().Item = item;

		new GameObject("Center").AddComponent<CenterScrollBehavior>();
		GameObject map = new GameObject("Map");
		Sound(map, "music");
		map.AddComponent<MapGenerator>();
	}

	// A prefab: an inactive object, which only Instantiate's copies bring into play.
	static GameObject Prefab(string name) {
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	// A sprite that only lends its name.
	static UISprite Sprite(string spriteName) {
		UISprite sprite = Prefab(spriteName).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	// Art and sound are blank placeholders: a clip is only a name.
	static void Sound(GameObject owner, string clipName) {
		owner.AddComponent<AudioSource>().clip = new AudioClip { name = clipName };
	}

	static void Do(string[] words) {
		switch (words[0]) {
		case "press":
			// A press line gives two words: "press Pad1" sends OnPress true to Pad1.
			GameObject.Find(words[1]).SendMessage("OnPress", true);
			break;
		case "release":
			// A release acts as a lifted touch: OnPress false, then OnClick, in that order.
			GameObject target = GameObject.Find(words[1]);
			target.SendMessage("OnPress", false);
			target.SendMessage("OnClick");
			break;
		case "send":
			GameObject.Find(words[1]).SendMessage(words[2]);
			break;
		case "center":
			Collider entering = null;
			// The last active Item whose label text equals the word wins. If none matches,
			// OnTriggerEnter is still sent, with a null collider.
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
				if (item.GetComponent<UILabel>().text == words[1]) entering = item.GetComponent<Collider>();
			GameObject.Find("Center").SendMessage("OnTriggerEnter", entering);
			break;
		case "wait":
			// Time is rounded to whole frames of 1/64 s: wait 0.25 runs 16 frames, and wait 0.01
			// (0.64 frames) runs one.
			PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "show":
			Show();
			break;
		default:
			throw new ArgumentException(words[0]);
		}
	}

	// A line for each active object with a widget or a sound, in scene order.
	static void Show() {
		// Only active objects are listed, because FindObjectsOfType skips inactive ones, so
		// templates never show. A lit pad prints as "Pad1 pad_on RGBA(1, 1, 1, 1) 256x256". An
		// object that has only a sound at pitch 1 prints just its name.
		foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			UIWidget widget = shown.GetComponent<UIWidget>();
			AudioSource audio = shown.audio;
			if (widget == null && audio == null) continue;
			string line = shown.name;
			if (widget != null) {
				UISprite sprite = widget as UISprite;
				UILabel label = widget as UILabel;
				// The second word is the sprite name, else the label text, else "-" (for example,
				// for a null spriteName or a plain UIWidget).
				line += " " + ((sprite != null ? sprite.spriteName : label != null ? label.text : null) ?? "-") + " " + widget.color + " " + widget.width + "x" + widget.height;
				if (widget.topAnchor.absolute != 0) line += " top " + widget.topAnchor.absolute;
				if (widget.bottomAnchor.absolute != 0) line += " bottom " + widget.bottomAnchor.absolute;
			}
			Transform parent = shown.transform.parent;
			// The y position is printed only for children of an object that has a UIGrid.
			if (parent != null && parent.gameObject.GetComponent<UIGrid>() != null) line += " y " + shown.transform.localPosition.y;
			if (audio != null && audio.pitch != 1) line += " pitch " + audio.pitch;
			Console.WriteLine(line);
		}
	}
}
