using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The jobs a player runs from the start, through the start's own scene and commands.
public class StartTests
{
	static string Text(string path) => TestGame.Screen(path);

	static double Number(string path) => double.Parse(Text(path));

	[Fact]
	public void TitleShowsInTheSystemsLanguageAndAPickedLanguageIsThereAtTheNextStart()
	{
		Application.systemLanguage = SystemLanguage.Korean;
		TestGame.Start();
		Assert.Equal("START", Text("loadCanvas/startText"));
		Assert.Equal(4, L.getContry());
		Program.Run("press FisrtStartSceenCamera.langeChButtonOn");
		Assert.NotNull(Text("TitleLangeChWindow/langSelectWindowTitle"));
		Program.Run("press FisrtStartSceenCamera.langSelectButtonOn 1");
		Assert.Null(Text("TitleLangeChWindow/langSelectWindowTitle"));
		Assert.Equal(1, L.getContry());
		Program.Run("wait 3");
		TestGame.Start(Application.persistentDataPath);
		Assert.Equal(1, L.getContry());
		Application.systemLanguage = SystemLanguage.Japanese;
	}

	[Fact]
	public void ATapOnTheTitleStartsTheGameAndATapOnAFloorSummonsAHero()
	{
		TestGame.Start();
		Program.Run("tap");
		Program.Run("wait 1");
		Assert.Null(Text("loadCanvas/startText"));
		Assert.Equal("0/1", Text("TopInfoUITextMana/heroText"));
		Program.Run("tap 360 600");
		Assert.Equal("1/1", Text("TopInfoUITextMana/heroText"));
	}

	[Fact]
	public void HeroesBeatEnemiesForCoinsAndClimb()
	{
		TestGame.Play(speed: 1f);
		double best = Number("bestFloorText");
		for (int i = 0; i < 3; i++)
		{
			Program.Run("tap 360 600");
			Program.Run("wait 10");
		}
		Assert.True(Number("coinText") > 0);
		Assert.True(Number("bestFloorText") > best);
	}

	[Fact]
	public void HeroAndSoldierLevelUpFromTheirListsAndSoldiersSpawn()
	{
		TestGame.Play();
		var parame = Scene.Get<ParameMane>();
		Assert.False(parame.soldierBikkuriyouKakunin());// the soldier list's "!": no soldier to hire for 0 coins
		DataVIro7.inst.coinExp.set(100);
		Assert.True(parame.soldierBikkuriyouKakunin());
		Program.Run("press MainGameUI.onClickHeroButton");
		Program.Run("click buttonCLVUP");
		Assert.Equal("LV 2", Text("heroListContent/textLV"));
		Assert.Equal("97", Text("coinText"));
		Assert.Throws<System.Exception>(() => Program.Run("click buttonCLVUP10"));// the +10 shows only in the direct level-up type
		Program.Run("press MainGameUI.onClickSoldierButton");
		Program.Run("click buttonCLVUP");
		Assert.Equal(1, DataVIro7.inst.lvMy[0]);
		Assert.Equal("82", Text("coinText"));
		Assert.Equal("0/1", Text("heroText"));// a click on a list's button is no tap on the tower
		Program.Run("press MainGameUI.onClickListClose");
		Program.Run("wait 6");
		Assert.True(Number("soldierText") > 0);
	}

	[Fact]
	public void QuitSavesAndTheNextStartResumesFloorAndCoins()
	{
		TestGame.Play(speed: 1f);
		Program.Run("tap 360 600");
		Program.Run("wait 12");
		string best = Text("bestFloorText");
		double coins = Number("coinText");
		Assert.NotEqual("1", best);
		Program.Run("quit");
		TestGame.Play(Application.persistentDataPath);
		Assert.Equal(best, Text("bestFloorText"));
		Assert.True(Number("coinText") >= coins);
	}

	[Fact]
	public void TheAutoSealIsKeptAfterARestart()
	{
		TestGame.Play();
		DataVIro81.inst.bfo25[0] = 30;// best floor
		Program.Run("press WindowUIMana.onZitouHuinOption");
		Scene.Get<AutoHuinOpWindow>().slider.value = -10;// ten floors below the best sealed
		Program.Run("press AutoHuinOpWindow.BUTTON_Close");
		Program.Run("wait 5");
		Program.Run("quit");
		TestGame.Play(Application.persistentDataPath);
		Assert.Equal("20", Text("huinText"));
		Program.Run("tap 360 300");
		Assert.Equal("0/1", Text("heroText"));
	}

	[Fact]
	public void OptionsBgmSeAndTheLevelUpButtonTypeAreKeptAcrossARestart()
	{
		TestGame.Play();
		Program.Run("press OptionMana.BUTTON_OptionOpen");
		Program.Run("press OptionMana.BUTTON_BGM");
		Program.Run("press OptionMana.BUTTON_SE");
		Program.Run("press OptionMana.BUTTON_SE");
		Program.Run("press OptionMana.BUTTON_LVUPButtonTypeCH");
		Program.Run("press OptionMana.BUTTON_Close");
		Program.Run("wait 5");
		Program.Run("quit");
		TestGame.Play(Application.persistentDataPath);
		var option = Scene.Get<OptionMana>();
		Program.Run("press OptionMana.BUTTON_OptionOpen");
		Assert.Equal(0f, option.bgmBar.transform.localScale.x);// 6, then 0 after a press
		Assert.Equal(2f / 6f, option.seBar.transform.localScale.x, 5);// 6, then 0 and 2 after two presses
		Assert.EndsWith("[" + L.gTMP("ダイレクト") + "]", option.lvupButtonText.text);
	}

	[Fact]
	public void TheTutorialFollowsThePlayerFromTheWelcomeToTheFirstSoldier()
	{
		TestGame.Play();
		var floors = Scene.Get<EnemyFloorManager>();
		string Step() => Text("TutorialManager/objText");
		Assert.Contains(L.gTMP("勇者の塔"), Step());
		floors.deadEnemyAndNotDeadMy(0, floors.GetEnemyA(0).Length - 1);// the first floor's boss
		Program.Run("wait 0.2");
		Assert.Equal(L.gTMP("勇者をレベルアップしよう！"), Step());
		DataVIro7.inst.coinExp.set(100);
		Program.Run("press MainGameUI.onClickHeroButton");
		Program.Run("click buttonCLVUP");
		Assert.Equal(L.gTMP("兵士を獲得しよう！"), Step());
		Program.Run("press MainGameUI.onClickSoldierButton");
		Program.Run("click buttonCLVUP");
		for (int f = 1; f < 4; f++) floors.deadEnemyAndNotDeadMy(f, floors.GetEnemyA(f).Length - 1);
		Program.Run("wait 0.2");
		Assert.Null(Step());
	}

	[Fact]
	public void DragsMoveTheViewAndADoubleTapAboveTheTopBarJumpsToTheTopFloor()
	{
		TestGame.Play();
		Object.FindObjectOfType<EnemyFloorManager>().myKaidanOn(10);
		DataVIro81Wrapper.bestFloor = 12;
		var cam = Scene.Get<GameCamera>().transform;
		Program.Run("drag 600 1000 600 400");// the tower down, beside it: the view climbs
		Assert.True(cam.position.y > 600);
		Program.Run("drag 600 400 600 1000");
		Program.Run("wait 2");
		Assert.Equal(GameCamera.cameraYMin, cam.position.y);
		Program.Run("tap 600 1200");
		Program.Run("tap 600 1200");
		Program.Run("wait 3");
		Assert.Equal(12 * 128, cam.position.y);
		Program.Run("tap 360 600");// a hero on the floor under the tap, the top one
		Assert.Equal(11, (int)(Object.FindObjectOfType<My>().transform.position.y / 128));
	}

	[Fact]
	public void TheBackKeyWithNothingOpenAsksWhetherToQuit()
	{
		TestGame.Play();
		Program.Run("back");
		Assert.NotNull(Text("GameEndKakuninWindow/setumeiText"));
		Program.Run("back");
		Assert.Null(Text("GameEndKakuninWindow/setumeiText"));
	}
}
