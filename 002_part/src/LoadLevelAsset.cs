/*
 * Instantiates map prefabs from mapList at x 1000. CreateMap makes one by index, and LoadMap makes
 * every one in order, one per frame, registers each with AssetManager and then reports to
 * SceneLoadManager.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelAsset : MonoBehaviour
{

    public GameObject[] mapList;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
	}

    public GameObject CreateMap(int mapId)
    {
        // mapId must be a valid index into mapList.
        return (GameObject)Instantiate(mapList[mapId], new Vector3(1000f, 0f, 0f), Quaternion.identity);
        
    }
    IEnumerator LoadMap()
    {
        for (int i = 0; i < mapList.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(mapList[i], new Vector3(1000f, 0f, 0f), Quaternion.identity);
            // Yielding before each registration spreads the instantiation over frames.
            yield return 1;
            AssetManager.self.addObject(go);
        }
        SceneLoadManager.self.OnSceneMapLoaded();
    }
}
