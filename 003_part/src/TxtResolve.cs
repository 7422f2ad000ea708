/*
 * Editor tool with two on-screen buttons for the pet config file. encodeTxt writes the padded
 * Base64 form that PetUpdateController.decodeToJson reads, and decodeTxt reverses it and logs the
 * text.
 */
using UnityEngine;
using System;
using System.IO;

public class TxtResolve : MonoBehaviour {
	public TextAsset txt;
	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,70),"encodeTxt")){
			encodeTxt();
		}
		if(GUI.Button(new Rect(0,80,100,70),"decodeTxt")){
			decodeTxt();
		}
	}

	private void encodeTxt(){
		byte[] result = System.Text.Encoding.UTF8.GetBytes(txt.text);
		string data = Convert.ToBase64String(result);
		string newData=data;
		newData = "";
		Debug.Log(data.Length+", "+data);
		// A random digit from 0 to 8 is inserted after every 3 Base64 characters, and a tail
		// shorter than 3 gets none. For example, "abcdefgh" becomes something like "abc4def7gh",
		// and the decoder drops every fourth character to undo this.
		for(int i = 0;i<data.Length;i+=3){
			if(i+3>data.Length){
				newData += data.Substring(i,data.Length-i);
				break;
			}
			newData += data.Substring(i,3)+UnityEngine.Random.Range(0,9);
		}
		Debug.Log(newData.Length+", "+newData);

		// Writes to StreamingAssets/petConfig.txt, the same file PetUpdateController reads in the
		// editor and loads as the bundled copy elsewhere.
		FileInfo file = new FileInfo(Application.dataPath+"/StreamingAssets/petConfig.txt");
		StreamWriter writer = file.CreateText();
		writer.WriteLine(newData);
		writer.Close();
	}

	private void decodeTxt(){
		string data = txt.text;
		string nStr = "";
		for(int i = 0;i<data.Length;i+=4){
			if(i+3>data.Length){
				nStr += data.Substring(i,data.Length-i);
				break;
			}
			nStr += data.Substring(i,3);
		}
		byte[] bytes = Convert.FromBase64String(nStr);

		string result = System.Text.Encoding.UTF8.GetString(bytes);
		Debug.Log(result);
	}
}
