/*
 * Runs the battle rules against the whole game. Each test starts it through Floors, then either
 * reaches into the floor manager and the save objects DataVIro7.inst and DataVIro81.inst directly,
 * or drives the screen with Program.Run commands and PlayerLoop.Run time steps. Coin amounts are
 * BigDoubleGALBETIA values, read back with getDouble or compared with ==. Counters are read from
 * DataVIro81.inst.gei and on-screen texts through TestGame.Screen or Program.ScreenTexts.
 */
using System;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The battle's rules: coins by floor, kills, bosses opening floors, skill timers, the quest window.
public class BattleTests
{
	/// <summary>The game from the start, past its title.</summary>
	static EnemyFloorManager Floors()
	{
		TestGame.Play();
		return Object.FindObjectOfType<EnemyFloorManager>();
	}

	[Fact]
	public void CoinsFollowTheFloorTableAndGrowPastItsEnd()
	{
		var floors = Floors();
		Assert.Equal(floors.dataFloor.param[10].BaseCoin, floors.getCoin(10, 0).getDouble(), 9);
		// The second argument of getCoin scales the pay: at 4 the floor-10 coin is 1.52 times the
		// one at 0.
		Assert.Equal(1.52, floors.getCoin(10, 4).getDouble() / floors.getCoin(10, 0).getDouble(), 9);
		// past the table's 1300 rows a floor pays 11% more than the one below, up to the top floor
		Assert.Equal(1.11, floors.getCoin(1300, 0).getDouble() / floors.getCoin(1299, 0).getDouble(), 9);
		Assert.Equal(1.11, floors.getCoin(1301, 0).getDouble() / floors.getCoin(1300, 0).getDouble(), 9);
		// Floor 9999 pays the same as floor floorMaxTimes - 1, so the 11% steps stop there and the
		// value stays finite.
		Assert.True(floors.getCoin(9999, 0) == floors.getCoin(EnemyFloorManager.floorMaxTimes - 1, 0));
		Assert.True(double.IsFinite(floors.getCoin(9999, 0).getDouble()));
	}

	[Fact]
	public void EnemiesTakeTheHpAndAttackOfTheirFloor()
	{
		var floors = Floors();
		var row = floors.dataFloor.param[0];
		Enemy first = floors.GetEnemyA(0)[0];
		Assert.Equal(row.BaseHP * row.BaseHpSc, first.hp.getDouble(), 9);
		Assert.Equal(row.BaseATK * row.BaseAtkSc, first.atk.getDouble(), 9);
	}

	[Fact]
	public void AKillPaysItsCoins()
	{
		var floors = Floors();
		// Taken before the kill, so the difference below is that kill's pay; gei[16] counts kills
		// and must grow by exactly one.
		var coins = new BigDoubleGALBETIA(DataVIro7.inst.coinExp);
		double kills = DataVIro81.inst.gei[16];
		floors.deleteEnemy(12, 0, true, false);// floor 12 has two enemies, the second its boss
		Assert.True(DataVIro7.inst.coinExp - coins == floors.getCoin(12, 0));
		Assert.Equal(kills + 1, DataVIro81.inst.gei[16]);
		// The kill at index 0 of floor 12 leaves the boss flag unset; only the kill at index 1
		// sets it.
		Assert.False(floors.enemyFloorBossDeadOn[12]);
		floors.deleteEnemy(12, 1, true, false);
		Assert.True(floors.enemyFloorBossDeadOn[12]);
	}

	[Fact]
	public void OnlyTheBossOfTheTopFloorOpensTheNext()
	{
		var floors = Floors();
		int top = floors.activeFloorMax;
		floors.deadEnemyAndNotDeadMy(11, 0);// floor 11: two enemies, the second its boss
		Assert.Equal(top, floors.activeFloorMax);
		floors.deadEnemyAndNotDeadMy(11, 1);
		// Floor 11's boss opens floor 13, while the kill on floor 5, below the top, leaves
		// activeFloorMax at 13.
		Assert.Equal(13, floors.activeFloorMax);
		floors.deadEnemyAndNotDeadMy(5, 0);
		Assert.Equal(13, floors.activeFloorMax);
	}

	[Fact]
	public void GoldenCoinsRunForTheirTimeThenRecharge()
	{
		var floors = Floors();
		var skills = floors.mainC.zikkouSkillManeC;
		floors.mainC.parameMane.lvUP(0, 99);// hero LV 100: golden coins (skill 9) can be learned, soul collection (10) not yet
		DataVIro7.inst.heroSkillLV[11] = 5;// the recharge 10% shorter
		floors.mainParaMana.addCoinP(1e12);
		Program.Run("press MainGameUI.onClickHeroButton");
		Assert.Contains(Program.ScreenTexts(), t => t.path.EndsWith("textName") && t.text == "勇者召喚");
		Assert.Contains(Program.ScreenTexts(), t => t.path.EndsWith("textSetumei") && t.text == "同時に召喚できる勇者 1人");
		Program.Run("drag 360 60 360 340");// the last rows come up: the tenth is golden coins, the first soul collection
		Program.Run("click buttonCLVUP 9");
		Program.Run("click buttonCLVUP 0");
		// The range 9..11 reads indices 9 and 10: golden coins learned at level 1, and soul
		// collection still 0 because hero level 100 does not allow it.
		Assert.Equal(new[] { 1, 0 }, DataVIro7.inst.heroSkillLV[9..11]);
		Program.Run("press MainGameUI.onClickListClose");
		SkillParame sp = floors.mainC.parameMane.getSkillParame(9, 0, true);
		double coin = floors.getCoin(20, 0).getDouble();
		Program.Run("press ZikkouSkillManager.skillButtonClick 3");
		Assert.Equal(sp.i2, floors.getCoin(20, 0).getDouble() / coin, 5);
		Assert.Equal(8, DataVIro81.inst.gei[9]);
		Program.Run("press ZikkouSkillManager.skillButtonClick 3");
		Assert.Equal("使用中です", TestGame.Screen("keikokuText"));
		// sp.i1 is the run time in seconds: the skill is still on half a second before it ends and
		// off half a second after. By then the floor-20 coin is back to its base and gei[9] is 0.
		PlayerLoop.Run(sp.i1 - 0.5f);
		Assert.True(skills.isActiveSkill());
		PlayerLoop.Run(1f);
		Assert.False(skills.isActiveSkill());
		Assert.Equal(coin, floors.getCoin(20, 0).getDouble());
		Assert.Equal(0, DataVIro81.inst.gei[9]);
		Assert.InRange(DataVIro81.inst.gei[13], 539, 540);
	}

	[Fact]
	public void SkillTimeAndTheEffectItemLengthenAndRaiseTheGoldenCoinsByWhatTheirTextsSay()
	{
		var floors = Floors();
		var pm = floors.mainC.parameMane;
		DataVIro7.inst.heroSkillLV[9] = 1;
		DataVIro7.inst.heroSkillLV[3] = 10;
		for (int i = 0; i < 20; i++) pm.kakeraParaMana.LVUPITEM_GetItemFromItemID(17, false);// the golden coins' effect
		// Reads the number before the first percent sign as a fraction: a text holding 30% gives
		// 0.3.
		static double Percent(string text) => double.Parse(System.Text.RegularExpressions.Regex.Match(text, @"(\d+)%").Groups[1].Value) / 100;
		double longer = Percent(pm.getSkillParame(3, 0, true).setumei), larger = Percent(pm.kakeraParaMana.GetDataFromIID(17).paraStr);
		SkillParame sp = pm.getSkillParame(9, 0, true);
		double coin = floors.getCoin(20, 0).getDouble();
		Program.Run("press ZikkouSkillManager.skillButtonClick 3");
		// Right after use, the multiplier carries the item effect and gei[13] holds the run time
		// lengthened by skill 3, so both must match the texts the player reads.
		Assert.Equal(sp.i2 * (1 + larger), floors.getCoin(20, 0).getDouble() / coin, 4);
		Assert.Equal(sp.i1 * (1 + longer), DataVIro81.inst.gei[13], 1);
	}

	[Fact]
	public void TimeAwayRunsTheSkillTimersOn()
	{
		var skills = Floors().mainC.zikkouSkillManeC;
		var gei = DataVIro81.inst.gei;
		gei[9] = gei[10] = gei[11] = gei[13] = -1;// never used
		gei[12] = 100;// rapid summon recharging
		skills.gameStart();
		Assert.Equal(0, gei[10]);
		Assert.Equal(1, skills.useSkillTimes());
		skills.kidouziParentTimeSkillKaihuku(60);
		skills.kidouziParentTimeSkillKaihuku(-500);// a clock set back gives nothing
		// The recharge clamps: 100 less 60 leaves 40, the negative span is skipped, and another 60
		// stops at 0 instead of -20.
		Assert.Equal(40, gei[12]);
		skills.kidouziParentTimeSkillKaihuku(60);
		Assert.Equal(0, gei[12]);
		Assert.Equal(0, skills.useSkillTimes());
	}

	[Fact]
	public void TheQuestWindowAfterANewDungeonBlocksUntilClosed()
	{
		var kuest = Floors().mainC.kuestMana;
		var window = kuest.kuestStartWindow;
		DataVIro81.inst.bfo25[0] = 9;
		Assert.False(kuest.kuesutoStartHantei());
		DataVIro81.inst.bfo25[0] = 40;
		Assert.True(kuest.kuesutoStartHantei());
		kuest.OpenStartKuesutoWindow();
		Assert.True(kuest.kuestuStartMati && window.activeSelf);
		Assert.Contains("40", kuest.kuestText.text);
		Program.Run("tap 360 600");
		Assert.Equal("0/1", TestGame.Screen("heroText"));// a tap summons nothing while it is open
		kuest.BUTTON_KuestStart();
		Assert.False(kuest.kuestuStartMati || window.activeSelf);
		Program.Run("tap 360 600");
		Assert.Equal("1/1", TestGame.Screen("heroText"));
		kuest.saveAllSaveFunc();
		// Saving writes 1 and the 40 set in bfo25[0] as the first two entries of kuesutoOn.
		Assert.Equal(new double[] { 1, 40 }, DataVIro7.inst.kuesutoOn[..2]);
	}

	[Fact]
	public void ANewDungeonKeepsItemsAndCrystalsAndResetsTheRest()
	{
		var floors = Floors();
		var para = floors.mainParaMana;
		para.kakeraParaMana.LVUPITEM_GetItemFromItemID(1, true);
		para.addCrP(5);
		// The crystal count is taken after adding five, so the reset must keep those as well.
		int crystals = DataVIro81Wrapper.crystalBfo25;
		DataVIro7.inst.heroSkillLV[0] = 20;
		DataVIro7.inst.coinExp.set(5000);
		// The boss kill gives the run progress, so that bestFloor has something to fall back from.
		floors.deadEnemyAndNotDeadMy(11, 1);
		Program.Run("press MainParameMana.SkillReset");
		Program.Run("click button1");// はい
		Program.Run("wait 3");
		// every manager reset, in order, as the game checks it
		Assert.Contains(para.errorCheckStr169, new[] { "Ye1234ef1fg1g2g3g412345abcdef678g5hhiiXJabciJl1lnnWk123kVU12T", "Ye1234ef1fg1g2g3g412345abcdef678g5hhiiXJabcdefghiJl1lnnWk123kVU12T" });
		Assert.Equal(1, DataVIro81Wrapper.resetTimes);
		Assert.Contains(1, DataVIro73.inst.itemID);
		Assert.Equal(crystals, DataVIro81Wrapper.crystalBfo25);
		// Hero skill 0 falls back from 20 to 1, coins end below the 5000 set above, and bestFloor
		// returns to 1.
		Assert.Equal(1, DataVIro7.inst.heroSkillLV[0]);
		Assert.True(DataVIro7.inst.coinExp < 5000);
		Assert.Equal(1, DataVIro81Wrapper.bestFloor);
	}
}
