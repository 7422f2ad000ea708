/*
 * Each time the object is enabled, spawns MaxNum-1 random kick items as its children, 0.3 seconds
 * apart, each turned to face back along the road.
 */
using UnityEngine;
using System.Collections;

public class RandomObstacle : MonoBehaviour
{
    public int MaxNum = 10;

	void OnEnable ()
	{
	    StartCoroutine("CreateObstacles");
	}

	IEnumerator CreateObstacles()
	{
	    for (int i=1; i<MaxNum; i++)
	    {
	        GameObject go = MapManager.self.GetKickItem();
	        go.AddComponent<OnDisableDestroy>();
	        go.transform.parent = transform;
	        // x is -15, 0 or 15 for three lanes; z is -i*(150-i), giving -149, -296 and -441 for
	        // the first three items.
	        go.transform.localPosition = new Vector3(15 * (Random.Range(0, 3) - 1), 0, -i * (150 - i));
	        go.transform.localRotation = Quaternion.Euler(0, 180, 0);
	        yield return new WaitForSeconds(0.3f);
	    }
    }
}
