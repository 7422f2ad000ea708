using UnityEngine;

/// <summary>
/// Holds no state or logic; its Start and Update are empty, so attaching it has no effect.
/// </summary>
public class LoadingMainScene : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
      
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}
}
