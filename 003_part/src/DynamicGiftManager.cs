/*
 * Asks DorleRoControler to call a Show method in another module, passing the page id as an int and
 * a callback that only logs the boolean result.
 */
using UnityEngine;
using System.Collections.Generic;
public enum GiftPushPageId {
	Default = 0,	//默认
	AfterGameover = 2,	//游戏结束后弹出
}
public class DynamicGiftManager : MonoBehaviour {
	static System.Action<bool> dy;
	public static void TryShow(GiftPushPageId pageId){
		Dictionary<string,object> paras = new Dictionary<string, object>();
		paras["pageId"] = (int)pageId;
		System.Action<bool> cbb = (bool result) =>{
			Debug.Log("选人操作结果:" +result);
		};
		paras["callback"] = cbb;
	
		object obj = DorleRoControler.Instance.CallMethod("DynamicGift","DynamicGiftManager2","Show",paras);
		Debug.Log("obj:"+obj);
	}
}
