/*
 * Keeps the red paper config entries in a lazily created singleton. LoadCfg fills the list from
 * the "redPaperCfg" config through FileUtil.loadConfig, and GetConfigs hands out that same list
 * rather than a copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

public class RedPaperManager  {

	private static RedPaperManager  instance;
	
	public static RedPaperManager Instance {
		get {
			if( instance == null )
			{
				instance = new RedPaperManager ();
			}
			return instance;
		}
	}
	
	
	private List<RedPaperConfigItem> configs=new List<RedPaperConfigItem> ();
	
	public void LoadCfg()
	{

		FileUtil.loadConfig<List<RedPaperConfigItem>> ("redPaperCfg",ref configs);
	}
	
	public List<RedPaperConfigItem> GetConfigs()
	{
		return configs;
	}
}

[Serializable]
public class RedPaperConfigItem
{
	public string chanel;
	public int level;
	public string cost;
	public int failRate;
	public int criticalRate;
	public string prop_Str;
}
