using DG.Tweening;
using UnityEngine;

// 兵士リスト：1行が兵士1種類。雇った兵士と、次に雇える兵士までを見せる
public class ListSoldierContentMane : ExtendsListContentMane
{
	public ParameMane parameMane;

	// 何LVぶんかのコインを出すのに使う
	public ParameHeroMyMana parameHeroMyMana;

	public MainParameMana mainParaMana;

	public BottomMainListWindowMana bottomMainListWindowMana;

	public HeroGraMane heroGraMane;

	private HeroListContent[] heroListContent;

	private SoldierListContent[] soldierListContent;

	private float timeUpd;

	private readonly dataMyPrame tStat = new dataMyPrame(-1, false, null);

	private readonly BigDoubleGALBETIA tCost = new BigDoubleGALBETIA(0.0);

	private readonly BigDoubleGALBETIA tSa = new BigDoubleGALBETIA(0.0);

	private void Update()
	{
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
		soldierListContent = new SoldierListContent[l];
		for (int i = 0; i < l; i++)
		{
			UIScrollContent uisc = contentList[i];
			HeroListContent hlc = uisc.heroListContent;
			heroListContent[i] = hlc;
			soldierListContent[i] = uisc.soldierListContent;

			//スクロール用（背景）のボタン
			ButtonScriptUpDownExit buttonSU = uisc.buttonScript1;
			buttonSU.buttonId = i;
			buttonSU.up = buttonUp;
			buttonSU.down = buttonDown;

			SetButton(hlc.buttonCLVUP, i, buttonClick);
			SetButton(hlc.buttonCLVUP10, i, buttonClick10);
			SetButton(hlc.buttonCLVUP100, i, buttonClick100);
		}
		uiScrollC.setItemTimes(parameMane.dataMy.param.Count - 1);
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

	private int GetBairitu()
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

	//---見せる行を、まだ雇っていない最初の兵士までにする
	public void seigen()
	{
		int[] lvMy = DataVIro7.inst.lvMy;
		int t = lvMy.Length - 1;
		for (int i = 0; i < lvMy.Length; i++)
		{
			if (lvMy[i] == 0)
			{
				t = i;
				break;
			}
		}
		uiScrollC.setSeigenTime(t);
	}

	//---兵士が出てくるまでのバー
	public void myTimeUpdate(float[] time, float[] timeMax)
	{
		if (contentList == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		for (int i = 0; i < contentList.Length; i++)
		{
			int id = uiScrollC.getContentIDFromListID(i);
			soldierListContent[i].timeBarImage.fillAmount = timeMax[id] > 0f ? time[id] / timeMax[id] : 0f;
		}
	}

	public override void itemUpdate(GameObject content, int listID, int contentID)
	{
		//起動中（データの読み込み前）は開いたときに書く
		if (!mainC.gameStartOn)
		{
			return;
		}
		HeroListContent h = heroListContent[listID];
		dataMyPrame stat = parameMane.GetMyLVStat(contentID);
		int lv = stat.lv;
		int bairitu = GetBairitu();

		h.hero.SetActive(true);
		h.skill.SetActive(false);
		h.SetButtonPos(0);
		h.imageIcon.sprite = heroGraMane.getSoldier(contentID, 0);
		h.textName.text = L.gTMP("兵士") + " " + (contentID + 1);
		h.textLV.text = "LV " + lv;
		h.textHP.text = L.Tani(stat.hp);
		h.textATK.text = L.Tani(stat.atk);
		h.textSPEED.text = (int)stat.speed + string.Empty;

		//---上げたあとの増え分
		parameHeroMyMana.GetMyLVStat(parameMane.dataMy.param[contentID], tStat, lv + bairitu);
		h.textPHP.text = "+" + L.Tani(tSa.set(tStat.hp).mainasu(stat.hp));
		h.textPATK.text = "+" + L.Tani(tSa.set(tStat.atk).mainasu(stat.atk));
		h.textPSPEED.text = "+" + (int)(tStat.speed - stat.speed);

		//LV0はまだ雇っていない
		h.textLvUpTitle.text = (lv == 0 ? L.gTMP("雇う") : L.gTMP("レベルアップ")) + (bairitu > 1 ? " x" + bairitu : string.Empty);
		SetCost(contentID, bairitu);
		if (mainParaMana.coinIsUP(tCost))
		{
			h.textCost.text = L.Tani(tCost);
			h.buttonLVUP.interactable = true;
		}
		else
		{
			h.textCost.text = "<color=#933b37>" + L.Tani(tCost) + "</color>";
			h.buttonLVUP.interactable = false;
		}
		h.bikkuriIcon.gameObject.SetActive(mainParaMana.coinIsUP(stat.coinNextCost));

		if (DataVIroIranai.Inst.LVUPButtonType == 1)
		{
			SetCost(contentID, 10);
			h.textLVUP10.text = L.Tani(tCost);
			h.buttonLVUP10.interactable = mainParaMana.coinIsUP(tCost);
			SetCost(contentID, 100);
			h.textLVUP100.text = L.Tani(tCost);
			h.buttonLVUP100.interactable = mainParaMana.coinIsUP(tCost);
		}
	}

	//---見せる行を決めなおすと、全部の行が書きなおされる
	public void lvUpButtonUpd()
	{
		if (contentList == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		seigen();
	}

	//---times LVぶんのコインを tCost に入れる
	private void SetCost(int id, int times)
	{
		tCost.set(0.0);
		int lv = parameMane.GetMyLVStat(id).lv;
		DataMy.Param param = parameMane.dataMy.param[id];
		for (int i = 0; i < times; i++)
		{
			parameHeroMyMana.GetMyLVStat(param, tStat, lv + i, true);
			tCost.plu(tStat.coinNextCost);
		}
	}

	//---レベルアップ：コインを払ってLVを上げ、ParameManeに計算しなおしてもらう
	private void lvup(int listID, int times)
	{
		int id = uiScrollC.getContentIDFromListID(listID);
		SetCost(id, times);
		if (!mainParaMana.coinIsUP(tCost))
		{
			return;
		}
		mainParaMana.reduceCoinP(tCost);
		DataVIro7.inst.lvMy[id] += times;
		DataVIro7.inst.DelaySAVE();
		parameMane.updateItem();

		//エフェクト
		Transform trans = contentList[listID].transform;
		Vector3 scaleV = trans.localScale;
		scaleV.x = scaleV.y = 1.035f;
		trans.localScale = scaleV;
		trans.DOScale(1f, 0.12f).SetEase(Ease.InExpo);

		AudioMana.buy();
		lvUpButtonUpd();
	}
}
