/*
 * Fills a scrolling list with one row per owned item type. setContentList wires each row's
 * background button to scroll the list and sets the row count, and itemUpdate draws the data for
 * one content id. Every half second, and on enable, lvUpButtonUpd resets the row count if the type
 * count changed and otherwise redraws the visible rows.
 */
using UnityEngine;

// 装備アイテムのリスト：1行が手に入れたアイテム1種類（ItemFuncExtendsの順）
public class ListKakeraContentMane : ExtendsListContentMane
{

	public KakeraParameMane kakeraParaMana;

	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	private float timeUpd;

	private KakeraListContent[] kakeraListContent;

	void Update () {
		timeUpd += Time.deltaTime;
		if (timeUpd > 0.5f)
		{
			lvUpButtonUpd();
			timeUpd = 0.0f;
		}
	}

	public override void setContentList(UIScrollContent[] contentList)
	{
		this.contentList = contentList;

		int l = contentList.Length;
		kakeraListContent = new KakeraListContent[l];
		for (int i = 0; i < l; i++)
		{
			UIScrollContent uisc = contentList[i];
			kakeraListContent[i] = uisc.itemListContent;

			//スクロール用（背景）のボタンのイベントを入れる
			ButtonScriptUpDownExit buttonSU = uisc.buttonScript1;
			buttonSU.buttonId = i;
			buttonSU.up = buttonUp;
			buttonSU.down = buttonDown;
		}

		//手に入れたアイテムの種類の数だけ行を出す
		uiScrollC.setItemTimes(ItemFuncExtends.inst.getItemIDTypeSum() - 1);
	}

	public void buttonUp(int t)
	{
		uiScrollC.buttonUp();
	}

	public void buttonDown(int t)
	{
		uiScrollC.buttonDown();
	}

	public override void itemUpdate(GameObject content, int listID, int contentID)
	{
		ItemParame ip = kakeraParaMana.getData(contentID);
		kakeraListContent[listID].imageIcon.sprite = skillTounokakeraGraMane.item[ip.itemID];
		kakeraListContent[listID].textName.text = ip.name;
		kakeraListContent[listID].textSetumei.text = ip.paraStr;
	}

	public void OnEnable()
	{
		lvUpButtonUpd ();
	}

	//アイテムが増えたら行を作りなおす　LVが上がったら書きなおす
	public void lvUpButtonUpd()
	{
		// Nothing to refresh before setContentList has run.
		if (contentList == null) {
			return;
		}
		// This is the same count setContentList uses: the type sum minus one.
		int t = ItemFuncExtends.inst.getItemIDTypeSum() - 1;
		if (t != uiScrollC.itemTimes) {
			uiScrollC.setItemTimes(t);
			// After a count change this call skips the redraw; the next half-second tick redraws
			// the rows.
			return;
		}
		for (int i = 0; i < contentList.Length; i++)
		{
			if (contentList[i].gameObject.activeSelf) {
				itemUpdate(contentList[i].gameObject, i, uiScrollC.getContentIDFromListID(i));
			}
		}
	}
}
