using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The top bar and the common pop-up, through the game's UI managers in the start's scene.
public class UITests
{
	[Fact]
	public void TopBarShowsTheNumbersSet()
	{
		TestGame.Play();
		var bar = Object.FindObjectOfType<TopInfoUITextMana>();
		var coin = new BigDoubleGALBETIA(123456);
		bar.SetCoin(coin);
		bar.SetHeroTimes(2, 5);
		bar.SetSoldierTimes(31);
		bar.SetBestFloor(120);
		bar.SetHuinTimes(15);
		Assert.Equal(L.Tani(coin), TestGame.Screen("coinText"));
		Assert.Equal("2/5", TestGame.Screen("heroText"));
		Assert.Equal("31", TestGame.Screen("soldierText"));
		Assert.Equal("120", TestGame.Screen("bestFloorText"));
		Assert.Equal("15", TestGame.Screen("huinText"));
		Assert.Equal(120, bar.GetVisibleTextBestFloor());
		Assert.Equal(15, bar.GetVisibleTextHuinTimes());
	}

	[Fact]
	public void OptionsInfoShowsTheHerosHpAndAttack()
	{
		TestGame.Play();
		Program.Run("press OptionMana.BUTTON_OptionOpen");
		Program.Run("press OptionMana.BUTTON_Info");
		var hero = Object.FindObjectOfType<MyManager>().getLvMyHeroParame();
		Assert.Equal(L.Tani(hero.hp), TestGame.Screen("windowInfo/InfoWindow/heroHP"));
		Assert.Equal(L.Tani(hero.atk), TestGame.Screen("windowInfo/InfoWindow/heroATK"));
	}

	[Fact]
	public void TwoButtonPopUpRunsTheActionOfTheButtonPressedAndItsBackKeyTheEscapeOne()
	{
		TestGame.Play();
		var mana = OverloadWindowMana.inst;
		string pressed = "";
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
		Program.Run("back");
		Assert.Equal("212", pressed);
		Assert.False(mana.IsActiveComPopWindow());
		Assert.Null(TestGame.Screen("GameEndKakuninWindow/setumeiText"));
	}
}
