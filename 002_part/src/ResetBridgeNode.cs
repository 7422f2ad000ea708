/*
 * One second after Start, moves start1 and start2 to the positions of startPos1 and startPos2.
 */
using UnityEngine;
using System.Collections;

public class ResetBridgeNode : MonoBehaviour
{
    public GameObject start1;
    public GameObject start2;
    public Transform startPos1;
    public Transform startPos2;
	// Use this for initialization
	void Start ()
	{
	    StartCoroutine("setPos");
	}
	
	IEnumerator setPos()
	{
	    yield return new WaitForSeconds(1.0f);
	    start1.transform.position = startPos1.position;
	    start2.transform.position = startPos2.position;
	}
}
