/*
 * Trigger on a road segment that asks MapManager to change maps once per activation when the
 * player enters, unless that road was already generated. When disabled, it trims a fourth name
 * part from the parent.
 */
using UnityEngine;

public class ChangeMap : MonoBehaviour {
	/// <summary>
	/// 1无转场，1-2有转场
	/// </summary>
    public int type = 1;
	void OnEnable(){
		// Reset here so the trigger can fire again each time the road is reused from the pool.
		isTriggerOver = false;
	}
	void OnDisable(){
		string[] strArray = transform.parent.name.Split('_');
		// For example, "Road_1_3_x" joins to "Road_1_3_" and then drops the trailing underscore,
		// giving "Road_1_3".
		if(strArray.Length == 4){
			strArray[3] = "";
			string _name = string.Join("_",strArray);
			_name = _name.Substring(0,_name.Length-1);
			transform.parent.name = _name;
		}
		
	}
    private bool isTriggerOver = false;
	void OnTriggerEnter(Collider other) {
        if (other.tag == "Player")
        {
            if(MapManager.self.isGeneredCurMap(transform.parent.name))return;
			if(isTriggerOver)return;
			isTriggerOver = true;
            MapManager.self.ChangeMap(transform.parent.name,type);
		}
	}
}
