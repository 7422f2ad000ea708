/*
 * Entry trigger of a map segment: the first time the player enters it after enabling, it aligns
 * the player and asks MapManager to advance the chain, passing its parent's name as the road name
 * and type as the exit to use.
 */
using UnityEngine;

public class RoadStart : MonoBehaviour {
    public int type = 1;
    private bool isTriggerOver = false;
    //start加载当前地图
	void Start () 
	{
	    collider.enabled = true;
	}
	
	//场景复用的时候去掉地图pre名称的五角星
	void OnEnable()
	{
	    isTriggerOver = false;
	}
	
	void OnDisable()
	{
	    // Example: a parent named a_b_c_d splits into four parts; the last part is blanked and the
	    // trailing underscore dropped, leaving a_b_c.
	    string[] strArray = transform.parent.name.Split("_"[0]);
	    if(strArray.Length == 4)
	    {
		    strArray[3] = "";
		    string tem = string.Join("_",strArray);
		    tem = tem.Substring(0,tem.Length-1);
		    transform.parent.name = tem;
	    }
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
		    // Skips a segment whose name already advanced the chain, as well as repeat triggers
		    // before the next OnEnable.
		    if(MapManager.self.isGeneredCurMap(transform.parent.name))
                return;
                
            if(isTriggerOver)
                return;
            
            isTriggerOver = true;
			PlayerControl.self.SetSplineController(false);
			PlayerControl.self.transform.rotation = transform.rotation;
			PlayerControl.self.AdjustPlayerPos(transform.position);
			MapManager.self.ChangeMap(transform.parent.name,type);
			collider.enabled = false;	
		}
	}
}
