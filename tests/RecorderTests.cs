/*
 * Calls the recorder's path joining and file writing directly on a bare object, with no host
 * process, and sets the static data folder in each test.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The recorder's rules, which need no scene.
public class RecorderTests {
	[Fact]
	public void GetFullPathJoinsWithOneSeparator() {
		EventRecorder recorder = new GameObject("Manager").AddComponent<EventRecorder>();
		// Spaces around both parts are trimmed, and exactly one separator stays between them. This
		// holds whether the folder ends with one or the name starts with one, and for a backslash
		// too.
		Application.persistentDataPath = " /data ";
		Assert.Equal("/data/record_1", recorder.GetFullPath(" /record_1 "));
		Application.persistentDataPath = "/data/";
		Assert.Equal("/data/record_1", recorder.GetFullPath("record_1"));
		Application.persistentDataPath = "C:\\data\\";
		Assert.Equal("C:\\data\\record_1", recorder.GetFullPath("\\record_1"));
	}

	[Fact]
	public void StopRecordWritesTheFirstFreeRecordAndEmptiesTheBuffer() {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// With record_1 and record_2 taken, stopRecord must write record_3 and then empty the
		// buffer.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "record_1"), "");
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "record_2"), "");
		EventRecorder recorder = new GameObject("Manager").AddComponent<EventRecorder>();
		recorder.startRecord();
		recorder.sb.Append("0.5 kick");
		recorder.stopRecord();
		Assert.Equal("0.5 kick", File.ReadAllText(Path.Combine(Application.persistentDataPath, "record_3")));
		Assert.Equal(0, recorder.sb.Length);
	}
}
