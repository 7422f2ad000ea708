/*
 * Reports this page's id to LogPageManager while its object is enabled. Enabling adds the id and
 * disabling removes it. Ids of zero or less are skipped, with an error logged when the page is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;


public class LogPage : MonoBehaviour {
	//目前显示的界面ID,注意：这个ID从显示开始配置，会编译进去，制作预制体必选设置
	[DorleRo.LTSerializeObjAttr(type = DorleRo.LTSerializeObjType.INT)]
	public int pageId = 0;
	
	//当前界面的名称(中文描述), 根据游戏策划的规范进行描述, 使得后台统计模块能正确识别和统计
	//注:若果设置了 pageId 可以不用设置该选项
	[DorleRo.LTSerializeObjAttr(type = DorleRo.LTSerializeObjType.STRING)]
	public string CN_Name = "";

	public void OnEnable()
	{
		Debug.LogError(this.pageId + " 显示");
		if (this.pageId <= 0) {
			Debug.LogError(this.name + " 的界面ID设置为非正数，请检查预制体脚本设置");
			return;
		}
		
		LogPageManager.Instance.Add (pageId);
	}
	
	public void OnDisable()
	{

		if (this.pageId <= 0) {
			return;
		}

		// Instance returns null when no LogPageManager exists in the scene, so the removal is
		// skipped in that case.
		LogPageManager mgr = LogPageManager.Instance; 
		if (mgr == null)
			return;
		
		mgr.Remove (this.pageId);
	}
}
