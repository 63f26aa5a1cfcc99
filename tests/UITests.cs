/*
 * Drives the top bar, options window and common pop-up the way a player would: each test builds
 * the whole game with TestGame.Play, runs tap and press commands through Program.Run, then reads
 * shown texts back by their path suffix. TestGame.Screen returns null when no shown text ends with
 * the path, which is how closed windows are checked. Some tests set DataVIro81Wrapper.resetTimes
 * and wait a moment so the tutorial no longer holds the buttons. Printed captures standard output,
 * where the game writes the URLs it opens.
 */
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The top bar and the common pop-up, through the game's UI managers in the start's scene.
public class UITests
{
	[Fact]
	public void OptionsInfoShowsTheHerosHpAndAttack()
	{
		TestGame.Play();
		Program.Run("press OptionMana.BUTTON_OptionOpen");
		Program.Run("press OptionMana.BUTTON_Info");
		var hero = Object.FindObjectOfType<MyManager>().getLvMyHeroParame();
		// The window shows the values as L.Tani formats them, so the test formats them the same
		// way instead of comparing raw numbers.
		Assert.Equal(L.Tani(hero.hp), TestGame.Screen("windowInfo/InfoWindow/heroHP"));
		Assert.Equal(L.Tani(hero.atk), TestGame.Screen("windowInfo/InfoWindow/heroATK"));
		Program.Run("press OptionMana.BUTTON_Close");// back to the option page, Info gone
		Assert.Equal(L.gTMP("プライバシーポリシー"), TestGame.Screen("windowOption/labeTMPList11"));
		Assert.Null(TestGame.Screen("windowInfo/InfoWindow/heroHP"));
	}

	[Fact]
	public void TwoButtonPopUpRunsTheActionOfTheButtonPressedAndItsBackKeyTheEscapeOne()
	{
		TestGame.Play();
		var mana = OverloadWindowMana.inst;
		string pressed = "";
		// Each action appends its digit, so pressed records which actions ran and in what order.
		mana.ComMesageButton2_EscapeButton2("Title", "Main", L.gTMP("はい"), "Later", () => pressed += "1", () => pressed += "2");
		Assert.Equal("Main", TestGame.Screen("CommonPopWindow/mainText"));
		Assert.Equal(L.gTMP("はい"), TestGame.Screen("CommonPopWindow/button1TMP"));// a TMP button word goes to the TMP label
		Assert.Equal("Later", TestGame.Screen("button2/buttonText"));// any other to the Text label
		Program.Run("click button2");
		Assert.Equal("2", pressed);
		Assert.False(mana.IsActiveComPopWindow());
		mana.ComMesageButton2_EscapeButton2("Title", "Main", "Yes", "No", () => pressed += "1", () => pressed += "2");
		Program.Run("click button1");
		Assert.Equal("21", pressed);
		mana.ComMesageButton2_EscapeButton2("Title", "Main", "Yes", "No", () => pressed += "1", () => pressed += "2");
		// The back key runs the second, escape action, which makes 212.
		Program.Run("back");
		Assert.Equal("212", pressed);
		Assert.False(mana.IsActiveComPopWindow());
		Assert.Null(TestGame.Screen("GameEndKakuninWindow/setumeiText"));
	}

	[Fact]
	public void TheItemListHasARowForEachKindOfItemOwned()
	{
		TestGame.Play();
		var kakera = Object.FindObjectOfType<KakeraParameMane>();
		kakera.LVUPITEM_GetItemFromItemID(2);
		kakera.LVUPITEM_GetItemFromItemID(5);
		DataVIro81Wrapper.resetTimes = 1;// past the tutorial, which holds the item list and the shop
		Program.Run("wait 0.1");
		Program.Run("press MainGameUI.onClickTounokakeraButton");
		// A local function, so each call reads the list as it is at that moment.
		string[] Rows() => Program.ScreenTexts().Where(t => t.path.EndsWith("itemListContent/textName")).Select(t => t.text).ToArray();
		Assert.Equal(new[] { "con2name 1LV", "con5name 1LV" }, Rows());
		Assert.Contains(Program.ScreenTexts(), t => t.path.EndsWith("itemListContent/textSetumei") && t.text == kakera.GetDataFromIID(5).paraStr);
		kakera.LVUPITEM_GetItemFromItemID(44);
		// The wait lets the open list pick up item 44 as a third row.
		Program.Run("wait 1");
		Assert.Equal(3, Rows().Length);
		Program.Run("press BottomMainListWindowMana.BUTTON_onListSoubiItemHatena");// the list's ?: it closes for the explanation
		Assert.Empty(Rows());
		Assert.Equal(L.g("装備アイテム"), TestGame.Screen("CommonPopWindow/titleText"));
	}

	/// <summary>What the commands print to standard output (the URLs the game opens).</summary>
	static string Printed(params string[] commands)
	{
		var output = new System.IO.StringWriter();
		// The real output is kept so it can be put back once the commands have run.
		var stdout = System.Console.Out;
		System.Console.SetOut(output);
		foreach (var c in commands) Program.Run(c);
		System.Console.SetOut(stdout);
		return output.ToString();
	}

	[Fact]
	public void OptionsCheerTweetOpensItsUrl()
	{
		TestGame.Play();
		Assert.Contains("OpenURL twitter://post?message=", Printed("press OptionMana.BUTTON_OptionOpen", "press OptionMana.BUTTON_Ouen", "press SnsFunc.tweet", "wait 1"));
	}

	[Fact]
	public void TheShopsCheerPageClosesTheWholeOptionsWindow()
	{
		TestGame.Play();
		DataVIro81Wrapper.resetTimes = 1;// past the tutorial, which holds the shop
		Program.Run("wait 0.1");
		Program.Run("press MainGameUI.onClickShopButton");
		Program.Run("press OptionMana.optionOuenFromShop");
		var option = Scene.Get<OptionMana>();
		Assert.True(option.windowOuen.activeInHierarchy);
		Assert.False(Scene.Get<MainGameUI>().shopList.activeInHierarchy);
		Program.Run("press OptionMana.BUTTON_Close");
		// Unlike the first test, Close here hides the backdrop and the whole options window
		// instead of going back to the option page.
		Assert.False(option.optionBack.activeInHierarchy);
		Assert.False(option.windowOption.activeSelf);
	}

	[Fact]
	public void TheReviewRequestOpensAtTheThirdCloseOfTheItemListAndItsYesOpensTheStore()
	{
		TestGame.Play();
		DataVIro81Wrapper.resetTimes = 2;
		DataVIro81.inst.bfo25[0] = 8;// best floor
		Scene.Get<SnsFunc>().SetServerInfo_Rebyu(1);// the launch info: ask from the first start on
		Program.Run("wait 0.1");// the tutorial ends
		var ouen = Scene.Get<OuenWindowC>();
		// Each pass opens and closes the item list; the pop-up stays hidden through the first two
		// closes and only the third opens it.
		for (int i = 0; i < 3; i++)
		{
			Assert.False(ouen.gameObject.activeSelf);
			Program.Run("press MainGameUI.onClickTounokakeraButton");
			Program.Run("press MainGameUI.onClickListClose");
		}
		Assert.True(ouen.win1.activeInHierarchy);
		// The first yes leads on to the review question, whose yes prints the store URL.
		Assert.Contains("OpenURL market://details?id=", Printed("press OuenWindowC.win1YES", "press OuenWindowC.winYES_rebyu"));
	}
}
