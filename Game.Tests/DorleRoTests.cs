using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DorleRo;
using UnityEngine;
using Xunit;

public class DorleRoTests : GameTest
{
	[Fact]
	public void Scratch()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Boot();
		var log = new System.Text.StringBuilder();
		GameObject.Find("SDKLinkUI").SendMessage("onGotPackageListData", "{\"status\":\"1\",\"param\":{\"modules_config\":\"http://modules.example/config.assetbundle\"}}");
		EngineHost.RunSeconds(9.9f);
		log.AppendLine("at 9.9 " + (Commands.Find("CheckModulesUpdate_http://modules.example/config.assetbundle") != null));
		EngineHost.RunSeconds(0.2f);
		log.AppendLine("at 10.1 " + (Commands.Find("CheckModulesUpdate_http://modules.example/config.assetbundle") != null));
		EngineHost.RunFrames(3);
		log.AppendLine("later " + (Commands.Find("CheckModulesUpdate_http://modules.example/config.assetbundle") != null));
		foreach (var kv in EngineHost.Prefs) if (kv.Key.Contains("DorleRo")) log.AppendLine(kv.Key + "=" + kv.Value);
		log.AppendLine("ms " + sw.ElapsedMilliseconds);
		bool? opened = null; int claimable = -1;
		LTTaskExchangeManager.Instance.Intialize(o => opened = o, n => claimable = n);
		Billing.AnswerPaid = true;
		bool? paid = null;
		DorleRoManager.Instance.Inf.StartBuyCharge(17, r => paid = r, null);
		EngineHost.RunFrames(2);
		log.AppendLine("paid " + paid + " total " + DorleRoManager.Instance.Inf.GetTotalPayment() + " claim " + claimable + " dia " + PlayerData.Diamond);
		EngineHost.RunSeconds(0.6f);
		log.AppendLine("claim " + claimable + " times " + DorleRoManager.Instance.Inf.GetChargeIdBuyTimes(17));
		Billing.AnswerPaid = false;
		bool? paid2 = null;
		DorleRoManager.Instance.Inf.StartBuyCoinOrDiamond(2, 3000, r => paid2 = r, null);
		EngineHost.RunFrames(2);
		log.AppendLine("lack active " + UIManager.self.lackCoinDiamond.gameObject.activeInHierarchy + " " + paid2);
		log.Append(Commands.Screen("LackCoinDiamondUI"));
		Commands.Run("click LackCoinDiamondUI OnSure", TextWriter.Null);
		EngineHost.RunFrames(3);
		log.AppendLine("paid2 " + paid2 + " coin " + PlayerData.Coin);
		log.Append(Commands.Screen("SDKLinkUI"));
		log.AppendLine("ms " + sw.ElapsedMilliseconds);
		foreach (var e in EngineHost.Exceptions) log.AppendLine(e.ToString());
		File.WriteAllText("/tmp/G13/scratch.txt", log.ToString());
	}
}
