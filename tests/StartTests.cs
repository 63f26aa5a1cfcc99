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
		DataVIro7.inst.coinExp.set(100);
		Program.Run("press MainGameUI.onClickHeroButton");
		Program.Run("click buttonCLVUP");
		Assert.Equal("LV 2", Text("heroListContent/textLV"));
		Assert.Equal("97", Text("coinText"));
		Program.Run("press MainGameUI.onClickSoldierButton");
		Program.Run("click buttonCLVUP");
		Assert.Equal(1, DataVIro7.inst.lvMy[0]);
		Assert.Equal("82", Text("coinText"));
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
