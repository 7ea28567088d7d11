using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapGenerator : MonoBehaviour {

	/// <summary>
	/// Each record line holds two space-separated fields: time and sound name.
	/// </summary>
	private const int fieldCount = 2;
	public GameObject Element;
	private GameObject[] pads;
	public float velocity = 0.01f;
	private float[] positionY; 

	public string mapName { get; private set; }
	
	private List<GameObject> elementList;
	// Use this for initialization
	void Start () {

		pads = GameObject.FindGameObjectsWithTag("Pad");
		positionY = new float[pads.Length];
		for(int i=0;i<positionY.Length;i++)
			positionY[i] = pads[i].transform.position.y;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {

	}
	//失敗した時の音を鳴らす
	public IEnumerator fail(){
		float[] audioFail = new float[]{
			0.5f,0.5f,0.5f,2.5f
		};
		// Starts at -1 and increments first, so element 0 comes first; pitch steps 0.5, 0.5, 0.5 at
		// 0.1 s intervals, then resets to 1.
		int i=-1;
		while(true){
			i++;
			audio.pitch = audioFail[i];
			if(i != audioFail.Length-1){
				yield return new WaitForSeconds(0.1f);
			}else{
				audio.pitch = 1;
				break;
			}
		}
	}
	private float[,] parseMap(string[] str){

		char ch = ' ';
		// Throws a FormatException if a field is not a number, e.g. the closing "null".
		float[,] fArray = new float[str.Length,fieldCount];
		
		for(int i=0;i<str.Length;i++)
			for(int j=0;j<fieldCount;j++)
				fArray[i,j] = System.Convert.ToSingle(str[i].Split(ch)[j]);
		
		return fArray;
	}
}
