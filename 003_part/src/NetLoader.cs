/*
 * Loader object that survives scene loads and destroys itself when its one job ends. getModel
 * either loads a pet prefab from Resources or downloads a cached asset bundle, then hands an
 * instance to the callback. loadNotHaveModel registers with PetUpdateController and downloads with
 * no callback, so the bundle is only cached and the loader deregistered. startSendLog posts a step
 * record instead. The www field holds the current request for getLoadPecent.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class NetLoader : MonoBehaviour
{
	
	private string msgSendURL = "http://users.petgame.example:8100/game/addAppLog";
	private string petModelPath = "http://res.petgame.example/1151";

	private bool isHaveNoModel = false;
	private string modelId = "";
	private int modelVersion = 1;
	private WWW www;
	private string isLoadLocal = "0";

	public LoadModelCallback callback;
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Reports progress of the request in www, or 0 before any request or after an error.
	/// </summary>
	public float getLoadPecent ()
	{
		if (www!=null) {
			if (www.error!=null) {
				return 0;
			} else {
				return www.progress;
			}
		}
		return 0;
	}

	private void setThisLoadInfo ()
	{
		PetUpdateController.self.addLoader (gameObject, modelId);
	}

	public void loadNotHaveModel (string _modelId, int _modelVersion)
	{
		isHaveNoModel = true;

		// The id is split on '_' so that "12_1" gives modelId "12" and isLoadLocal "1". An id
		// without '_' makes infoArry[1] throw.
		string[] infoArry = _modelId.Split ("_" [0]);
		modelId = infoArry [0];
		isLoadLocal = infoArry [1];
		modelVersion = _modelVersion;
		setThisLoadInfo ();
		StartCoroutine ("doLoadModel");
	}

	public void startSendLog (int step)
	{
		StartCoroutine ("doSendStepLogMsg", step);
	}

	IEnumerator doSendStepLogMsg (int step)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", step);
		form.AddField ("imei", SystemInfo.deviceUniqueIdentifier.ToString ());
		form.AddField ("name", SystemInfo.deviceModel.ToString ());
		www = new WWW (msgSendURL, form);
		yield return www;
		if (www.error!=null) {
			Debug.Log (www.error);	
		} else {
			Debug.Log (www.text);
		}
		Debug.Log ("sendLogOver" + step);
		destroyThis ();
		
	}

	public void getModel (string _modelId, int _modelVersion, LoadModelCallback _callback)
	{

		isHaveNoModel = false;
		string[] infoArry = _modelId.Split ("_" [0]);
		modelId = infoArry [0];
		isLoadLocal = infoArry [1];
		modelVersion = _modelVersion;
		callback = _callback;
		if (isLoadLocal == "1") {
		
			Debug.Log ("loadLocalModel.modelName:" + modelId + ".StartTime:" + Time.time);
		Object	o = Resources.Load ("PetEggs/" + modelId, typeof(GameObject))as GameObject;
            if (o == null)
            {
                Debug.Log("dont have need model, load default.");
                // Fallback to the leading letters of the id, so "cat12" loads PetEggs/cat.
                Regex r = new Regex("[a-zA-Z]+");
                if (r.IsMatch(modelId))
                {
                    string type = r.Match(modelId).Value;
                    o = Resources.Load("PetEggs/" + type, typeof(GameObject))as GameObject;
                }
            }
            if (o != null)
            {
                o.name = modelId;
            }
			if (callback!=null && o != null)
				callback (modelId, Instantiate (o) as GameObject);
			
			Debug.Log ("loadLocalModel.modelName:" + modelId + ".LoadedTime:" + Time.time);
			destroyThis ();
		} else {
			StartCoroutine ("doLoadModel");
		}
	}

	IEnumerator doLoadModel ()
	{
		Debug.Log ("doLoadModel.modelName:" + modelId + ".StartTime:" + Time.time);
		string	url = petModelPath + "/" + modelId + ".unity3d";
		
		
		// The version acts as cache key, so the same url and version reuse the cached bundle.
		www = WWW.LoadFromCacheOrDownload (url, modelVersion);
		yield return www;
		if (www.error != null) {
			if (www.error.Length>0) {
				Debug.Log ("InternetError." + www.error);
			}
		} else {
			Debug.Log ("doLoadModel.modelName:" + modelId + ".LoadedTime:" + Time.time);
			AssetBundle cb = www.assetBundle;
			if (callback!=null)
				callback (modelId, Instantiate (cb.Load (modelId)) as GameObject);
			else
				PetUpdateController.self.deleteLoader (modelId);
			// Unloading with false frees the bundle but keeps the instance already created.
			cb.Unload (false);
			Debug.Log ("doLoadModel.modelName:" + modelId + ".CallbackOver.");
		}
		destroyThis ();
	}



	/// <summary>
	/// Runs on every destroy, so each load path ends by deregistering modelId.
	/// </summary>
	void OnDestroy ()
	{
		PetUpdateController.self.deleteLoader (modelId);
	}

	public void destroyThis ()
	{
		Destroy (gameObject);
	}

}
