/*
 * Keeps the hero, skill and soldier levels saved in DataVIro7 in step with the computed stats, and
 * pushes those stats to MyManager. dataLoad_dataRefactoring must run before firstInit, which
 * builds one stat object for the hero and one for each DataMy row. Recomputation runs soldiers
 * first, then the hero, then skills. Level-ups add to the saved arrays, schedule a save, and
 * recompute only what changed. getSkillParame computes skill values and costs on demand from each
 * skill's level.
 */
using UnityEngine;

// 勇者・勇者スキル・兵士のLVとパラメータ
// LVはDataVIro7に持つ　heroSkillLV[0]:勇者LV　heroSkillLV[1～12]:スキルLV　lvMy[兵士番号]:兵士LV(0は未獲得)
public class ParameMane : MonoBehaviour
{
	public DataMy dataMy;
	public KakeraParameMane kakeraParaMana;
	public ParameHeroMyMana parameHeroMyMana;
	public MyManager myManaC;
	public MainParameMana mainParaMana;

	/// <summary>
	/// One hero slot plus 12 skills; the three per-skill arrays below are indexed the same way.
	/// </summary>
	const int heroSkillTimes = 13;

	//スキル　1:勇者召喚 2:バーサーカー 3:スキル時間 4:兵士召喚時間(ユーザー強化スキル４) 5:HP攻撃力(ユーザー強化スキル３)
	//6:ドーピング 7:ワープ 8:勇者無敵 9:黄金化 10:魂収集 11:スキル回復 12:自動封印
	readonly int[] skillZyouken = { 0, 5, 10, 20, 30, 15, 40, 60, 80, 100, 150, 200, 50 };//解放する勇者LV
	readonly int[] skillMaxLV = { 0, 20, 50, 20, 40, 0, 25, 25, 25, 25, 100, 20, 20 };//0は上限なし
	readonly string[] skillStr = { "勇者", "",
		"勇者召喚", "同時に召喚できる勇者 [0]人",
		"バーサーカー", "バーサーカーの出る確率 [0]%",
		"スキル時間", "スキルの時間 +[0]%",
		"兵士召喚時間", "兵士の召喚時間 -[0]%",
		"勇者と兵士の強化", "勇者と兵士のHP +[0]% 攻撃力 +[1]%",
		"ドーピング", "ドーピング [0]秒 速さ x[1]",
		"ワープ", "ワープ [0]秒 確率 [1]%",
		"勇者無敵", "勇者無敵 [0]秒 同時召喚 +[1]人",
		"黄金化", "黄金化 [0]秒 コイン x[1]",
		"魂収集", "兵士の攻撃力の[0]%を勇者に加える",
		"スキル回復", "スキルの回復時間 -[0]%",
		"自動封印", "自動封印 [0]～[1]階" };

	dataMyPrame lvMyHeroParame;
	dataMyPrame[] lvMyParame;
	/// <summary>
	/// Scratch object reused by every getSkillParame call to work out the next-level coin cost.
	/// </summary>
	readonly dataMyPrame coinParame = new dataMyPrame(-1, false, null);

	//新しいセーブデータにはLVがないので作る
	public void dataLoad_dataRefactoring()
	{
		if (DataVIro7.inst.heroSkillLV == null)
		{
			DataVIro7.inst.heroSkillLV = new int[heroSkillTimes];
			// The hero starts at LV 1 and every skill at 0.
			DataVIro7.inst.heroSkillLV[0] = 1;
			DataVIro7.inst.DelaySAVE();
		}
		if (DataVIro7.inst.lvMy == null)
		{
			DataVIro7.inst.lvMy = new int[dataMy.param.Count];
			DataVIro7.inst.DelaySAVE();
		}
	}

	public void firstInit()
	{
		lvMyHeroParame = new dataMyPrame(-1, true, null);
		// Only the levels are copied here; myUpd and heroUpd fill in the stats.
		lvMyHeroParame.lv = DataVIro7.inst.heroSkillLV[0];
		lvMyParame = new dataMyPrame[dataMy.param.Count];
		for (int i = 0; i < lvMyParame.Length; i++)
		{
			lvMyParame[i] = new dataMyPrame(i, true, null);
			lvMyParame[i].lv = DataVIro7.inst.lvMy[i];
		}
	}

	//アイテムが変わったら全部計算しなおしてMyManagerに渡す
	public void updateItem()
	{
		for (int i = 0; i < lvMyParame.Length; i++)
		{
			myUpd(i);
		}
		heroUpd();
		skillUpd();
	}

	void myUpd(int id)
	{
		// Recomputes soldier id from its DataMy row and saved LV, then passes the whole array and
		// the index to MyManager.
		parameHeroMyMana.GetMyLVStat(dataMy.param[id], lvMyParame[id], DataVIro7.inst.lvMy[id]);
		myManaC.setParame(lvMyParame, id);
	}

	//勇者の攻撃力には兵士全員の攻撃力(魂収集スキル)が入るので兵士の後に計算する
	void heroUpd()
	{
		BigDoubleGALBETIA allATK = parameHeroMyMana.GetAllSoderATK();
		allATK.set(0);
		for (int i = 0; i < lvMyParame.Length; i++)
		{
			// Only hired soldiers, at LV 1 or more, add to the total.
			if (lvMyParame[i].lv >= 1)
			{
				allATK.plu(lvMyParame[i].atk);
			}
		}
		parameHeroMyMana.GetHeroLVStat(lvMyHeroParame, DataVIro7.inst.heroSkillLV[0]);
		myManaC.setParame(lvMyHeroParame);
	}

	void skillUpd()
	{
		myManaC.setHeroOkTimes((int)getSkillParame(1, 0, false).i1);
		// Skill 2 yields a percent, so it is scaled by 0.01: LV 10 gives 5%, which becomes 0.05.
		myManaC.setBerserkerKakuritu(getSkillParame(2, 0, false).i1 * 0.01f);
		kakeraParaMana.enemyFloorMane.activeFloorMinAutoSet(DataVIro81Wrapper.autoHuinNum);
	}

	//勇者リストのLVUP　0:勇者 1～12:スキル
	public void lvUP(int contentID, int times)
	{
		DataVIro7.inst.heroSkillLV[contentID] += times;
		DataVIro7.inst.DelaySAVE();
		if (contentID == 0)
		{
			// A hero level needs only the hero recomputed; a skill level runs the full soldier,
			// hero and skill pass.
			heroUpd();
		}
		else
		{
			updateItem();
		}
	}

	//兵士のLVUP　LV0から1で兵士を獲得
	public void myLvUP(int id, int times)
	{
		DataVIro7.inst.lvMy[id] += times;
		DataVIro7.inst.DelaySAVE();
		myUpd(id);
		heroUpd();
	}

	public dataMyPrame GetHeroLVStat()
	{
		return lvMyHeroParame;
	}

	public dataMyPrame GetMyLVStat(int id)
	{
		return lvMyParame[id];
	}

	//スキルの値　plusLvで先のLVの値　strOnで表示用の文字も入れる
	public SkillParame getSkillParame(int id, int plusLv, bool strOn)
	{
		// plusLv looks ahead: GetCost in the hero list passes 0, 1, 2 and so on to add up
		// successive level costs.
		int lv = DataVIro7.inst.heroSkillLV[id] + plusLv;
		float i1 = 0;
		float i2 = 0;
		switch (id)
		{
		case 1: i1 = 1 + lv; break;
		case 2: i1 = lv * 0.5f; break;
		case 3: i1 = lv * 5; break;
		case 4: i1 = lv; break;
		case 5: i1 = i2 = lv * 10; break;
		case 6: i1 = 20 + lv; i2 = 1.5f + lv * 0.1f; break;
		case 7: i1 = 20 + lv; i2 = 10 + lv * 2; break;
		// Integer division: LV 7 gives 1 + 1 = 2.
		case 8: i1 = 20 + lv; i2 = 1 + lv / 5; break;
		case 9: i1 = 20 + lv; i2 = 2 + lv * 0.2f; break;
		case 10: i1 = lv; break;
		case 11: i1 = lv * 2; break;
		case 12: i1 = 10; i2 = 10 + lv * 10; break;
		}
		//次のLVのコインは解放LV+スキルLVx5の勇者のLVUPコインの2倍
		parameHeroMyMana.GetHeroLVStat(coinParame, skillZyouken[id] + lv * 5, true);
		coinParame.coinNextCost.kakeru(2);
		SkillParame sp = new SkillParame().setPrame(id, lv, i1, i2, coinParame.coinNextCost, skillZyouken[id], skillMaxLV[id]);
		if (strOn)
		{
			// Names and templates share one array: index id*2 is the name and id*2+1 is the
			// description, with [0] and [1] replaced by i1 and i2.
			sp.name = L.g(skillStr[id * 2]);
			sp.setumei = L.g(skillStr[id * 2 + 1]).Replace("[0]", i1 + string.Empty).Replace("[1]", i2 + string.Empty);
			sp.zyouken = L.g("勇者LV[0]で解放").Replace("[0]", skillZyouken[id] + string.Empty);
		}
		return sp;
	}

	//放置ボーナス用の重み付きLV合計　勇者LV + 兵士LVx(兵士番号+1)
	public int omomitukiSumLV()
	{
		int sum = DataVIro7.inst.heroSkillLV[0];
		for (int i = 0; i < DataVIro7.inst.lvMy.Length; i++)
		{
			// Hero LV 10 with soldiers {3,2,0} gives 10 + 3 + 4 = 17.
			sum += DataVIro7.inst.lvMy[i] * (i + 1);
		}
		return sum;
	}

	//勇者リストの「！」　LVUPできる勇者かスキルがあるか
	public bool heroBikkuriyouKakunin()
	{
		if (mainParaMana.coinIsUP(lvMyHeroParame.coinNextCost))
		{
			return true;
		}
		for (int i = 1; i < heroSkillTimes; i++)
		{
			SkillParame sp = getSkillParame(i, 0, false);
			// A skill counts only when the hero's LV has unlocked it, it is below its cap (0 means
			// none), and it is affordable.
			if (DataVIro7.inst.heroSkillLV[0] >= sp.zyoukeni1 && (sp.maxlv == 0 || sp.lv < sp.maxlv) && mainParaMana.coinIsUP(sp.coinNextCost))
			{
				return true;
			}
		}
		return false;
	}

	//兵士リストの「！」　獲得済みと次に獲得できる兵士でLVUPできるのがあるか
	public bool soldierBikkuriyouKakunin()
	{
		for (int i = 0; i < lvMyParame.Length; i++)
		{
			// Stops after the first unhired soldier: with levels {5,0,0}, soldiers 0 and 1 are
			// checked and soldier 2 is not.
			if (i >= 1 && lvMyParame[i - 1].lv == 0)
			{
				break;
			}
			if (mainParaMana.coinIsUP(lvMyParame[i].coinNextCost))
			{
				return true;
			}
		}
		return false;
	}

	//新しいダンジョン　勇者・スキル・兵士のLVを最初に戻す
	public void gameReset()
	{
		// Marker characters are appended as each step finishes, leaving a record of how far the
		// reset got.
		mainParaMana.errorCheckStr169 += "e";
		// New arrays replace the saved levels, and the existing stat objects are then recomputed
		// from them.
		DataVIro7.inst.heroSkillLV = new int[heroSkillTimes];
		DataVIro7.inst.heroSkillLV[0] = 1;
		mainParaMana.errorCheckStr169 += "1";
		DataVIro7.inst.lvMy = new int[dataMy.param.Count];
		mainParaMana.errorCheckStr169 += "2";
		for (int i = 0; i < lvMyParame.Length; i++)
		{
			myUpd(i);
		}
		mainParaMana.errorCheckStr169 += "3";
		heroUpd();
		skillUpd();
		mainParaMana.errorCheckStr169 += "4";
		DataVIro7.inst.DelaySAVE();
		mainParaMana.errorCheckStr169 += "e";
	}

	//新しいダンジョンの開始時　アイテム25の数の兵士をアイテム47のLV(+1)で獲得する
	public void myLvUpItem25_47Senyou()
	{
		mainParaMana.errorCheckStr169 += "J";
		int times = (int)kakeraParaMana.getPara(25, 0);
		mainParaMana.errorCheckStr169 += "a";
		// Item 25 at value 2 and item 47 at value 3 give soldiers 0 and 1 at LV 4.
		int lv = 1 + (int)kakeraParaMana.getPara(47, 0);
		mainParaMana.errorCheckStr169 += "b";
		int[] lvMy = DataVIro7.inst.lvMy;
		mainParaMana.errorCheckStr169 += "c";
		if (times >= 1)
		{
			mainParaMana.errorCheckStr169 += "d";
			for (int i = 0; i < times; i++)
			{
				// Assigns rather than adds, so any earlier level of these soldiers is replaced.
				lvMy[i] = lv;
			}
			mainParaMana.errorCheckStr169 += "e";
			for (int i = 0; i < times; i++)
			{
				myUpd(i);
			}
			mainParaMana.errorCheckStr169 += "f";
			// Only the changed soldiers and the hero are recomputed here; skills are not.
			heroUpd();
			mainParaMana.errorCheckStr169 += "g";
			DataVIro7.inst.DelaySAVE();
			mainParaMana.errorCheckStr169 += "h";
		}
		mainParaMana.errorCheckStr169 += "i";
		mainParaMana.errorCheckStr169 += "J";
	}
}
