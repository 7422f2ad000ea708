/*
 * Marks a map segment; on Awake it finds its Start and End child transforms, plus End2 when
 * transitionType is above zero, which MapManager uses to chain segments. EnableStartPoint turns
 * the Start collider on when MapManager sends that message.
 */
using UnityEngine;

public class MapNode : MonoBehaviour
{
    public bool isCurve = false;//小车贴着路面走
    
    public Transform StartPoint;
    public Transform EndPoint;

    public Transform EndPoint2;
    
    public int ThemeID;
    public int ID;

    public int transitionType = 0; //0表示无切换场景，大于0表示有切换场景的转弯
	void Awake()
	{
	    StartPoint = transform.FindChild("Start");
        EndPoint = transform.FindChild("End");
        if (transitionType > 0)
            EndPoint2 = transform.FindChild("End2");
	}
	//将碰撞检测开启，这样才能保证人物刚出生时出去较远，玩家不容易被撞到
	void EnableStartPoint()
	{
	    if (StartPoint.collider!=null)
	        StartPoint.collider.enabled = true;
	}
}
