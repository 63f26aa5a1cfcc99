using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The top bar and the common pop-up, through the game's UI managers.
public class UITests
{
	private static T Child<T>(GameObject parent) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	[Fact]
	public void TopBarShowsTheNumbersSet()
	{
		TestGame.Fresh();
		var bar = TestGame.Make<TopInfoUITextMana>();
		bar.coinText = Child<TextMeshProUGUI>(bar.gameObject);
		bar.heroText = Child<TextMeshProUGUI>(bar.gameObject);
		bar.soldierText = Child<TextMeshProUGUI>(bar.gameObject);
		bar.bestFloorText = Child<TextMeshProUGUI>(bar.gameObject);
		bar.huinText = Child<TextMeshProUGUI>(bar.gameObject);

		var coin = new BigDoubleGALBETIA(123456);
		bar.SetCoin(coin);
		bar.SetHeroTimes(2, 5);
		bar.SetSoldierTimes(31);
		bar.SetBestFloor(120);
		bar.SetHuinTimes(15);

		Assert.Equal(L.Tani(coin), bar.coinText.text);
		Assert.Equal("2/5", bar.heroText.text);
		Assert.Equal("31", bar.soldierText.text);
		Assert.Equal("120", bar.bestFloorText.text);
		Assert.Equal("15", bar.huinText.text);
		Assert.Equal(120, bar.GetVisibleTextBestFloor());
		Assert.Equal(15, bar.GetVisibleTextHuinTimes());
	}

	// The back key of the pop-up (the escape button) needs AndroidEscapeFunc, another issue's class.
	[Fact]
	public void TwoButtonPopUpRunsTheActionOfTheButtonPressed()
	{
		TestGame.Fresh();
		TestGame.Make<AudioMana>().sound = TestGame.Make<AudioSource>();
		TestGame.Make<IcoGraMana>();
		var mana = TestGame.Make<OverloadWindowMana>();
		var win = new GameObject("CommonPopWindow").AddComponent<CommonPopWindow>();
		win.gameObject.SetActive(false);
		win.windowTF = (RectTransform)win.transform;
		win.icoImage = Child<Image>(win.gameObject);
		win.titleText = Child<Text>(win.gameObject);
		win.mainText = Child<TextMeshProUGUI>(win.gameObject);
		win.button1TMP = Child<TextMeshProUGUI>(win.gameObject);
		win.button2TMP = Child<TextMeshProUGUI>(win.gameObject);
		foreach (var b in new[] { win.button1 = Child<ButtonW>(win.gameObject), win.button2 = Child<ButtonW>(win.gameObject), win.close = Child<ButtonW>(win.gameObject) })
		{
			b.image = Child<Image>(b.gameObject);
			b.buttonText = Child<Text>(b.gameObject);
		}
		mana.comPopWindow = win;

		string pressed = "";
		var shown = mana.ComMesageButton2_EscapeButton2("Title", "Main", L.gTMP("はい"), "Later", () => pressed += "1", () => pressed += "2");
		Assert.Same(win, shown);
		Assert.True(mana.IsActiveComPopWindow());
		Assert.Equal("Title", win.titleText.text);
		Assert.Equal("Main", win.mainText.text);
		Assert.Equal(L.gTMP("はい"), win.button1TMP.text); // a TMP button word goes to the TMP label
		Assert.Equal("Later", win.button2.buttonText.text); // any other to the Text label
		Assert.True(win.button2.gameObject.activeSelf);

		win.BUTTON_button2();
		Assert.Equal("2", pressed);
		Assert.False(mana.IsActiveComPopWindow());

		mana.ComMesageButton2_EscapeButton2("Title", "Main", "Yes", "No", () => pressed += "1", () => pressed += "2");
		win.BUTTON_button1();
		Assert.Equal("21", pressed);
		Assert.False(mana.IsActiveComPopWindow());
	}
}
