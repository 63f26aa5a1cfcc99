/*
 * Builds and grants the in-game shop items. getData takes a cached ShopParame for a content ID and
 * computes item 0's coin reward. setShopStrData then fills in its name, description and diamond
 * cost. lvUP grants an item bought with diamonds, and Buy_Success grants fire swords from a
 * real-money purchase. Content IDs 3 to 6 are fire-sword tiers 0 to 3, which index fireSordTimes
 * and crystalTimes in parallel.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ShopParameMane : MonoBehaviour
{
	public MainGame mainC;

	public MyManager myManaC;

	public MainParameMana mainParaMana;

	public EnemyFloorManager enemyFloorMane;

	public ZikkouSkillManager zikkouSkillManager;

	public ParameMane parameMana;

	public Effect effect;

	/// <summary>
	/// Diamond cost per fire-sword tier, parallel to fireSordTimes: tier 2 (contentID 5) costs 110
	/// for 12 swords.
	/// </summary>
	private int[] crystalTimes = new int[]
	{
		10,
		50,
		110,
		300
	};

	/// <summary>
	/// Read through getCrystalTimes; its five entries do not line up with the four fire-sword
	/// tiers.
	/// </summary>
	private int[] crystalTimesB = new int[]
	{
		10,
		65,
		140,
		400,
		600
	};

	/// <summary>
	/// Swords granted per tier, indexed by contentID minus 3 in the shop and directly by store ID
	/// in Buy_Success.
	/// </summary>
	public int[] fireSordTimes = new int[]
	{
		1,
		5,
		12,
		35
	};

	/// <summary>
	/// One reusable ShopParame per content ID 0 to 7; getData rewrites the slot on each call, so
	/// earlier holders see the new values.
	/// </summary>
	private ShopParame[] poolShopParame = new ShopParame[8];

	private void Start()
	{
		UnityIAP_Mediator.inst.SetShopParameMane(this);
	}

	/// <summary>
	/// Sets name, setumei, daiyaCost and strCost by contentID; IDs above 6 get empty text and cost
	/// 0, and strCost stays empty unless prices are available. Item 0 formats t.i1, so the coin
	/// amount must be computed before this runs.
	/// </summary>
	private void setShopStrData(ShopParame t)
	{
		int contentID = t.contentID;
		string name = string.Empty;
		string setumei = string.Empty;
		string setumei2 = string.Empty;
		int num = 0;
		if (contentID == 0)
		{
			name = L.g("究極コイン");
			setumei = L.g("[0]のコインを獲得する");
			setumei = setumei.Replace("[0]", L.Tani(t.i1) + string.Empty);
			num = 10;
		}
		else if (contentID == 1)
		{
			name = L.g("妖精召喚");
			setumei = L.g("100秒間、妖精を最上階で大量に召喚する");
			// Shown attack is hero attack times 6 plus 1000: attack 500 gives 500 × 6 + 1000 =
			// 4000.
			dataMyPrame heroLVStat = this.parameMana.GetHeroLVStat();
			BigDoubleGALBETIA bigDoubleGALBETIA = GALBETIATemp.bigDouble1.@set(heroLVStat.atk);
			bigDoubleGALBETIA.kakeru(6.0);
			bigDoubleGALBETIA.plu(1000.0);
			setumei = setumei + "\nHP : " + 1 + ", " + L.g("攻撃力") + " : " + L.Tani(bigDoubleGALBETIA);
			num = 10;
		}
		else if (contentID == 2)
		{
			name = L.g("スキル回復");
			setumei = L.g("全スキルを回復する。");
			// Cost grows with skill use: a useSkillTimes() of 3 gives 12 diamonds.
			num = this.zikkouSkillManager.useSkillTimes() * 4;
		}
		else
		{
			if (contentID == 3)
			{
				int num2 = 0;
				name = L.g("ファイアソード");
				setumei = L.g("ファイアソードを[0]個購");
				setumei = setumei + "\n" + L.g("勇者と兵士の攻n");
				string text = setumei;
				// The text compares the current percentage bonus (getPara2 with 0 extra) with the
				// bonus after adding this tier's swords, then does the same for the flat getPara
				// bonus.
				setumei = string.Concat(new string[]
				{
					text,
					"\n<size=19>   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, 0)),
					"% → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, this.fireSordTimes[num2])),
					"%</color>"
				});
				text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, 0)),
					" → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, this.fireSordTimes[num2])),
					"</color></size>"
				});
				// Done last, so the sword count fills the [0] placeholder in the localized
				// purchase line.
				setumei = setumei.Replace("[0]", this.fireSordTimes[num2] + string.Empty);
				if (UnityIAP_Mediator.inst.IsCostAvailable)
				{
					setumei2 = UnityIAP_Mediator.inst.GetCostStr(num2);
				}
				num = this.crystalTimes[num2];
			}
			else if (contentID == 4)
			{
				int num3 = 1;
				name = L.g("ファイアソード") + " x[0]";
				name = name.Replace("[0]", this.fireSordTimes[num3] + string.Empty);
				setumei = L.g("ファイアソードを[0]個購");
				setumei = setumei + "\n" + L.g("勇者と兵士の攻n");
				string text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n<size=19>   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, 0)),
					"% → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, this.fireSordTimes[num3])),
					"%</color>"
				});
				text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, 0)),
					" → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, this.fireSordTimes[num3])),
					"</color></size>"
				});
				setumei = setumei.Replace("[0]", this.fireSordTimes[num3] + string.Empty);
				if (UnityIAP_Mediator.inst.IsCostAvailable)
				{
					setumei2 = UnityIAP_Mediator.inst.GetCostStr(num3);
				}
				num = this.crystalTimes[num3];
			}
			else if (contentID == 5)
			{
				int num4 = 2;
				name = L.g("ファイアソード") + " x[0]";
				name = name.Replace("[0]", this.fireSordTimes[num4] + string.Empty);
				setumei = L.g("ファイアソードを[0]個購");
				setumei = setumei + "\n" + L.g("勇者と兵士の攻n");
				string text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n<size=19>   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, 0)),
					"% → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, this.fireSordTimes[num4])),
					"%</color>"
				});
				text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, 0)),
					" → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, this.fireSordTimes[num4])),
					"</color></size>"
				});
				setumei = setumei.Replace("[0]", this.fireSordTimes[num4] + string.Empty);
				if (UnityIAP_Mediator.inst.IsCostAvailable)
				{
					setumei2 = UnityIAP_Mediator.inst.GetCostStr(num4);
				}
				num = this.crystalTimes[num4];
			}
			else if (contentID == 6)
			{
				int num5 = 3;
				name = L.g("ファイアソード") + " x[0]";
				name = name.Replace("[0]", this.fireSordTimes[num5] + string.Empty);
				setumei = L.g("ファイアソードを[0]個購");
				setumei = setumei + "\n" + L.g("勇者と兵士の攻n");
				string text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n<size=19>   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, 0)),
					"% → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara2(0x2E, this.fireSordTimes[num5])),
					"%</color>"
				});
				text = setumei;
				setumei = string.Concat(new string[]
				{
					text,
					"\n   +",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, 0)),
					" → <color=#66DDFF>+",
					L.Tani((double)this.myManaC.kakeraParaMana.getPara(0x2E, this.fireSordTimes[num5])),
					"</color></size>"
				});
				setumei = setumei.Replace("[0]", this.fireSordTimes[num5] + string.Empty);
				if (UnityIAP_Mediator.inst.IsCostAvailable)
				{
					setumei2 = UnityIAP_Mediator.inst.GetCostStr(num5);
				}
				num = this.crystalTimes[num5];
			}
		}
		t.name = name;
		t.setumei = setumei;
		t.daiyaCost = num;
		t.strCost = setumei2;
	}

	/// <summary>
	/// contentID must be 0 to 7 to index poolShopParame.
	/// </summary>
	public ShopParame getData(int contentID)
	{
		if (this.poolShopParame[contentID] == null)
		{
			this.poolShopParame[contentID] = new ShopParame();
		}
		ShopParame shopParame = this.poolShopParame[contentID];
		shopParame.contentID = contentID;
		if (contentID == 0)
		{
			// Reward multiplier is 1 + getPara(0x13) × 0.0005, clamped to 1..3: a value of 2000
			// gives 2, and 5000 gives 3.5, which is clamped to 3.
			double num = 1f + this.mainParaMana.kakeraParaMana.getPara(0x13, 0) * 0.0005f;
			if (num < 1.0)
			{
				num = 1.0;
			}
			if (num > 3.0)
			{
				num = 3.0;
			}
			// After getCoin is called with i1 for the best floor, i1 becomes i1 × 280 × multiplier
			// + 100000: 10 with multiplier 2 gives 105600.
			this.enemyFloorMane.getCoin(DataVIro81Wrapper.bestFloor, 0, false, false, false, shopParame.i1);
			shopParame.i1.kakeru(280.0 * num);
			shopParame.i1.plu(100000.0);
		}
		this.setShopStrData(shopParame);
		return shopParame;
	}

	/// <summary>
	/// Returns 0 when storeID is past the end of crystalTimesB; a negative ID throws.
	/// </summary>
	public int getCrystalTimes(int storeID)
	{
		if (storeID >= this.crystalTimesB.Length)
		{
			return 0;
		}
		return this.crystalTimesB[storeID];
	}

	/// <summary>
	/// Item 0 recomputes its coin reward through getData at grant time, so the amount reflects the
	/// current values. IDs 3 to 6 grant fireSordTimes[contentID - 3] swords.
	/// </summary>
	public void lvUP(int contentID)
	{
		if (contentID == 0)
		{
			this.effect.OnKyuukyokuGetCoin();
			this.mainParaMana.addCoinP(this.getData(0).i1);
			return;
		}
		if (contentID == 1)
		{
			this.myManaC.skillTibiYuusyaOnFunc(0.1f);
			return;
		}
		if (contentID == 2)
		{
			this.zikkouSkillManager.allSkillKaihuku();
			return;
		}
		if (contentID >= 3)
		{
			int num = contentID - 3;
			this.mainParaMana.getItem46FromShop(this.fireSordTimes[num]);
		}
	}

	/// <summary>
	/// Uses storeIntID directly as the tier index and passes lastIAPFunc on to MainParameMana.
	/// </summary>
	public void Buy_Success(int storeIntID, UnityAction lastIAPFunc)
	{
		this.mainParaMana.getItem46FromStore_Success(this.fireSordTimes[storeIntID], lastIAPFunc);
	}
}
