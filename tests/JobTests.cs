/*
 * Each scenario runs the example host as a separate dotnet process, writes commands to its
 * standard input and checks the lines it prints. Commands are joined by "; ", and Play turns them
 * into lines and closes input so that the host exits. Shown picks out the show lines of one
 * object, and PlayedAt picks out the play lines of one sound. Tests that need saved records write
 * them into the folder first, and some start a second game on a fresh empty folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// One test a job, through example's scene and commands, run as a player runs it.
public class JobTests {
	const float frame = 1f / 64;
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty temporary folder.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	static string[] Play(string folder, string commands, string option = "") {
		// The option goes after the folder, where the host looks for --banner.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", $"\"{typeof(Host).Assembly.Location}\" \"{folder}\" {option}");
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		using (Process game = Process.Start(start)) {
			game.StandardInput.Write(commands.Replace("; ", "\n"));
			// Closing input makes the host's ReadLine return null so that it exits; without this,
			// ReadToEnd would wait forever.
			game.StandardInput.Close();
			// Output is read to the end before WaitForExit, so the game cannot stall on a full
			// output pipe.
			string output = game.StandardOutput.ReadToEnd();
			game.WaitForExit();
			return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}
	}

	// The lines that show printed for one object.
	static string[] Shown(string[] output, string name) {
		// The space after the name keeps "Pad1" from matching "Pad10" or any longer name that
		// starts the same way.
		return output.Where(line => line == name || line.StartsWith(name + " ")).ToArray();
	}

	// Checks when a sound played, within a frame of each time expected.
	static void PlayedAt(string[] output, string sound, params float[] expected) {
		// A pitched play ends with a pitch suffix, so it is not counted here. Each time passes if
		// it lies between the expected value and one frame later: 0.5 accepts 0.5 to 0.515625.
		float[] times = output.Where(line => line.EndsWith(" play " + sound)).Select(line => float.Parse(line.Split(' ')[0])).ToArray();
		Assert.Equal(expected.Length, times.Length);
		for (int i = 0; i < times.Length; i++) Assert.InRange(times[i], expected[i], expected[i] + frame);
	}

	void Write(string name, string text) {
		File.WriteAllText(Path.Combine(folder, name), text);
	}

	[Fact]
	public void PadPlaysItsSoundAndLightsWhilePressed() {
		string[] output = Play(folder, "press Pad1; show; release Pad1; show");
		PlayedAt(output, "kick", 0);
		string[] pad = Shown(output, "Pad1");
		Assert.StartsWith("Pad1 pad_on ", pad[0]);
		Assert.StartsWith("Pad1 pad_off ", pad[1]);
	}

	[Fact]
	public void RecordWritesEachTapWithItsTimeAndListsTheRecord() {
		string[] output = Play(folder, "press Record; show; wait 0.5; press Pad1; wait 0.25; press Pad2; wait 0.5; press Record; wait 1; show");
		// Recording starts at 0. Pad1 comes at 0.5 and Pad2 at 0.75. The second Record press at
		// 1.25 writes the closing null line.
		Assert.Equal("0.5 kick\n0.75 snare\n1.25 null\n", File.ReadAllText(Path.Combine(folder, "record_1")).Replace("\r", ""));
		string[] record = Shown(output, "Record");
		Assert.StartsWith("Record record_on ", record[0]);
		Assert.StartsWith("Record record_off ", record[1]);
		// At 120 bpm the tick period is 0.5 s, so 1.25 s of recording holds ticks at 0, 0.5 and 1.
		PlayedAt(output, "tick", 0, 0.5f, 1);
		Assert.StartsWith("Item(Clone) record_1 ", Assert.Single(Shown(output, "Item(Clone)")));
	}

	[Fact]
	public void ListAtStartShowsTheRecordsAndSelectsTheLast() {
		Write("record_1", "0 kick\n0.5 null\n");
		Write("record_3", "0 hihat\n0.5 null\n");
		string[] output = Play(folder, "show; press Play");
		string[] items = Shown(output, "Item(Clone)");
		Assert.Equal(2, items.Length);
		// Items are laid down the grid in list order: record_1 first at y 0, and record_3 below it
		// at a negative y.
		Assert.Matches("^Item\\(Clone\\) record_1 .* y 0$", items[0]);
		Assert.Matches("^Item\\(Clone\\) record_3 .* y -\\d+$", items[1]);
		// With nothing centred, Play plays the last listed record, record_3.
		PlayedAt(output, "hihat", 0);

		output = Play(Directory.CreateTempSubdirectory().FullName, "show");
		Assert.Empty(Shown(output, "Item(Clone)"));
		Assert.DoesNotContain(output, line => line.Contains("Exception"));
	}

	[Fact]
	public void CentredRecordIsTheOnePlayed() {
		Write("record_1", "0 kick\n0.5 null\n");
		Write("record_2", "0 snare\n0.5 null\n");
		string[] output = Play(folder, "center record_1; press Play");
		PlayedAt(output, "kick", 0);
		PlayedAt(output, "snare");

		// A shorter record centred while playing goes on from its start.
		Write("record_3", "0 hihat\n0.25 hihat\n0.5 hihat\n1 null\n");
		// Record_3's hits play at 0, 0.25 and 0.5, and record_1 is centred at 0.75. Its kick still
		// comes only at 1, where record_3's closing null line falls.
		output = Play(folder, "center record_3; press Play; wait 0.75; center record_1; wait 0.5");
		PlayedAt(output, "hihat", 0, 0.25f, 0.5f);
		PlayedAt(output, "kick", 1);
	}

	[Fact]
	public void PlayLoopsTheRecordUntilPressedAgain() {
		Write("record_1", "0.5 kick\n0.75 snare\n1.25 null\n");
		string[] output = Play(folder, "press Play; wait 1.5; show; press Play; wait 1; show");
		// The first event plays at once and later ones keep their gaps: kick at 0, snare at 0.25,
		// and the end at 0.75 (1.25 minus 0.5). So the loop repeats the kick at 0.75 and the snare
		// at 1, and the press at 1.5 stops it with no further play.
		PlayedAt(output, "kick", 0, 0.75f);
		PlayedAt(output, "snare", 0.25f, 1);
		string[] play = Shown(output, "Play");
		Assert.StartsWith("Play play_on ", play[0]);
		Assert.StartsWith("Play play_off ", play[1]);
		Assert.Equal(4, Shown(output, "Sounder(Clone)").Length);

		output = Play(Directory.CreateTempSubdirectory().FullName, "press Play; show");
		Assert.DoesNotContain(output, line => line.Contains("Exception"));
		Assert.Empty(Shown(output, "Sounder(Clone)"));
	}

	[Fact]
	public void DeleteRemovesTheSelectedRecord() {
		Write("record_1", "0 kick\n0.5 null\n");
		Write("record_2", "0 snare\n0.5 null\n");
		string[] output = Play(folder, "release Delete; show");
		// With nothing centred, Delete removes the last record, record_2, and the list keeps only
		// record_1.
		Assert.False(File.Exists(Path.Combine(folder, "record_2")));
		Assert.StartsWith("Item(Clone) record_1 ", Assert.Single(Shown(output, "Item(Clone)")));
	}

	[Fact]
	public void MetronomeTicksAtTheBpmWhileRecording() {
		// Thirty steps down take the bpm from 120 to 90, so the last recording ticks every 60/90
		// s.
		string slower = string.Concat(Enumerable.Repeat("send Manager bpmDown; ", 30));
		string[] output = Play(folder, "press Record; wait 0.25; show; wait 0.5; show; wait 0.5; press Record; wait 0.5; show; send Manager bpmUp; show; send Manager bpmDown; show; "
			+ slower + "press Record; wait 2");
		string[] metronome = Shown(output, "DisplayMetronome");
		Assert.Contains("RGBA(0, 1, 0, 1)", metronome[0]);
		Assert.Contains("RGBA(1, 1, 1, 1)", metronome[1]);
		Assert.Contains("RGBA(1, 1, 1, 1)", metronome[2]);
		string[] bpm = Shown(output, "DisplayBpm");
		// The indexes count show commands: the fourth show follows bpmUp and the fifth follows
		// bpmDown, one step each.
		Assert.StartsWith("DisplayBpm 121 ", bpm[3]);
		Assert.StartsWith("DisplayBpm 120 ", bpm[4]);
		PlayedAt(output, "tick", 0, 0.5f, 1, 1.75f, 1.75f + 60f / 90, 1.75f + 120f / 90);
	}

	[Fact]
	public void BannerShrinksTheLayout() {
		string[] output = Play(folder, "show", "--banner");
		// With the banner, the background gets a bottom anchor of 100 and the panel a top anchor
		// of 100, and all four pads are 216 square instead of 256.
		Assert.EndsWith(" bottom 100", Assert.Single(Shown(output, "background")));
		Assert.EndsWith(" top 100", Assert.Single(Shown(output, "Panel")));
		Assert.Equal(4, output.Count(line => line.StartsWith("Pad") && line.EndsWith(" 216x216")));

		output = Play(folder, "show");
		// Without the banner, the background keeps the 0x0 size it was built with, and no anchor
		// is printed.
		Assert.EndsWith(" 0x0", Assert.Single(Shown(output, "background")));
		Assert.Equal(4, output.Count(line => line.StartsWith("Pad") && line.EndsWith(" 256x256")));
	}

	[Fact]
	public void MapPlaysItsTrackAtStart() {
		// With no commands, only the host's start-up Run(0) happens, so the track's play at time 0
		// comes from starting the scene.
		PlayedAt(Play(folder, ""), "music", 0);
	}

	[Fact]
	public void MapFailHoldsTheLowPitchForThreeSteps() {
		string[] output = Play(folder, "send Map fail; wait 0.25; show; wait 0.1; show");
		// The show at 0.25 s finds pitch 0.5. The show at 0.35 s prints Map alone, so the pitch is
		// back to 1 by then.
		Assert.Equal(new[] { "Map pitch 0.5", "Map" }, Shown(output, "Map"));
	}
}
