/*
 * Buffers recorded pad events as text lines in sb and, on stopRecord, writes them to a new file
 * under the persistent data path. GetFullPath joins a local name to that path and is used by every
 * caller that reads, writes or deletes a record.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class EventRecorder : MonoBehaviour {
	public StringBuilder sb;
	public string basicName = "record_";
	public static EventRecorder Instance{ get; private set; }
	public string path{ get; private set;}
	public bool isRecording { get; private set;}
	public float startedTime { get; private set;}
	void Awake() {
		Instance = this;
		sb = new StringBuilder();
	}
	public void startRecord(){
		int suffix = 0;
		// Takes the first unused suffix from 1 upward: with the default basicName, if record_1 and
		// record_2 exist the new path ends in record_3.
		do{
			suffix ++;
			path = GetFullPath(basicName+suffix);
		}while(File.Exists(path));
		isRecording = true;
		startedTime = Time.time;
	}
	public void stopRecord(){
		//sbに溜まっている文字列を、すべてファイルへ書き込む
		File.WriteAllText(path,sb.ToString());
		//sbを初期化
		sb.Remove(0,sb.Length);
		//録音終わったよ
		isRecording = false;

		File.ReadAllLines(path);
	}
	public string[] readRecord(string localPath){
		return File.ReadAllLines(GetFullPath(localPath));
	}
	
	public string GetFullPath(string localPath)
	{
		string basePath = Application.persistentDataPath.Trim();
		
		// Keeps exactly one separator between the parts: a slash is appended to the base if
		// missing, and one leading slash or backslash is dropped from the local name.
		if (!basePath.EndsWith("/") && !basePath.EndsWith("\\"))
		{
			basePath += "/";
		}
		
		localPath = localPath.Trim();
		if (localPath.StartsWith("/") || localPath.StartsWith("\\"))
		{
			localPath = localPath.Substring(1);
		}
		
		return basePath + localPath;
	}
}
