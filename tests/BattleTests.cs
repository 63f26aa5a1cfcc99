using System;
using TMPro;
using UnityEngine;
using Xunit;

// The battle's rules: coins by floor, kills, bosses opening floors, skill timers, the quest window.
public class BattleTests
{
	/// <summary>A fresh save with the slots the managers read.</summary>
	static void Saves()
	{
		TestGame.Fresh();
		DataVIro81Wrapper.inst = TestGame.Make<DataVIro81Wrapper>();
		DataVIro81.inst.gei = new double[32];
		DataVIro81.inst.bfo25 = new int[25];
		DataVIro81.inst.pto15 = new double[20];
		DataVIro7.inst.keO12 = new double[12];
		DataVIro7.inst.coinExp.set(0);
		DataVIro13.inst.enemyDropItemInfo = new int[EnemyFloorManager.floorMaxTimes];
		TestGame.Make<AudioMana>().sound = new GameObject().AddComponent<AudioSource>();
	}

	/// <summary>The floor manager with a 1300-row floor table: coins 1.1^floor, 1 to 5 enemies a floor.</summary>
	static EnemyFloorManager Floors()
	{
		Saves();
		var scene = new GameObject("scene");
		scene.SetActive(false);
		var main = scene.AddComponent<MainGame>();
		var floors = main.enemyFloorMana = scene.AddComponent<EnemyFloorManager>();
		floors.mainC = main;
		main.mainParaMana = floors.mainParaMana = scene.AddComponent<MainParameMana>();
		floors.floorMana = scene.AddComponent<FloorMana>();
		var ui = floors.mainParaMana.mainGaUIC = scene.AddComponent<MainGameUI>();
		ui.mainC = main;
		ui.mainList = new GameObject("mainList");
		ui.listHeroContentMane = scene.AddComponent<ListHeroContentMane>();
		ui.listSoldierContentMana = scene.AddComponent<ListSoldierContentMane>();
		ui._TopInfoUIMana = scene.AddComponent<TopInfoUIMana>();
		ui._TopInfoUIMana.topInfoUITextMana = scene.AddComponent<TopInfoUITextMana>();
		floors.dataFloor = ScriptableObject.CreateInstance<DataFloor>();
		for (int i = 0; i < 1300; i++)
			floors.dataFloor.param.Add(new DataFloor.Param { EnemyTimes = 1 + i % 5, BaseHP = 2 * Math.Pow(1.15, i), BaseATK = Math.Pow(1.15, i), BaseCoin = Math.Pow(1.1, i), BaseHpSc = 1, BaseAtkSc = 1 });
		scene.SetActive(true);// Awake only: the test calls the managers itself
		scene.SetActive(false);
		floors.firstInit();
		floors.firstInit2();
		floors.activeFloorMax = 1;
		return floors;
	}

	static ZikkouSkillManager Skills(MainGame main)
	{
		var skills = TestGame.Make<ZikkouSkillManager>();
		skills.mainC = main;
		skills.skillTimeText = new TextMeshProUGUI[4];
		for (int i = 0; i < 4; i++) skills.skillTimeText[i] = new GameObject().AddComponent<TextMeshProUGUI>();
		return skills;
	}

	[Fact]
	public void CoinsFollowTheFloorTableAndGrowPastItsEnd()
	{
		var floors = Floors();
		Assert.Equal(Math.Pow(1.1, 10), floors.getCoin(10, 0).getDouble(), 9);
		Assert.Equal(1.52, floors.getCoin(10, 4).getDouble() / floors.getCoin(10, 0).getDouble(), 9);
		// past the table's 1300 rows a floor pays 11% more than the one below, up to the top floor
		Assert.Equal(1.11, floors.getCoin(1300, 0).getDouble() / floors.getCoin(1299, 0).getDouble(), 9);
		Assert.Equal(1.11, floors.getCoin(1301, 0).getDouble() / floors.getCoin(1300, 0).getDouble(), 9);
		Assert.True(floors.getCoin(9999, 0) == floors.getCoin(EnemyFloorManager.floorMaxTimes - 1, 0));
		Assert.True(double.IsFinite(floors.getCoin(9999, 0).getDouble()));
	}

	[Fact]
	public void AKillPaysItsCoins()
	{
		var floors = Floors();
		floors.deleteEnemy(7, 1, true, false);
		Assert.True(DataVIro7.inst.coinExp == floors.getCoin(7, 1));
		Assert.Equal(1, DataVIro81.inst.gei[16]);
		Assert.False(floors.enemyFloorBossDeadOn[7]);
		floors.deleteEnemy(7, 2, true, false);
		Assert.True(floors.enemyFloorBossDeadOn[7]);
	}

	[Fact]
	public void OnlyTheBossOfTheTopFloorOpensTheNext()
	{
		var floors = Floors();
		floors.deadEnemyAndNotDeadMy(0, 0);
		Assert.Equal(2, floors.activeFloorMax);
		floors.deadEnemyAndNotDeadMy(1, 0);
		Assert.Equal(2, floors.activeFloorMax);
		floors.deadEnemyAndNotDeadMy(1, 1);
		Assert.Equal(3, floors.activeFloorMax);
	}

	// ParameMane (issue 6) is a skeleton here: its getSkillParame answers null
	[Fact(Skip = "needs ParameMane.getSkillParame (issue 6): golden coins, skill 9, at level 1")]
	public void GoldenCoinsRunForTheirTimeThenRecharge()
	{
		var floors = Floors();
		var main = floors.mainC;
		var skills = Skills(main);
		main.parameMane = floors.gameObject.AddComponent<ParameMane>();
		DataVIro7.inst.heroSkillLV = new int[13];
		DataVIro7.inst.heroSkillLV[9] = 1;
		main.gameStartOn = true;
		skills.gameStart();
		double coin = floors.getCoin(20, 0).getDouble();
		skills.skillButtonClick(3);
		Assert.True(skills.isActiveSkill());
		Assert.True(floors.getCoin(20, 0).getDouble() > coin);
		Assert.Equal(8, DataVIro81.inst.gei[9]);
		PlayerLoop.Run(31f);
		Assert.False(skills.isActiveSkill());
		Assert.Equal(coin, floors.getCoin(20, 0).getDouble());
		Assert.Equal(1, skills.useSkillTimes());
		Assert.Equal(0, DataVIro81.inst.gei[9]);
		Assert.True(DataVIro81.inst.gei[13] > 500);
	}

	[Fact]
	public void TimeAwayRunsTheSkillTimersOn()
	{
		Saves();
		var gei = DataVIro81.inst.gei;
		gei[9] = gei[10] = gei[11] = gei[13] = -1;// never used
		gei[12] = 100;// rapid summon recharging
		var skills = Skills(null);
		skills.gameStart();
		Assert.Equal(0, gei[10]);
		Assert.Equal(1, skills.useSkillTimes());
		skills.kidouziParentTimeSkillKaihuku(60);
		skills.kidouziParentTimeSkillKaihuku(-500);// a clock set back gives nothing
		Assert.Equal(40, gei[12]);
		skills.kidouziParentTimeSkillKaihuku(60);
		Assert.Equal(0, gei[12]);
		Assert.Equal(0, skills.useSkillTimes());
	}

	[Fact]
	public void TheQuestWindowAfterANewDungeonBlocksUntilClosed()
	{
		Saves();
		var kuest = TestGame.Make<KuesutoMana>();
		var window = kuest.kuestStartWindow = new GameObject("kuestStartWindow");
		window.SetActive(false);
		kuest.kuestText = window.AddComponent<TextMeshProUGUI>();
		DataVIro81.inst.bfo25[0] = 9;
		Assert.False(kuest.kuesutoStartHantei());
		DataVIro81.inst.bfo25[0] = 40;
		Assert.True(kuest.kuesutoStartHantei());
		kuest.OpenStartKuesutoWindow();
		Assert.True(kuest.kuestuStartMati && window.activeSelf);
		Assert.Contains("40", kuest.kuestText.text);
		kuest.BUTTON_KuestStart();
		Assert.False(kuest.kuestuStartMati || window.activeSelf);
		kuest.saveAllSaveFunc();
		Assert.Equal(new double[] { 1, 40 }, DataVIro7.inst.keO12[..2]);
	}
}
