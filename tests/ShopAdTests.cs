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
		Object.FindObjectOfType<WindowUIMana>().dougaWindowStart();// the tap on the cloud box
		Program.Run("press DougaAdKakuninWindow.BUTTON_Show");
		Assert.True(DataVIro81Wrapper.crystalBfo25 > crystals);
		Assert.Equal(L.g("クリスタル獲得！"), TestGame.Screen("CommonPopWindow/titleText"));
	}

	[Fact]
	public void TheUltimateCoinsForTenCrystalsPayTheCoinsTheirRowNames()
	{
		TestGame.Play();
		DataVIro81Wrapper.crystalBfo25 = 9;
		DataVIro81Wrapper.resetTimes = 1;// past the tutorial, which holds the shop
		Program.Run("wait 0.1");
		Program.Run("press MainGameUI.onClickShopButton");
		string row = TestGame.Screen("shopListContent/textSetumei");// the first row's: the ultimate coins
		double coins = DataVIro7.inst.coinExp.getDouble();
		Program.Run("click shopListContent/buttonCLVUP");
		Assert.Equal(coins, DataVIro7.inst.coinExp.getDouble());
		Assert.Equal(9, DataVIro81Wrapper.crystalBfo25);
		DataVIro81Wrapper.crystalBfo25 = 10;
		Program.Run("click shopListContent/buttonCLVUP");
		Assert.Equal(0, DataVIro81Wrapper.crystalBfo25);
		Assert.Equal(row, L.Tani(DataVIro7.inst.coinExp.getDouble() - coins) + L.g("のコインを獲得する"));
		DataVIro81Wrapper.crystalBfo25 = 20;// twice more at once: the coins that fly stop at the effect's limit
		Program.Run("click shopListContent/buttonCLVUP");
		Program.Run("click shopListContent/buttonCLVUP");
		Assert.InRange(PoolObjMana<GetCoin>.GetPoolCount(), 1, 35);
	}

	[Fact]
	public void TheSessionsFirstCloudBoxFloatsInAndATapOnItOpensTheVideoWindow()
	{
		TestGame.Play();
		Program.Run("wait 185");
		var box = Scene.Get<KumoTakarabako>();
		Assert.True(box.gameObject.activeInHierarchy && box.sp.enabled);
		var p = GameCamera.inst.gameCamera.WorldToScreenPoint(box.transform.position);
		Program.Run($"tap {p.x} {p.y}");
		Assert.True(Scene.Get<DougaAdKakuninWindow>().gameObject.activeInHierarchy);
	}

	static void BuyFireSword()
	{
		Program.Run("press MainGameUI.onClickShopButton");
		Program.Run("wait 5");// the open shop shows its prices, and lets a purchase start 4 seconds after the last
		var shop = Object.FindObjectOfType<ListShopContentMane>();
		int listID = Enumerable.Range(0, 6).First(i => shop.uiScrollC.getContentIDFromListID(i) == 3);// the first fire sword pack
		Assert.DoesNotContain(PlayerLoop.AllObjects(), g => g.activeInHierarchy && g.name == "buttonCKounyu2");// the game offers no real-money button
		shop.buttonClick2(listID);
		Program.Run("wait 3");
		Assert.Equal("$0.99", TestGame.Screen("CommonPopWindow/button1/buttonText").Trim());// the store's price: the purchase goes on to Buy
		Program.Run("click button1");
		Program.Run("wait 1");
	}

	[Fact]
	public void TheRealMoneyButtonGrantsNothingUnpaidAndThePackOnceAPurchaseCompletes()
	{
		TestGame.Play();
		DataVIro81Wrapper.resetTimes = 1;// past the tutorial, which holds the shop
		Program.Run("wait 0.1");
		int crystals = DataVIro81Wrapper.crystalBfo25;
		BuyFireSword();// Buy answers unpaid
		Assert.DoesNotContain(46, DataVIro73.inst.itemID);
		Assert.Equal(crystals, DataVIro81Wrapper.crystalBfo25);
		UnityIAP_Mediator.inst.CompletePurchasesForTest();
		BuyFireSword();
		Assert.Contains(46, DataVIro73.inst.itemID);
	}
}
