/*
 * A trigger zone reacts once to the first collider tagged Player after each enable, with the
 * action chosen by status. Both fade statuses start a LevelLoadFade using fadeTime and delayTime.
 * The two end statuses run coroutines that call into PlayerControl.self and destroy roadRoot when
 * it is assigned.
 */
using UnityEngine;
using System.Collections;

public class CaiHongStatusScript : MonoBehaviour {
	public float fadeTime = 0.5f;
	public float delayTime = 0;
	/// <summary>
	/// Set on the first Player entry, so later entries return early until OnEnable clears it;
	/// disabling and re-enabling the object re-arms the zone.
	/// </summary>
	private bool isTriggerOver = false;
	public enum CaiHongStatus
	{
		CAIHONG_FADE,
		CAIHONG_END,
		FIFA_FADE,
		FIFA_END
	}
	public CaiHongStatus status;
	public GameObject roadRoot;
	
	void OnEnable()
	{
		isTriggerOver = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player") return;
		else if (isTriggerOver) return;
		isTriggerOver = true;
		
		switch (status) {
			case CaiHongStatus.CAIHONG_END:
				StartCoroutine(doCaiHongEnd());
				break;
			case CaiHongStatus.CAIHONG_FADE:
            case CaiHongStatus.FIFA_FADE:
				LevelLoadFade.FadeAndLoadLevel("", Color.white, fadeTime, delayTime);
				break;
            case CaiHongStatus.FIFA_END:
                StartCoroutine(doFIFAEnd());
                break;
		}
	}
	
	IEnumerator doFIFAEnd() {
        PlayerControl.self.EndFIFA();
        if (roadRoot) Destroy(roadRoot);
		yield return 0.01f;
	}
	
	IEnumerator doCaiHongEnd() {
		// The spline controller is turned off before EndCaiHong is called, so the player leaves
		// spline movement before the end logic runs.
		PlayerControl.self.SetSplineController(false, null);
		PlayerControl.self.EndCaiHong();
		if (roadRoot) Destroy(roadRoot);
		yield return 0.01f;
	}
}
