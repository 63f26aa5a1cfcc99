/*
 * Drives the scrolling hero list. setContentList wires a pool of row views once, and itemUpdate
 * draws each pooled row (listID) for whichever logical row (contentID) the scroller maps onto it.
 * lvUpButtonUpd redraws rows on enable, every half second and after a purchase. Purchases go
 * through lvup, which totals the cost with GetCost, spends the coins and hands the levels to
 * lvupParame. tStat, tCost and tSa are scratch objects reused by every draw and purchase, so each
 * value must be read right after the call that fills it. The soldier list reuses all of this by
 * overriding the virtual steps.
 */
using DG.Tweening;
using UnityEngine;

// 勇者リスト：0行目が勇者、1～12行目が勇者のスキル
public class ListHeroContentMane : ExtendsListContentMane
{
	public ParameMane parameMane;

	// 何LVぶんかのコインを出すのに使う
	public ParameHeroMyMana parameHeroMyMana;

	public MainParameMana mainParaMana;

	public BottomMainListWindowMana bottomMainListWindowMana;

	public HeroGraMane heroGraMane;

	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	private const int SkillTimes = 12;

	protected HeroListContent[] heroListContent;

	private float timeUpd;

	/// <summary>
	/// Stats after the coming LV-up; SetHero or the soldier itemUpdate fills it before SetUnit
	/// reads it, and the hero cost loop in GetCost overwrites it.
	/// </summary>
	protected readonly dataMyPrame tStat = new dataMyPrame(-1, false, null);

	/// <summary>
	/// Coin total written by GetCost and read by SetCostText, the x10/x100 buttons and lvup.
	/// </summary>
	protected readonly BigDoubleGALBETIA tCost = new BigDoubleGALBETIA(0.0);

	private readonly BigDoubleGALBETIA tSa = new BigDoubleGALBETIA(0.0);

	private void Update()
	{
		// Accumulates frame time; past 0.5 s the rows are redrawn and the counter restarts at
		// zero, dropping any leftover.
		timeUpd += Time.deltaTime;
		if (timeUpd > 0.5f)
		{
			lvUpButtonUpd();
			timeUpd = 0f;
		}
	}

	private void OnEnable()
	{
		lvUpButtonUpd();
	}

	public override void setContentList(UIScrollContent[] contentList)
	{
		this.contentList = contentList;
		int l = contentList.Length;
		heroListContent = new HeroListContent[l];
		for (int i = 0; i < l; i++)
		{
			UIScrollContent uisc = contentList[i];
			HeroListContent hlc = uisc.heroListContent;
			heroListContent[i] = hlc;

			//スクロール用（背景）のボタン
			ButtonScriptUpDownExit buttonSU = uisc.buttonScript1;
			// Every button gets the pooled row index, not a content ID; lvup maps it to the
			// current content ID at click time, so clicks stay correct after scrolling.
			buttonSU.buttonId = i;
			buttonSU.up = buttonUp;
			buttonSU.down = buttonDown;

			SetButton(hlc.buttonCLVUP, i, buttonClick);
			SetButton(hlc.buttonCLVUP10, i, buttonClick10);
			SetButton(hlc.buttonCLVUP100, i, buttonClick100);
		}
		uiScrollC.setItemTimes(itemTimes());
	}

	protected virtual int itemTimes()
	{
		return SkillTimes;
	}

	private void SetButton(ButtonScriptUpDownClick b, int i, ButtonScriptUpDownClick.clickFunc click)
	{
		b.buttonId = i;
		b.up = buttonUp;
		b.down = buttonDown;
		b.click = click;
	}

	public void buttonUp(int t)
	{
		uiScrollC.buttonUp();
	}

	public void buttonDown(int t)
	{
		uiScrollC.buttonDown();
	}

	//---通常のボタン：オプションが「通常」なら下の倍率ぶん、「ダイレクト」なら1LV
	public void buttonClick(int listID)
	{
		lvup(listID, GetBairitu());
	}

	public void buttonClick10(int listID)
	{
		lvup(listID, 10);
	}

	public void buttonClick100(int listID)
	{
		lvup(listID, 100);
	}

	protected int GetBairitu()
	{
		if (DataVIroIranai.Inst.LVUPButtonType == 1)
		{
			return 1;
		}
		return bottomMainListWindowMana.lvupbairitu;
	}

	//---オプションでLVUPボタンタイプが変わった
	public void AllUpdLVUP10100FromOption()
	{
		lvUpButtonUpd();
	}

	public override void itemUpdate(GameObject content, int listID, int contentID)
	{
		//起動中（データの読み込み前）は開いたときに書く
		if (!mainC.gameStartOn)
		{
			return;
		}
		if (contentID == 0)
		{
			SetHero(heroListContent[listID]);
		}
		else
		{
			SetSkill(heroListContent[listID], contentID);
		}
	}

	public virtual void lvUpButtonUpd()
	{
		if (contentList == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		// Only active pooled rows are redrawn, each with the content ID the scroller currently
		// assigns to it.
		for (int i = 0; i < contentList.Length; i++)
		{
			if (contentList[i].gameObject.activeSelf)
			{
				itemUpdate(contentList[i].gameObject, i, uiScrollC.getContentIDFromListID(i));
			}
		}
	}

	private void SetHero(HeroListContent h)
	{
		dataMyPrame stat = parameMane.GetHeroLVStat();
		// Fills tStat with the stats at the current LV plus the multiplier, so LV 10 at x10 gives
		// LV 20 stats, which SetUnit uses for the gain texts.
		parameHeroMyMana.GetHeroLVStat(tStat, stat.lv + GetBairitu());
		h.imageIcon.sprite = heroGraMane.hero[0];
		h.textName.text = L.gTMP("勇者");
		SetUnit(h, stat, 0, L.gTMP("レベルアップ"));
	}

	//---勇者と兵士の行：今の値と、上げたあと（tStat）の増え分、コスト
	protected void SetUnit(HeroListContent h, dataMyPrame stat, int contentID, string title)
	{
		int bairitu = GetBairitu();
		h.hero.SetActive(true);
		h.skill.SetActive(false);
		h.SetButtonPos(0);
		h.textLV.text = "LV " + stat.lv;
		h.textHP.text = L.Tani(stat.hp);
		h.textATK.text = L.Tani(stat.atk);
		h.textSPEED.text = (int)stat.speed + string.Empty;

		//---上げたあとの増え分
		h.textPHP.text = "+" + L.Tani(tSa.set(tStat.hp).mainasu(stat.hp));
		h.textPATK.text = "+" + L.Tani(tSa.set(tStat.atk).mainasu(stat.atk));
		h.textPSPEED.text = "+" + (int)(tStat.speed - stat.speed);

		// The suffix appears only for multipliers above one, such as " x10".
		h.textLvUpTitle.text = title + (bairitu > 1 ? " x" + bairitu : string.Empty);
		SetCostText(h, GetCost(contentID, bairitu), true);
		// The mark depends on the next single level being affordable, whatever the multiplier.
		h.bikkuriIcon.gameObject.SetActive(mainParaMana.coinIsUP(stat.coinNextCost));

		// In single-level mode the x10 and x100 buttons show their own totals; each GetCost call
		// replaces tCost, so each total is shown right after it is computed.
		if (DataVIroIranai.Inst.LVUPButtonType == 1)
		{
			GetCost(contentID, 10);
			h.textLVUP10.text = L.Tani(tCost);
			h.buttonLVUP10.interactable = mainParaMana.coinIsUP(tCost);
			GetCost(contentID, 100);
			h.textLVUP100.text = L.Tani(tCost);
			h.buttonLVUP100.interactable = mainParaMana.coinIsUP(tCost);
		}
	}

	private void SetSkill(HeroListContent h, int contentID)
	{
		SkillParame sp = parameMane.getSkillParame(contentID, 0, true);
		bool lockOn = parameMane.GetHeroLVStat().lv < sp.zyoukeni1;

		h.hero.SetActive(false);
		h.skill.SetActive(true);
		h.SetButtonPos(contentID);
		h.imageIcon.sprite = skillTounokakeraGraMane.skill[contentID];
		h.textName.text = sp.name;
		h.textSetumei.text = sp.setumei;
		h.textLV.text = "LV " + sp.lv;
		h.textGenzai.text = L.g("現在");
		h.textZyouken.gameObject.SetActive(lockOn);
		h.textZyouken.text = sp.zyouken;
		// Buyable means unlocked, next level affordable, and either no cap (maxlv 0) or LV still
		// below the cap.
		bool canBuy = !lockOn && mainParaMana.coinIsUP(sp.coinNextCost) && (sp.maxlv == 0 || sp.lv < sp.maxlv);

		int bairitu = GetBairitu();
		h.textLvUpTitle.text = L.gTMP("レベルアップ") + (bairitu > 1 ? " x" + bairitu : string.Empty);
		// A locked skill always shows its cost in red with the button disabled.
		SetCostText(h, GetCost(contentID, bairitu), !lockOn);
		h.bikkuriIcon.gameObject.SetActive(canBuy);
	}

	private void SetCostText(HeroListContent h, int times, bool open)
	{
		// A count of zero means nothing is left to buy, which happens for a skill at its cap.
		if (times == 0)
		{
			h.textCost.text = "MAX";
			h.buttonLVUP.interactable = false;
		}
		else if (open && mainParaMana.coinIsUP(tCost))
		{
			h.textCost.text = L.Tani(tCost);
			h.buttonLVUP.interactable = true;
		}
		else
		{
			h.textCost.text = "<color=#933b37>" + L.Tani(tCost) + "</color>";
			h.buttonLVUP.interactable = false;
		}
	}

	//---times LVぶん（スキルは上限まで）のコインを tCost に入れ、上がるLV数を返す
	protected virtual int GetCost(int contentID, int times)
	{
		tCost.set(0.0);
		if (contentID == 0)
		{
			int lv = parameMane.GetHeroLVStat().lv;
			// Adds one LV at a time: from LV 5 with times 3 it adds the costs at LV 5, 6 and 7.
			for (int i = 0; i < times; i++)
			{
				parameHeroMyMana.GetHeroLVStat(tStat, lv + i, true);
				tCost.plu(tStat.coinNextCost);
			}
			return times;
		}
		SkillParame sp = parameMane.getSkillParame(contentID, 0, false);
		// Skills are clamped to the levels left: maxlv 20, LV 18 and times 10 give 2; at the cap
		// this gives 0, which callers show as MAX.
		if (sp.maxlv != 0 && times > sp.maxlv - sp.lv)
		{
			times = sp.maxlv - sp.lv;
		}
		for (int i = 0; i < times; i++)
		{
			tCost.plu(parameMane.getSkillParame(contentID, i, false).coinNextCost);
		}
		return times;
	}

	//---スキルは勇者のLVが条件に届くまで上げられない
	protected virtual bool lvupOK(int contentID)
	{
		return contentID == 0 || parameMane.GetHeroLVStat().lv >= parameMane.getSkillParame(contentID, 0, false).zyoukeni1;
	}

	protected virtual void lvupParame(int contentID, int times)
	{
		parameMane.lvUP(contentID, times);
	}

	//---レベルアップ：コインを払ってLVを上げ、ParameManeに計算しなおしてもらう
	private void lvup(int listID, int times)
	{
		int contentID = uiScrollC.getContentIDFromListID(listID);
		if (!lvupOK(contentID))
		{
			return;
		}
		// times can shrink here for capped skills, so the clamped count is what gets paid for and
		// applied.
		times = GetCost(contentID, times);
		if (times == 0 || !mainParaMana.coinIsUP(tCost))
		{
			return;
		}
		// Coins are taken before the levels are applied; both use the same tCost and times from
		// GetCost.
		mainParaMana.reduceCoinP(tCost);
		lvupParame(contentID, times);

		//エフェクト
		Transform trans = contentList[listID].transform;
		Vector3 scaleV = trans.localScale;
		// Pops the row to 103.5% size and eases it back to normal over 0.12 s.
		scaleV.x = scaleV.y = 1.035f;
		trans.localScale = scaleV;
		trans.DOScale(1f, 0.12f).SetEase(Ease.InExpo);

		AudioMana.buy();
		// Redraws so the costs and button states reflect the new levels and coin total.
		lvUpButtonUpd();
	}
}
