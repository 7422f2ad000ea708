/*
 * Loads the encoded pet configuration text, decodes it and passes it to the pet and fairy
 * managers. It also tracks model-loader objects by id to report their download progress. Awake
 * sets the local file path per platform, publishes the instance in self and runs checkUpdate,
 * which goes to readLocalData on both branches. Outside the Windows editor, the loadServerConfig
 * coroutine fetches the bundled StreamingAssets file, saves it locally, decodes it and records the
 * version in PlayerPrefs. In the editor, the local file is read directly, and the same coroutine
 * is the fallback when the file cannot be opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text.RegularExpressions;

public class PetUpdateController : MonoBehaviour {
	public string localPath="";
	private string configServerUrl = "http://center.aldenia.example/u3d/petConfig.txt";
	public static PetUpdateController self;
	public Dictionary<string,PetEggInfo> petDics =new Dictionary<string,PetEggInfo>();
	private FileInfo file;
	
	public string petConfigData="";
	/// <summary>
	/// Keeps the first object registered for a model id; a later add with the same id is ignored.
	/// </summary>
	public void addLoader(GameObject obj,string modelId){
		if(!loaderDics.ContainsKey(modelId))
			loaderDics.Add(modelId,obj);
	}
	public void deleteLoader(string modelId){
		if(loaderDics.ContainsKey(modelId))
			loaderDics.Remove(modelId);
	}
	public Dictionary<string,GameObject> loaderDics = new Dictionary<string, GameObject>();
	/// <summary>
	/// Returns 0 when nothing is registered or the id is unknown, because TryGetValue leaves
	/// gameObj null. Otherwise it asks the object's NetLoader component, which must be present.
	/// </summary>
	public float getModelLoadPercent(string modelId){
		if(loaderDics.Count>0){
			GameObject gameObj;
			loaderDics.TryGetValue(modelId,out gameObj);
			if(gameObj!=null){
				return gameObj.GetComponent<NetLoader>().getLoadPecent();
			}else{
				return 0;
			}
		}else{
			return 0;
		}

	}
	/// <summary>
	/// Only these three platforms assign localPath, and file is built from whatever localPath
	/// holds.
	/// </summary>
	void Awake () {
		if(Application.platform == RuntimePlatform.Android){
			localPath = Application.persistentDataPath+"/petConfig.txt";
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			localPath = Application.persistentDataPath+"/petConfig.txt";
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			localPath = Application.dataPath+"/StreamingAssets/petConfig.txt";
		}
		self = this;
		Debug.Log (localPath);
		file = new FileInfo(localPath);	
		checkUpdate();

	}
	void onGotModel(string id,GameObject obj){
		obj.name = "hello,"+id;
		obj.transform.position = new Vector3(UnityEngine.Random.Range(-5f,5f),0,0);
	}
	public void checkUpdate(){
		Debug.Log ("checkUpdate");
		Debug.Log("serverPetVersionPetFile: "+PaymentManagerDemo.instance.publicData.serverPetVersion+" localPetVersionPetFile: "+PaymentManagerDemo.instance.publicData.localPetVersion
		          +" PlayerPrefs.GetInt(localPetVersion)PetFile: "+PlayerPrefs.GetInt("localPetVersion",1)+" isNeedDeleteLocalPetFile: "+PaymentManagerDemo.instance.publicData.isNeedDeletLocal);
		if(Application.platform == RuntimePlatform.WindowsEditor){
			readLocalData();
		}else{
			readLocalData();
		}
	}
	/// <summary>
	/// Both callers point configServerUrl at the bundled StreamingAssets file before starting this.
	/// The text is written to localPath before decoding, and the PlayerPrefs version is stored
	/// last, after the managers are initialised.
	/// </summary>
	private IEnumerator loadServerConfig(){
		WWW www = new WWW(configServerUrl);
		yield return www;
		string data = www.text;
		www.Dispose();		
		saveDataToLocal(data);
		decodeData(data);
		PlayerPrefs.SetInt("localPetVersion",PaymentManagerDemo.instance.publicData.serverPetVersion);
	}
	/// <summary>
	/// Reverses TxtResolve.encodeTxt. From each 4-character group it keeps the first 3 and drops
	/// the fourth, and it keeps a tail shorter than 3 whole. For example, "abc1def2gh" becomes
	/// "abcdefgh". The result is Base64-decoded and read as UTF-8, and FromBase64String throws if
	/// what remains is not valid Base64.
	/// </summary>
	private string decodeToJson(string data){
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
		return result;
	}
	/// <summary>
	/// petConfigData is assigned before PetEggManager and then FairyManager are initialised.
	/// </summary>
	private void decodeData(string data){
		string jsonStr = decodeToJson(data);
		petConfigData = jsonStr;
			PetEggManager.GetInstance().init();
			FairyManager.self.init();
	}
	private void readLocalData(){
		// Outside the editor, the local copy is deleted on every run and serverPetVersion is set
		// to localPetVersion. The bundled file is therefore always reloaded, and the version later
		// saved to PlayerPrefs equals the local one.
		if(Application.platform != RuntimePlatform.WindowsEditor){
			deleteLocalData();
			configServerUrl = Application.streamingAssetsPath + "/petConfig.txt";
			PaymentManagerDemo.instance.publicData.serverPetVersion = PaymentManagerDemo.instance.publicData.localPetVersion;
			StartCoroutine("loadServerConfig");
		}else{
			StreamReader sr;
			// OpenText throws when the file is missing, and that is how the editor falls back to
			// loading the bundled copy.
			try{
				sr = file.OpenText();	
			}catch(Exception){
				Debug.Log("no file.Create.");
				configServerUrl = Application.streamingAssetsPath + "/petConfig.txt";
				StartCoroutine("loadServerConfig");
				return;
			}
			string data = sr.ReadToEnd();
			decodeData(data);
			
			sr.Close();
			sr.Dispose();
		}

	}
	/// <summary>
	/// Any existing file is deleted first. CreateText then writes the data followed by a line
	/// break.
	/// </summary>
	private void saveDataToLocal(string data){
		if(file!=null){
			if(file.Exists){
				deleteLocalData();
			}
		}
		Debug.Log("createFile complete.");
		StreamWriter writer = file.CreateText();
		writer.WriteLine(data);
		writer.Close();
		writer.Dispose();
	}
	private void deleteLocalData(){
		file.Delete();
		file.Refresh();
		Debug.Log ("deleteFile.");
	}
	private bool isHaveLocalData(){
		file.Refresh();
		if(file.Exists){
			return true;
		}else{
			return false;
		}
	}
	public string uncode(string str){ 
		string outStr=""; 
		Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})"); 
		outStr = reg.Replace(str, delegate(Match m1) 
		                      { 
			return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString(); 
		}); 
		return outStr; 
	} 
}
/// <summary>
/// Plain holder for one pet's id, name and version, with the version starting at 1.
/// </summary>
public class PetEggInfo{
	public string petId="";
	public string petName="";
	public int petVersion=1;
}
