using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace DorleRo
{
	/// <summary>
	/// Sits on "SDKLinkUI" next to the SDK bridge and hears the same native reply
	/// (onGotPackageListData, JSON {"status", "param": {...}}). It keeps the server's switches,
	/// where module addresses are named, and then raises mEvent.
	/// </summary>
	public class DorleRoPackageListDataListener : MonoBehaviour
	{
		public static event Action mEvent;

		private static Dictionary<string, object> serverParam;

		/// <summary>
		/// The server's value for key as text, or "" when the server gave none.
		/// </summary>
		public static string GetParam(string key)
		{
			if (serverParam == null || !serverParam.ContainsKey(key) || serverParam[key] == null)
			{
				return "";
			}
			return serverParam[key].ToString();
		}

		void onGotPackageListData(string data)
		{
			Dictionary<string, object> reply = Json.Deserialize(data) as Dictionary<string, object>;
			if (reply != null && reply.ContainsKey("param"))
			{
				Dictionary<string, object> param = reply["param"] as Dictionary<string, object>;
				if (param != null)
				{
					serverParam = param;
				}
			}
			if (mEvent != null)
			{
				mEvent();
			}
		}
	}
}
