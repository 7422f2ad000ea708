using UnityEngine;


/// <summary>
/// 地图动画
/// </summary>
public class AniMap : MonoBehaviour
{
	
	public float distance = 300;
	public float speedf = 1;
	// Use this for initialization
	void OnEnable ()
	{
		// Poses Idle at its first frame and stops it, so the hazard waits in its start pose.
		animation ["Idle"].speed = speedf;
		animation ["Idle"].time = 0;
		animation.Play ("Idle");
		animation.Sample ();
		animation.Stop ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Master.gameState == GameState.GAMING) {
			float tempDistance = Vector3.Distance (transform.position, PlayerControl.self.transform.position);
			// Plays only once the player is within distance, which defaults to 300.
			if (tempDistance < distance) {
				animation.Play ("Idle");
			}
		}
	}
}
