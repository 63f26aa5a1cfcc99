/*
 * Reuses the hero list for soldiers. Each logical row is one soldier type, costs are never
 * clamped, any row may be bought, and purchases go to myLvUP. seigen limits the visible rows to
 * the owned soldiers plus the next one, and other code sets the per-row time bars through
 * myTimeUpdate.
 */
using UnityEngine;

// 兵士リスト：1行が兵士1種類。雇った兵士と、次に雇える兵士までを見せる（行の作りは勇者リストと同じ）
public class ListSoldierContentMane : ListHeroContentMane
{
	private SoldierListContent[] soldierListContent;

	//---行ごとの兵士のバー　見せる行は最初から雇った兵士と次の兵士まで
	public override void setContentList(UIScrollContent[] contentList)
	{
		base.setContentList(contentList);
		soldierListContent = new SoldierListContent[contentList.Length];
		for (int i = 0; i < contentList.Length; i++)
		{
			soldierListContent[i] = contentList[i].soldierListContent;
		}
		seigen();
	}

	protected override int itemTimes()
	{
		// Passes one less than the number of DataMy rows to the scroller.
		return parameMane.dataMy.param.Count - 1;
	}

	//---見せる行を、まだ雇っていない最初の兵士までにする
	public void seigen()
	{
		int[] lvMy = DataVIro7.inst.lvMy;
		// Defaults to the last index when every soldier is owned; lvMy {3,1,0,0} gives 2.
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
			// The fill is elapsed time over total time, so 1.5/6 gives 0.25; a total of zero or
			// less shows an empty bar instead of dividing.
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
		// tStat gets this soldier's stats at its LV plus the multiplier, which SetUnit reads for
		// the gain texts.
		parameHeroMyMana.GetMyLVStat(parameMane.dataMy.param[contentID], tStat, stat.lv + GetBairitu());
		h.imageIcon.sprite = heroGraMane.getSoldier(contentID, 0);
		h.textName.text = L.gTMP("兵士") + " " + (contentID + 1);
		//LV0はまだ雇っていない
		SetUnit(h, stat, contentID, stat.lv == 0 ? L.gTMP("雇う") : L.gTMP("レベルアップ"));
	}

	//---見せる行を決めなおすと、全部の行が書きなおされる
	public override void lvUpButtonUpd()
	{
		if (contentList == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		seigen();
	}

	//---times LVぶんのコインを tCost に入れる
	protected override int GetCost(int id, int times)
	{
		tCost.set(0.0);
		int lv = parameMane.GetMyLVStat(id).lv;
		DataMy.Param param = parameMane.dataMy.param[id];
		// There is no level cap here, so the full count is always returned.
		for (int i = 0; i < times; i++)
		{
			parameHeroMyMana.GetMyLVStat(param, tStat, lv + i, true);
			tCost.plu(tStat.coinNextCost);
		}
		return times;
	}

	protected override bool lvupOK(int contentID)
	{
		return true;
	}

	protected override void lvupParame(int contentID, int times)
	{
		parameMane.myLvUP(contentID, times);
	}
}
