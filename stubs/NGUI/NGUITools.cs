// Stand-in for NGUI's NGUITools (NGUI library, not available here): helpers for the interface's
// objects: switching them on and off, moving a tree to a layer, finding the camera of a layer.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	// Puts the object and everything under it on the layer.
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	// The camera that shows the layer: the main camera if it sits on that layer, else the first
	// enabled camera on an object of that layer (cameras keep no culling masks here, since nothing
	// is drawn; an interface camera lives on its interface's layer). Null if there is none.
	public static Camera FindCameraForLayer(int layer)
	{
		Camera main = Camera.main;
		if (main != null && main.gameObject.layer == layer) return main;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if (cam.enabled && cam.gameObject.layer == layer) return cam;
		return null;
	}

	// The object's own component of type T, without the placeholder rule that a blank object has
	// whatever is asked of it.
	internal static T GetOwn<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}
