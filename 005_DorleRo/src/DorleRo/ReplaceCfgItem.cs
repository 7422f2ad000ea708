/*
 * Serializable record of one asset rename, with exempt channel names and an on switch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorleRo
{
	[System.Serializable]
	public class ReplaceCfgItem
	{
		#region 字段
		// 资源的原始文件名
		public string oriFileName;

		// 资源替换后的文件名
		public string replacedFileName;

		// 免疫替换的渠道名
		public List<string> channels;

		// 是否启动
		public bool enable = true;

		#endregion
	}
}
