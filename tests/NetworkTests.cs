using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The game talking to its server, through the start's scene, against the server stand-in on a free loopback port.
public class NetworkTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so each test gets its
	/// own server.
	/// </summary>
	readonly TestGame.Server server = new TestGame.Server();

	public void Dispose() => server.Dispose();

	static string Setumei() => TestGame.Screen("TitlePopWindow/setumeiText");

	[Fact]
	public void TheTitlesBackupThenRestoreBringsTheSavedValuesBack()
	{
		var culture = CultureInfo.CurrentCulture;
		// The backup must still read back 1234.5 where the decimal mark is a comma.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");// a device that writes 1234,5
		try
		{
			TestGame.Start();
			DataVIro81.inst.bfo25[0] = 321;
			DataVIro73.inst.itemLV[1] = 7;
			DataVIro7.inst.coinRuikeiExp.set(1234.5);
			Program.Run("press CloudSaveLoadMana.backupButtonONPHP");
			Program.Run("click b1");// バックアップ
			Program.Run("click b1");// バックアップ (sure)
			Program.Run("wait 2");
			Assert.Equal(L.g("バックアップが完了しました。"), Setumei());
			Program.Run("click c1");

			DataVIro81.inst.bfo25[0] = 1;
			DataVIro73.inst.itemLV[1] = 0;
			DataVIro7.inst.coinRuikeiExp.set(1);
			Program.Run("press CloudSaveLoadMana.backupButtonONPHP");
			Program.Run("click b2");// 復元
			Program.Run("click b1");// 復元 (sure)
			Program.Run("wait 2");
			Program.Run("click b1");// 復元する, after the backup's contents are shown
			Assert.Equal(L.g("復元に成功"), Setumei());
			Assert.Equal(321, DataVIro81Wrapper.bestFloorSum);// the restored run's best floor, which a restore then starts anew
			Assert.Equal(7, DataVIro73.inst.itemLV[1]);
			Assert.Equal(1234.5, DataVIro7.inst.coinRuikeiSumExp.getDouble());// the restored run's coins, which a restore adds to the sum
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void AGooglePlayBackupComesBackOnANewDeviceWithAnEmptySaveFolder()
	{
		// The Google Play backup goes in the server's folder, so the second Start, with its empty
		// save folder, can still reach it.
		Environment.SetEnvironmentVariable("GAME_GOOGLEPLAY_PATH", Path.Combine(server.folder, "googleplay"));
		try
		{
			TestGame.Start();
			DataVIro81.inst.bfo25[0] = 321;
			Program.Run("press CloudSaveLoadMana.backupButtonON");// through Google Play
			Program.Run("wait 1");
			Program.Run("click b1");// バックアップ
			Program.Run("click b1");// バックアップ (sure)
			Program.Run("wait 2");
			Assert.Equal(L.g("バックアップが完了しました。"), Setumei());

			TestGame.Start();// a new device: an empty save folder
			Program.Run("press CloudSaveLoadMana.backupButtonON");
			Program.Run("wait 1");
			Program.Run("click b2");// 復元
			Program.Run("click b1");// 復元 (sure)
			Program.Run("wait 2");
			Program.Run("click b1");// 復元する
			Assert.Equal(L.g("復元に成功"), Setumei());
			Assert.Equal(321, DataVIro81Wrapper.bestFloorSum);
		}
		finally { Environment.SetEnvironmentVariable("GAME_GOOGLEPLAY_PATH", null); }
	}

	[Fact]
	public void WithNewAppSetAloneTheLaunchInfoShowsTheNoticeAndReadsOn()
	{
		// A second server, answering only newApp=1, for this test alone.
		using var launch = new TestGame.Server("newApp=1\n");
		TestGame.Start();
		Assert.Equal(L.g("新作アプリだしました！"), Setumei());
		Assert.True(ES2.Exists("fsHeTi"));// fsRe, read after the notice
	}

	[Fact]
	public void ABetterFloorFromAnotherPlayerMovesTheRankDown()
	{
		TestGame.Play();
		Assert.True(GetMIDMana.inst.IsGet());
		var mana = Scene.Get<TimeRankingMana>();
		mana.lastEndBattleDayID = TRankTool.getDayID(GALBETIATime.getNowTime());
		string zyuni(int z) => L.g("順位") + " : " + L.g("上位[0]%").Replace("[0]", z + "");
		mana.timeRankingNetworkMana.sendFloor_startWWW(200);
		Program.Run("wait 4");
		Assert.Equal(zyuni(1), mana.housyuWindow.zyuniText.text);

		double me = DataVIro81.inst.pto15[2];
		DataVIro81.inst.pto15[2] = me + 1;// another player
		mana.timeRankingNetworkMana.sendFloor_startWWW(300);
		Program.Run("wait 4");
		// Our own id is back before the rank is asked for.
		DataVIro81.inst.pto15[2] = me;
		mana.timeRankingNetworkMana.getRank_LastDayID_startWWW();
		Program.Run("wait 4");
		Assert.Equal(L.g("最上階") + " : 200", mana.housyuWindow.floorText.text);
		// With the other player's 300 above our 200, our place drops from the top 1% to the top
		// 51%.
		Assert.Equal(zyuni(51), mana.housyuWindow.zyuniText.text);
	}

	[Fact]
	public void TheRankingsBestIsTheHighestPlaceOfTheDaysResults()
	{
		TestGame.Play();
		var mana = Scene.Get<TimeRankingMana>();
		int day = TRankTool.getDayID(GALBETIATime.getNowTime());
		// Each call moves on a day and reports the best shown after that day's result.
		string Result(int floor, int rank)// the next day's result, as the server answers it: rank of 100 players
		{
			mana.lastEndBattleDayID = day++;
			mana.resOkDayID = day;
			mana.timeRankingResultMana.rankUPDATE_GetResult(day, floor, 100, rank);
			return mana.housyuWindow.bestText.text;
		}
		string best(int floor, int zyuni) => L.g("ベスト") + " : " + floor + " (" + L.g("上位[0]%").Replace("[0]", zyuni + "") + ")";
		Assert.Equal(best(5, 34), Result(5, 34));// the first result is the best so far
		Assert.Equal(best(9, 1), Result(9, 1));
		// A lower place (50%) does not replace the best of 9 at 1%.
		Assert.Equal(best(9, 1), Result(20, 50));
	}

	[Fact]
	public void AfterANewDungeonsYesTheTenMinuteRankingIsJoinedFromItsSelectWindow()
	{
		TestGame.Play();
		DataVIro81Wrapper.resetTimes = 1;
		DataVIro81.inst.gei[6] = 200;// the best floor of all dungeons: 170 are needed
		Program.Run("press MainParameMana.SkillReset");
		Program.Run("click button1");// はい
		// The time of day in UTC seconds, taken before the join is asked for.
		long time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 86400;
		Program.Run("click button1");// 時間制限バトルに参加しますか: はい
		Program.Run("wait 3");
		if (time > 84600 || time < 300)// from 23:30 to 00:05 UTC the game refuses to join
		{
			Assert.StartsWith(L.g("以下の時間は参加できません"), TestGame.Screen("CommonPopWindow/mainText"));
			Assert.False(Scene.Get<TimeRankingWindow_select>().gameObject.activeSelf);
			return;
		}
		Program.Run("press TimeRankingWindow_select.BUTTON_10min");
		Program.Run("wait 3");
		Assert.True(Scene.Get<TimeRankingMana>().getPlayNowTimeRanking());
		Assert.False(Scene.Get<TimeRankingWindow_select>().gameObject.activeSelf);
		Assert.Equal(2, DataVIro81Wrapper.resetTimes);// the new dungeon began as the window closed
		// After joining, the button is gone, so pressing it throws.
		Assert.Throws<Exception>(() => Program.Run("press TimeRankingWindow_select.BUTTON_10min"));
	}

	[Fact]
	public void TheLoginBonusPaysOnceADayAndOnDayTwoWhatDayOneAnnounced()
	{
		TestGame.Play();
		DataVIro81Wrapper.resetTimes = 1;// past the tutorial, the login bonus is looked for
		string Bonus()
		{
			Program.Run("wait 5");// the check for a new day, soon after the launch, shows the green box
			Program.Run("press LeftTopButtonUIMana.BUTTON_BoxGreen");
			Program.Run("wait 1");
			string text = TestGame.Screen("CommonPopWindow/mainText");
			Program.Run("click button1");
			return text;
		}
		string day1 = Bonus();
		Assert.StartsWith("  <sprite=\"GALBETIAEmoji\" index=4>x8 ", day1);
		Assert.Contains("index=4>x10", day1);// tomorrow's
		// Day one paid 8 crystals.
		Assert.Equal(8, DataVIro81Wrapper.crystalBfo25);
		// On the same day there is no green box, so pressing it throws.
		Assert.Throws<Exception>(() => Bonus());// the same day: no box
		DataVIro81.inst.pto15[14] -= 1;// the last day a day back, at the next launch
		Program.Run("quit");
		TestGame.Play(Application.persistentDataPath);
		Assert.StartsWith("  <sprite=\"GALBETIAEmoji\" index=4>x10 ", Bonus());
		// Day two paid the 10 that day one announced: 8 + 10 = 18.
		Assert.Equal(18, DataVIro81Wrapper.crystalBfo25);
		DataVIro81.inst.pto15[14] -= 1;
		DataVIro81.inst.pto15[15] = 30;// the thirtieth day's bonus, not the tenth's
		Program.Run("quit");
		TestGame.Play(Application.persistentDataPath);
		Assert.StartsWith("  <sprite=\"GALBETIAEmoji\" index=4>x20 ", Bonus());
	}

	[Fact]
	public void HoursAwayGiveACoinBonusAtLaunchPaidOnItsButton()
	{
		TestGame.Play();
		DataVIro81Wrapper.bestFloor = 10;
		Program.Run("wait 5");
		Program.Run("quit");
		// The last time is edited in the save itself, between the quit and the next launch.
		var pto15 = ES2.Load<double[]>("viroD81?tag=pto15");
		pto15[9] -= 3 * 3600;// the last time three hours back
		ES2.Save(pto15, "viroD81?tag=pto15");
		TestGame.Play(Application.persistentDataPath);
		string text = TestGame.Screen("CommonPopWindow/mainText");
		double coins = DataVIro7.inst.coinExp.getDouble();
		Program.Run("click button1");
		// The text shows the coins gained, rounded down.
		Assert.Equal(L.g("[0]コインを獲得しました！").Replace("[0]", L.Tani(Math.Floor(DataVIro7.inst.coinExp.getDouble() - coins))), text);
	}

	[Fact]
	public void TheIdleBonusKeptAtALaunchWithoutTheNetworkIsPaidFromItsButton()
	{
		TestGame.Play();
		DataVIro81Wrapper.bestFloor = 10;
		DataVIro81.inst.kidouBonusCoin.set(500);// as a launch without the network keeps it
		Program.Run("wait 5");
		Program.Run("quit");
		TestGame.Play(Application.persistentDataPath);// the next launch shows its icon
		double coins = DataVIro7.inst.coinExp.getDouble();
		Program.Run("press LeftTopButtonUIMana.BUTTON_HoutiKidouBonus");
		Program.Run("wait 1");
		Assert.Equal(L.g("[0]コインを獲得しました！").Replace("[0]", "500"), TestGame.Screen("CommonPopWindow/mainText"));
		Program.Run("click button1");
		Assert.Equal(coins + 500, DataVIro7.inst.coinExp.getDouble());
	}

	[Fact]
	public void ThePlayerDataTheServerKeepsCarriesTheSavesValues()
	{
		TestGame.Play();
		DataVIro81Wrapper.bestFloor = 27;
		DataVIro81.inst.pto15[4] = 3600;// play time
		Program.Run("wait 12");
		string sent = File.ReadAllText(Path.Combine(server.folder, "PlayerDataAndPlayer_Write.txt"));
		Assert.Contains("s_BestFloor=27&", sent);
		// The 3600 s of play time plus the seconds waited, so 36xx.
		Assert.Matches("s_PlayTime=36[0-9][0-9]&", sent);
	}

	[Fact]
	public void ABugReportTypedInTheOptionsArrivesWithTheZippedSave()
	{
		TestGame.Play();
		Program.Run("press OptionMana.BUTTON_OptionOpen");
		Program.Run("press OptionMana.BUTTON_Houkoku");
		Program.Run("press HuguaiHoukokuNet.sousin");// an empty text is refused
		Assert.Null(TestGame.Screen("HuguaiHoukokuNet/result"));
		Program.Run("type inputField The tower stops at floor 12.");
		Program.Run("press HuguaiHoukokuNet.sousin");
		Program.Run("wait 1");
		Assert.Equal(L.g("報告あり"), TestGame.Screen("HuguaiHoukokuNet/result"));
		string mail = Path.Combine(server.folder, "mail");
		Assert.Contains("The tower stops at floor 12.", File.ReadAllText(Path.Combine(mail, "1.txt")));
		using var zip = System.IO.Compression.ZipFile.OpenRead(Path.Combine(mail, "1.zip"));
		Assert.Contains(zip.Entries, e => e.Name.StartsWith("viroD81"));
		Assert.Throws<Exception>(() => Program.Run("press HuguaiHoukokuNet.sousin"));// the sent report's button is off
	}

	[Fact]
	public void WithTheServerDownARequestAnswersNullAndTheGameAsksForTheNetwork()
	{
		// The server is down before the game starts, so every request fails.
		server.Dispose();
		TestGame.Start();
		var re = new ReWWW(TTKURL.url_Info181, 2);
		bool answered = false;
		Dictionary<string, string> got = new Dictionary<string, string>();
		re.POST(d => { answered = true; got = d; }, 2);
		Program.Run("wait 1");
		// Still waiting after 1 s.
		Assert.True(re.IsNow() && !answered);
		Program.Run("wait 2.5");
		// By 3.5 s the request has given up and answered with null.
		Assert.True(answered);
		Assert.Null(got);

		Program.Run("press CloudSaveLoadMana.backupButtonON");
		Program.Run("wait 0.2");
		Assert.Equal(L.g("インターネットに接続して"), Setumei());
	}
}
