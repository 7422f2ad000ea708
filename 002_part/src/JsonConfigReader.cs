using UnityEngine;
using System.Text.RegularExpressions;
using System.IO;
using System;


public class JsonConfigReader : MonoBehaviour {
	string str = "";
	
	// Use this for initialization
	void Start () {
	readJson(Application.dataPath + "//missionConfig");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{ 
		GUILayout.Label(str);
	}
	private void readJson(string filePath){
		FileInfo tFile = new FileInfo(filePath);
		if(!tFile.Exists){return;}
		StreamReader tStrR=tFile.OpenText();
		string tLine=null;
		// The loop ends when ReadLine returns null at end of file; each decoded line is appended
		// with a newline.
		while((tLine=tStrR.ReadLine())!=null)
		{	
			str += uncode(tLine)+"\n";
			Debug.Log(tLine);
			Debug.Log(uncode(tLine));
		}		
		
	}
	
	 /// <summary>
	 /// After removing double slashes, splits on the letter u and parses every part after the first
	 /// as hex. A FormatException replaces the whole result with the exception message; empty input
	 /// returns an empty string.
	 /// </summary>
	 private string UnicodeToString(string unicodeStr) {
        string resultString = "";
		if (!string.IsNullOrEmpty(unicodeStr)) {
            string[] unicode = unicodeStr.Replace("//", "").Split('u');
            try
            {
                for (int index = 1; index < unicode.Length; index++)
                {
					Debug.Log(unicode[index]);
					resultString += (char)int.Parse(unicode[index], System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (FormatException ex)
            {
                resultString = ex.Message;
            }
        }
		else {
			Debug.Log("IsNullOrEmpty");
		}
		return resultString;
    }
	
	
     public string uncode(string str)
         {
             string outStr = "";
 
             // Case-insensitive match of a backslash, u and exactly four hex digits, so backslash
             // u 0041 becomes A; text without escapes is returned unchanged.
             Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})");
             outStr = reg.Replace(str, delegate(Match m1)
             {
                 return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
             }
            );
 
             return outStr;
     }
}
