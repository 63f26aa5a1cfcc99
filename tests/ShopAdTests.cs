using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The cloud box's video and the shop's real-money fire swords, through the ad and billing doors.
public class ShopAdTests : IDisposable
{
	readonly TestGame.Server server = new TestGame.Server();

	public void Dispose() => server.Dispose();

	[Fact]
	public void AVideoWatchedFromTheCloudBoxPaysCrystals()
	{
		TestGame.Play();
		int crystals = DataVIro81Wrapper.crystalBfo25;
		Program.Run("press WindowUIMana.dougaWindowStart");// the tap on the cloud box
		Program.Run("press DougaAdKakuninWindow.BUTTON_Show");
		Assert.True(DataVIro81Wrapper.crystalBfo25 > crystals);
		Assert.Equal(L.g("クリスタル獲得！"), TestGame.Screen("CommonPopWindow/titleText"));
	}

	static void BuyFireSword()
	{
		Program.Run("press MainGameUI.onClickShopButton");
		Program.Run("wait 5");// the open shop shows its prices, and lets a purchase start 4 seconds after the last
		var rows = Object.FindObjectOfType<ListShopContentMane>().uiScrollC;
		int listID = Enumerable.Range(0, 6).First(i => rows.getContentIDFromListID(i) == 3);// the first fire sword pack
		Input.Click(PlayerLoop.AllObjects().First(g => g.activeInHierarchy && g.name == "buttonCKounyu2" && g.GetComponent<ButtonScriptUpDownClick>().buttonId == listID));
		Program.Run("wait 3");
		Assert.Equal("$0.99", TestGame.Screen("CommonPopWindow/button1/buttonText").Trim());// the store's price: the purchase goes on to Buy
		Program.Run("click button1");
		Program.Run("wait 1");
	}

	[Fact]
	public void TheRealMoneyButtonGrantsNothingUnpaidAndThePackOnceAPurchaseCompletes()
	{
		TestGame.Play();
		int crystals = DataVIro81Wrapper.crystalBfo25;
		BuyFireSword();// Buy answers unpaid
		Assert.DoesNotContain(46, DataVIro73.inst.itemID);
		Assert.Equal(crystals, DataVIro81Wrapper.crystalBfo25);
		UnityIAP_Mediator.inst.CompletePurchasesForTest();
		BuyFireSword();
		Assert.Contains(46, DataVIro73.inst.itemID);
	}
}
