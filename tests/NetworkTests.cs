using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game talking to its server: through the game's own classes, against the server stand-in on a free loopback port.
public class NetworkTests : IDisposable
{
	readonly string oldServer = Environment.GetEnvironmentVariable("GAME_SERVER");
	readonly string saveDir, serverDir;
	readonly GameServer server;

	public NetworkTests()
	{
		saveDir = TestGame.Fresh();
		serverDir = saveDir + "-server";
		server = new GameServer(serverDir);
		int port = FreePort();
		server.Start(port);
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		DebugMana.inst = TestGame.Make<DebugMana>();
		TestGame.Make<WWWMana>();
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", oldServer);
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The window's UI fields (objects, texts, buttons) get child objects carrying them, as in the scene.
	static T Wire<T>(T c) where T : Component
	{
		for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null
					&& (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType.BaseType != typeof(MonoBehaviour)))
				{
					var go = new GameObject(f.Name);
					go.transform.SetParent(c.transform, false);
					f.SetValue(c, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(RectTransform) ? go.transform : Wire(go.AddComponent(f.FieldType)));
				}
		return c;
	}

	// A component on an object that stays inactive: it only answers the calls made to it.
	static T Idle<T>() where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static string Setumei(TitlePopWindow w) => ((Text)typeof(TitlePopWindow).GetField("setumeiText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).text;

	static void Frames(float seconds) => PlayerLoop.Run(seconds, 0.1f);

	[Fact]
	public void CloudBackupThenRestoreBringsTheSavedValuesBack()
	{
		var cloud = Idle<CloudSaveLoadMana>();
		var go = cloud.gameObject;
		cloud.dataStrSaveLoad = go.AddComponent<DataStrSaveLoad>();
		cloud.savePHPC = go.AddComponent<SavePHP>();
		cloud.loadPHPC = go.AddComponent<LoadPHP>();
		cloud.savePHPC.cloudSaveLoadMana = cloud.loadPHPC.cloudSaveLoadMana = cloud;
		cloud.cloudSaveLoadViewMana = Wire(go.AddComponent<CloudSaveLoadViewMana>());
		cloud.titlePopWindow = cloud.cloudSaveLoadViewMana.titlePopWindow = Wire(TestGame.Make<TitlePopWindow>());

		DataVIro13.inst.dataLoad_dataRefactoring();
		TestGame.Make<DataVIro81Wrapper>().dataLoad_dataRefactoring();
		DataVIro81.inst.bfo25 = new[] { 321, 40 };
		DataVIro73.inst.itemLV = new[] { 0, 7, 0 };
		cloud.savePHP(cloud.dataStrSaveLoad.hozon());
		Frames(0.3f);
		Assert.Equal(L.g("バックアップが完了しました。"), Setumei(cloud.titlePopWindow));

		DataVIro81.inst.bfo25 = new[] { 1, 1 };
		DataVIro73.inst.itemLV = new int[3];
		cloud.loadPHPC.loadFunc(2, 3, 4, data => cloud.dataStrSaveLoad.hukugen(cloud.dataStrSaveLoad.kaitou(data)));
		Frames(0.3f);
		Assert.Equal(new[] { 321, 40 }, DataVIro81.inst.bfo25);
		Assert.Equal(new[] { 0, 7, 0 }, DataVIro73.inst.itemLV);
	}

	[Fact]
	public void ABetterFloorFromAnotherPlayerMovesTheRankDown()
	{
		TestGame.Make<DataVIro81Wrapper>().dataLoad_dataRefactoring();
		var mid = TestGame.Make<GetMIDMana>();
		mid.GetMID();
		Frames(0.3f);
		Assert.True(mid.IsGet());
		TestGame.Make<ServerPlayer181>().enabled = false;
		Wire(TestGame.Make<AllLoadingScreen>()).awakeInit();
		var mana = TestGame.Make<TimeRankingMana>();
		mana.timeRankingNetworkMana = TestGame.Make<TimeRankingNetworkMana>();
		mana.timeRankingResultMana = TestGame.Make<TimeRankingResultMana>();
		mana.housyuWindow = Wire(TestGame.Make<TimeRankingWindow_housyu>());
		mana.timeRankingNetworkMana.mana = mana.timeRankingResultMana.mana = mana.housyuWindow.mana = mana;
		Frames(0.1f);
		mana.lastEndBattleDayID = TRankTool.getDayID(GALBETIATime.getNowTime());

		string zyuni(int z) => L.g("順位") + " : " + L.g("上位[0]%").Replace("[0]", z + "");
		mana.timeRankingNetworkMana.sendFloor_startWWW(200);
		Frames(4f);
		Assert.Equal(zyuni(1), mana.housyuWindow.zyuniText.text);

		double me = DataVIro81.inst.pto15[2];
		DataVIro81.inst.pto15[2] = me + 1;
		mana.timeRankingNetworkMana.sendFloor_startWWW(300);
		Frames(4f);
		DataVIro81.inst.pto15[2] = me;
		mana.timeRankingNetworkMana.getRank_LastDayID_startWWW();
		Frames(4f);
		Assert.Equal(L.g("最上階") + " : 200", mana.housyuWindow.floorText.text);
		Assert.Equal(zyuni(51), mana.housyuWindow.zyuniText.text);
	}

	[Fact]
	public void ABugReportArrivesWithTheZippedSave()
	{
		TestGame.Make<L>().chengLang(1);
		DataVIro13.inst.dataLoad_dataRefactoring();
		TestGame.Make<DataVIro81Wrapper>().dataLoad_dataRefactoring();
		new VerasionMana().dataSyori();
		TestGame.Make<GetMIDMana>();
		var net = Wire(Idle<HuguaiHoukokuNet>());
		net.mainC = Idle<MainGame>();
		net.mainC.mainParaMana = Idle<MainParameMana>();
		DataVIro81.inst.SAVE();
		net.inputField.text = "The tower stops at floor 12.";
		net.sousin();
		Frames(0.3f);
		Assert.Equal(L.g("報告あり"), net.result.text);
		string mail = Path.Combine(serverDir, "mail");
		Assert.Contains("The tower stops at floor 12.", File.ReadAllText(Path.Combine(mail, "1.txt")));
		using var zip = System.IO.Compression.ZipFile.OpenRead(Path.Combine(mail, "1.zip"));
		Assert.Contains(zip.Entries, e => e.Name.StartsWith("viroD81"));
	}

	[Fact]
	public void WithTheServerDownARequestAnswersNullAndTheGameAsksForTheNetwork()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + FreePort());
		var re = new ReWWW(TTKURL.url_Info181, 2);
		bool answered = false;
		Dictionary<string, string> got = new Dictionary<string, string>();
		re.POST(d => { answered = true; got = d; }, 2);
		Frames(1f);
		Assert.True(re.IsNow() && !answered);
		Frames(2.5f);
		Assert.True(answered);
		Assert.Null(got);

		TestGame.Make<GetTIME>();
		AudioMana.inst = Idle<AudioMana>();
		AudioMana.inst.sound = AudioMana.inst.gameObject.AddComponent<AudioSource>();
		var cloud = Idle<CloudSaveLoadMana>();
		cloud.saveDataVIroMana = Idle<SaveDataVIroMana>();
		cloud.saveDataVIroMana.itemHikitugiInit = true;
		cloud.titlePopWindow = Wire(TestGame.Make<TitlePopWindow>());
		cloud.titlePopWindow.gameObject.SetActive(false);
		cloud.backupButtonON();
		Frames(0.2f);
		Assert.True(cloud.titlePopWindow.gameObject.activeSelf);
		Assert.Equal(L.g("インターネットに接続して"), Setumei(cloud.titlePopWindow));
	}
}
