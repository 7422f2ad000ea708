/*
 * Loads a theme's road prefabs from Resources one per frame, registers each with AssetManager,
 * then shows the transition map and frees unused assets. ChangeScene hands a switch to
 * AssetManager only when no load is marked in progress and the theme differs from the current one;
 * isLoading stays true until OnSceneMapLoaded clears it.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadManager : MonoBehaviour {

	public static SceneLoadManager self;
	
	private AsyncOperation async;
    public int[] sceneMapNum;

	// Use this for initialization
	void Start () {
		self = this;
	}

    public void StartLoading(int themeId)
    {
        startLoading = true;
        StartCoroutine("LoadLevel", themeId);
    }

    public bool startLoading = false;
	bool isLoading = false;
	IEnumerator LoadLevel(int themeId) {
        int handMapId = 1;
        // themeId is 1-based; theme 2 with sceneMapNum[1] of 3 loads Road_2_1 to Road_2_3 from the
        // scene2 folder.
        while(handMapId<= sceneMapNum[themeId-1])
        {
            GameObject prefab = (GameObject)Resources.Load("scene" + themeId + "/" + "Road_" + themeId + "_" + handMapId, typeof(GameObject));
            GameObject go = (GameObject)Instantiate(prefab);
            // Yielding spreads the instantiation over one frame per prefab.
            yield return 1;
            AssetManager.self.addObject(go);
            prefab = null;
            ++handMapId;
        }

        OnSceneMapLoaded();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
	}

    public void ChangeScene(int themeId)
	{
		if(!isLoading
            && MapManager.self.CurThemeId() != themeId)
		{
            Debug.Log("SceneLoadManager__ChangeScene:" + themeId);
			isLoading = true;
            AssetManager.self.RemoveAndLoadSceneMap(MapManager.self.CurThemeId(),themeId);
		}
	}

	public void OnSceneMapLoaded()
	{
        startLoading = false;
		isLoading = false;
        MapManager.self.ShowTranslateMap();
	}
}
