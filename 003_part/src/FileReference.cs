/*
 * Unity component with local file helpers. A coroutine downloads bytes with WWW and saves them
 * under persistentDataPath as "Model.assetbundle". Other helpers write text lines, read them back,
 * delete files, and load a bundle through a jar:file URL to instantiate its main asset. Start only
 * logs a path.
 */
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.IO;

public class FileReference : MonoBehaviour {

	public ArrayList infoall;
	private string filepath = "";

	void Start () {
		Debug.Log(Application.dataPath + "/StreamingAssets/petConfig.xml");
	}

	IEnumerator loadasset(string url)
	{
		WWW www=new WWW(url);
		yield return www;
		if(www.isDone)
		{
			byte[] bb = www.bytes;
			int length = bb.Length;
			CreateModelFile(Application.persistentDataPath,"Model.assetbundle",bb,length);
		}
	}
	/// <summary>
	/// Writes only when the file is absent, so a later download never replaces an existing file.
	/// Paths here are joined with "//".
	/// </summary>
	private void CreateModelFile(string path, string name, byte[] info, int length)  
	{   Stream sw;  
		FileInfo t = new FileInfo(path + "//" + name);  
		if (!t.Exists)  
		{  
			sw = t.Create();  
		} else {
			return;
		}
		sw.Write(info, 0, length);  
		sw.Close();  
		sw.Dispose();  
	} 
	
	
	/// <summary>
	/// Writes info as one line, creating the file first if it is absent and appending otherwise.
	/// </summary>
	private void CreateFile(string path, string name, string info)  
	{   StreamWriter sw;  
		FileInfo t = new FileInfo(path + "//" + name);  
		if (!t.Exists)  
		{  
			sw = t.CreateText();  
		} else {  
			sw = t.AppendText();  
		}  
		sw.WriteLine(info);  
		sw.Close();  
		sw.Dispose();  
	}  
	
	
	/// <summary>
	/// Returns null if the file cannot be opened, otherwise every line in order; an empty file
	/// gives an empty list.
	/// </summary>
	private ArrayList LoadFile(string path, string name)  
	{   StreamReader sr = null;  
		try {  
			sr = File.OpenText(path + "//" + name);  
		} catch(Exception e)  
		{  
			//path is not exist   
			return null;  
		}  
		string line;  
		ArrayList arrlist = new ArrayList();  
		while ((line = sr.ReadLine()) != null)  
		{  
			arrlist.Add(line);  
		}  
		sr.Close();  
		sr.Dispose();  
		return arrlist;  
	}  
	IEnumerator LoadModelFromLocal(string path,string name)
	{
		string localPath=null;
		localPath = "jar:file://" + path + "/" + name;
		WWW www=new WWW(localPath);
		yield return www;
		if(www.isDone)
		{
				Instantiate(www.assetBundle.mainAsset);
		}
	}  
	private void DeleteFile(string path, string name)  
	{  
		File.Delete(path + "//" + name);  
	}  
}
