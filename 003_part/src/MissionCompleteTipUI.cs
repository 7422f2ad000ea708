/*
 * Shows a temporary mission-complete banner: ShowTip schedules its existing children for removal,
 * then places a new MissionCompleteTip copy under this transform with the mission text and
 * destroys it after 4 s.
 */
using UnityEngine;

public class MissionCompleteTipUI : MonoBehaviour {

    public GameObject MissionCompleteTip;
	public static MissionCompleteTipUI self;

	// Use this for initialization
    GameObject mct;
	void Start () {
		self = this;
	}

	
    public void ShowTip(MissionInfo missionInfo)
    {
        int j = 0;
        while (transform.childCount > 0) {
              j++;
            if (j > 10) {
                break;
            }
            // A delayed Destroy keeps child 0 attached, so j caps this loop at ten calls.
            Object.Destroy(transform.GetChild(0).gameObject,0.4f);
        }
        mct = Instantiate(MissionCompleteTip) as GameObject;
        mct.transform.FindChild("detail").GetComponent<UILabel>().text = "任务:" + missionInfo.detail + " 完成";
        mct.transform.parent = transform;
        mct.transform.localScale = Vector3.one;
        mct.transform.localPosition = Vector3.zero;
        Destroy(mct, 4);
    }
    void DestroyTip()
    {
    }
}
