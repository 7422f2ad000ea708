using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RolesTests : GameTest
{
	readonly ITestOutputHelper o;
	public RolesTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Scratch()
	{
		Boot();
		var sw = new StringWriter();
		Commands.Run("click MainUI OnMainPlay", sw);
		ShoesUI.Show();
		EngineHost.RunSeconds(1);
		sw.Write(Commands.Screen("ShoesUI"));
		PlayerData.self.AddCoin(20000);
		Commands.Run("click ShoesUI OnButtonUpgrade", sw);
		EngineHost.RunSeconds(2);
		sw.Write(Commands.Screen("ShoesUI"));
		Commands.Run("click ShoesUI OnButtonUpgrade", sw);
		Commands.Run("click ShoesUI OnButtonNextShoes", sw);
		Commands.Run("click ShoesUI OnButtonUnpgradeMax", sw);
		Commands.Run("click ShoesUI OnButtonBuyGift", sw);
		Commands.Run("click ShoesGiftUI OnClickBuy", sw);
		Commands.Run("click ShoesUI OnClose", sw);
		Commands.Run("prefs", sw);
		o.WriteLine(sw.ToString());
	}
}
