/*
 * Builds an info panel showing the player's item grid and three sets of HP/ATK figures, and opens
 * a popup that breaks down attack bonuses. infoStart caches myManaC from mainParaMana and must run
 * before anything that reads it. It rebuilds the item grid through infoSetItem and then fills the
 * hero, basaka and mazin stats from the hero's level parameters. infoUpdFunc refreshes the title
 * and body text from mainParaMana. kougekiryokuSetumeiButtonON reads item parameters from
 * kakeraParaMana and opens a CommonPopWindow.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoWindow : MonoBehaviour
{
	public MainParameMana mainParaMana;

	private MyManager myManaC;

	public Text atkLabel1;

	public Text atkLabel2;

	public Text atkLabel3;

	public Text windowInfoText;

	public Text windowInfoAnsText;

	public GameObject infoItemObj;

	public GameObject infoItemMiniObj;

	public GameObject maskObj;

	public TextMeshProUGUI heroHP;

	public TextMeshProUGUI heroATK;

	public TextMeshProUGUI basakaHP;

	public TextMeshProUGUI basakaATK;

	public TextMeshProUGUI mazinHP;

	public TextMeshProUGUI mazinATK;

	public Image basakaIm;

	public Image mazinIm;

	/// <summary>
	/// Grid origin, taken from the template's local position on the first infoSetItem call and
	/// reused for every later rebuild.
	/// </summary>
	private Vector3 firstPos = Vector3.zero;

	private Color basakaColor = new Color(0.882353f, 0f, 0f);

	private void Start()
	{
		atkLabel3.text = (atkLabel2.text = (atkLabel1.text = L.g("攻撃力")));
	}

	/// <summary>
	/// Does nothing while the panel is inactive. The title is fetched only while it is empty, so a
	/// title once set is never replaced, but the body text is refreshed on every call.
	/// </summary>
	public void infoUpdFunc()
	{
		if (base.gameObject.activeInHierarchy)
		{
			if (windowInfoText.text == string.Empty)
			{
				windowInfoText.text = mainParaMana.getInfoTitle();
			}
			windowInfoAnsText.text = mainParaMana.getInfoData();
		}
	}

	public void infoStart()
	{
		myManaC = mainParaMana.mainC.myMana;
		infoSetItem();
		dataMyPrame lvMyHeroParame = myManaC.getLvMyHeroParame();
		BigDoubleGALBETIA hp = lvMyHeroParame.hp;
		BigDoubleGALBETIA atk = lvMyHeroParame.atk;
		heroHP.text = L.Tani(hp);
		heroATK.text = L.Tani(atk);
		// The values are copied so that kakeru and plu work on new objects and not on the hp and
		// atk of lvMyHeroParame.
		BigDoubleGALBETIA bigDoubleGALBETIA = new BigDoubleGALBETIA(hp);
		BigDoubleGALBETIA bigDoubleGALBETIA2 = new BigDoubleGALBETIA(atk);
		bigDoubleGALBETIA.kakeru(3.0 * myManaC.item7BaersakaNouryoku);
		bigDoubleGALBETIA2.kakeru(5.0 * myManaC.item7BaersakaNouryoku);
		basakaHP.text = L.Tani(bigDoubleGALBETIA);
		basakaATK.text = L.Tani(bigDoubleGALBETIA2);
		// The same two objects are reused for the mazin figures: set resets them to the hero
		// values before kakeru with 18 and 10 (times item7BaersakaNouryoku), then plu adds
		// hp.getKakeru(14.0) and atk.getKakeru(5.0).
		bigDoubleGALBETIA.set(hp);
		bigDoubleGALBETIA.kakeru(18.0 * myManaC.item7BaersakaNouryoku);
		bigDoubleGALBETIA.plu(hp.getKakeru(14.0));
		bigDoubleGALBETIA2.set(atk);
		bigDoubleGALBETIA2.kakeru(10.0 * myManaC.item7BaersakaNouryoku);
		bigDoubleGALBETIA2.plu(atk.getKakeru(5.0));
		mazinHP.text = L.Tani(bigDoubleGALBETIA);
		mazinATK.text = L.Tani(bigDoubleGALBETIA2);
		// A result of 2 shows both forms, 1 shows basaka and hides mazin, and any other value
		// hides both. A hidden form gets a black icon and "?" text in place of its stats.
		int heroBsakaMazinNum = myManaC.getHeroBsakaMazinNum();
		if (heroBsakaMazinNum == 2)
		{
			basakaIm.color = basakaColor;
			mazinIm.color = Color.white;
			return;
		}
		if (heroBsakaMazinNum == 1)
		{
			basakaIm.color = basakaColor;
			mazinIm.color = Color.black;
			mazinHP.text = (mazinATK.text = "?  ?  ?  ?  ?");
			return;
		}
		basakaIm.color = Color.black;
		mazinIm.color = Color.black;
		basakaHP.text = (basakaATK.text = "?  ?  ?  ?  ?");
		mazinHP.text = (mazinATK.text = "?  ?  ?  ?  ?");
	}

	/// <summary>
	/// Rebuilds the item grid, 11 cells per row, by cloning a template cell. The full-size template
	/// is used, or the mini one from 45 item types upward. Filled cells come first, then "?" cells
	/// pad the display up to the capped count.
	/// </summary>
	public void infoSetItem()
	{
		infoItemObj.SetActive(value: false);
		infoItemMiniObj.SetActive(value: false);
		int itemIDTypeSum = ItemFuncExtends.inst.getItemIDTypeSum();
		// Number of rows needed, rounded up: 23 types gives (int)(22.9999/11)+1 = 3, 44 gives 4,
		// and 45 gives 5, which switches to the mini template.
		int lines = (int)((itemIDTypeSum - 0.0001f) / 11f) + 1;
		// One spare row on top of the rounded-up count, so 23 types gives 33/11+1 = 4 rows, or 44
		// cells. Zero types still gives 1 row.
		int showLines = (itemIDTypeSum + 10) / 11 + 1;
		float itemH = 68.55f;
		infoItemMiniObj.name = (infoItemObj.name = "moto");
		GameObject moto = infoItemObj;
		if (lines >= 5)
		{
			itemH = 62f;
			moto = infoItemMiniObj;
		}
		int showMax = showLines * 11;
		// Parent height for the shown rows: with 4 rows at 68.55 it is 30 + 274.2 - 4.55 = 299.65.
		float height = 30f + showLines * itemH - 4.55f;
		RectTransform parentRT = moto.transform.parent.gameObject.GetComponent<RectTransform>();
		parentRT.sizeDelta = new Vector2(parentRT.sizeDelta.x, height);
		Sprite[] item = mainParaMana.skillTounokakeraGraMane.item;
		moto.name = "moto";
		if (firstPos == Vector3.zero)
		{
			firstPos = moto.transform.localPosition;
		}
		// Both templates were renamed "moto", so they survive here while clones from earlier
		// rebuilds, which carry Unity's "(Clone)" suffix, are destroyed.
		foreach (Transform child in moto.transform.parent)
		{
			if (child.name != "moto" && child.name != "mask")
			{
				Object.Destroy(child.gameObject);
			}
		}
		// With no item types the whole grid parent is hidden.
		moto.transform.parent.gameObject.SetActive(itemIDTypeSum != 0);
		// The number of cells created is capped at the shown rows times 11.
		int itemSyuMaxTimes = mainParaMana.kakeraParaMana.getItemSyuMaxTimes();
		if (itemSyuMaxTimes > showMax)
		{
			itemSyuMaxTimes = showMax;
		}
		for (int i = 0; i < itemSyuMaxTimes; i++)
		{
			// The template was deactivated above, so each clone starts inactive and is shown only
			// when it gets an item or a "?". A negative item ID leaves its cell hidden.
			GameObject obj = Object.Instantiate(moto, Vector3.one, Quaternion.identity);
			obj.transform.SetParent(moto.transform.parent);
			obj.transform.localScale = Vector3.one;
			// Cell i sits at column i % 11 and row i / 11. For example, i = 13 is offset by 137.1
			// in x and one itemH down. The x step is 68.55 for both templates.
			obj.transform.localPosition = firstPos + new Vector3(68.55f * (i % 11), (0f - itemH) * (i / 11));
			InfoItem infoItem = obj.GetComponent<InfoItem>();
			if (i < itemIDTypeSum)
			{
				int itemID = ItemFuncExtends.inst.getItemID(i);
				if (itemID >= 0)
				{
					int itemLV = ItemFuncExtends.inst.getItemLV(itemID);
					// For item 46 only, KakeraParameMane.fireSorwdHenkinTimes is subtracted from
					// the displayed level.
					if (itemID == 46)
					{
						itemLV -= KakeraParameMane.fireSorwdHenkinTimes;
					}
					infoItem.ico.sprite = item[itemID];
					infoItem.lv.text = itemLV + "LV";
					obj.SetActive(value: true);
				}
			}
			else
			{
				infoItem.hatena.gameObject.SetActive(value: true);
				infoItem.ico.gameObject.SetActive(value: false);
				infoItem.lv.gameObject.SetActive(value: false);
				obj.SetActive(value: true);
			}
		}
		// Moves the mask to the end of the sibling list so it draws over the newly added cells.
		maskObj.transform.SetAsLastSibling();
		moto.SetActive(value: false);
	}

	/// <summary>
	/// Lists seven items in the order of IDs 2, 30, 32, 46, 48, 35, 38. Any item at level 0 shows a
	/// "?" line. The text then shows three cumulative percentage totals.
	/// </summary>
	public void kougekiryokuSetumeiButtonON()
	{
		AudioMana.ok();
		int textSize = 20;
		string text = string.Empty;
		ItemParame kItem = mainParaMana.kakeraParaMana.GetDataFromIID(2);
		ItemParame kItem2 = mainParaMana.kakeraParaMana.GetDataFromIID(30);
		ItemParame kItem3 = mainParaMana.kakeraParaMana.GetDataFromIID(32);
		ItemParame kItem4 = mainParaMana.kakeraParaMana.GetDataFromIID(35);
		ItemParame kItem5 = mainParaMana.kakeraParaMana.GetDataFromIID(38);
		ItemParame kItem6 = mainParaMana.kakeraParaMana.GetDataFromIID(48);
		ItemParame kItem7 = mainParaMana.kakeraParaMana.GetDataFromIID(46);
		// Item 48's percentage comes from getPara48_49_50_tubo and not from its para field. Item
		// 46 uses para2.
		float para48_49_50_tubo = mainParaMana.kakeraParaMana.getPara48_49_50_tubo(48);
		text = text + L.g("■") + "<b>" + L.g("装備アイテム") + "</b>\n";
		string perItem2 = L.Tani(kItem.para) + "%";
		string perItem30 = L.Tani(kItem2.para) + "%";
		string perItem32 = L.Tani(kItem3.para) + "%";
		string perItem35 = L.Tani(kItem4.para) + "%";
		string perItem38 = L.Tani(kItem5.para) + "%";
		string perItem46 = L.Tani(kItem7.para2) + "%";
		string perItem48 = para48_49_50_tubo + "%";
		string hatenaLine = " ?  ?  ?  ?  ?\n";
		if (kItem.lv != 0)
		{
			text = text + " " + kItem.name + " ( " + perItem2 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		if (kItem2.lv != 0)
		{
			text = text + " " + kItem2.name + " ( " + perItem30 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		if (kItem3.lv != 0)
		{
			text = text + " " + kItem3.name + " ( " + perItem32 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		if (kItem7.lv != 0)
		{
			text = text + " " + kItem7.name + " ( " + perItem46 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		if (kItem6.lv != 0)
		{
			text = text + " " + kItem6.name + " ( " + perItem48 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		if (kItem4.lv != 0)
		{
			text = text + " " + kItem4.name + " ( " + perItem35 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		if (kItem5.lv != 0)
		{
			text = text + " " + kItem5.name + " ( " + perItem38 + " )\n";
		}
		else
		{
			text += hatenaLine;
		}
		text += "\n";
		// Items 2, 30, 32 and 46 add together, and the 48 term multiplies that sum. The next
		// totals also multiply by item 35, then item 38. For example, 10% and 20% with 50% from
		// item 48 give 1.3 × 1.5 × 100 − 100 = 95%. The totals use the para values whatever the
		// item levels are.
		float para = (1f + kItem.para * 0.01f + kItem2.para * 0.01f + kItem3.para * 0.01f + kItem7.para2 * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f;
		string perKihon = L.Tani(para);
		float para2 = (1f + kItem.para * 0.01f + kItem2.para * 0.01f + kItem3.para * 0.01f + kItem7.para2 * 0.01f) * (1f + kItem4.para * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f;
		string per1000LV = L.Tani(para2);
		float para3 = (1f + kItem.para * 0.01f + kItem2.para * 0.01f + kItem3.para * 0.01f + kItem7.para2 * 0.01f) * (1f + kItem4.para * 0.01f) * (1f + kItem5.para * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f;
		string per10000LV = L.Tani(para3);
		text = text + L.g("■") + "<b>" + L.g("基本値") + "</b>\n";
		text = text + "  ( " + perItem2;
		if (kItem2.lv != 0)
		{
			text = text + " + " + perItem30;
		}
		if (kItem3.lv != 0)
		{
			text = text + " + " + perItem32;
		}
		if (kItem7.lv != 0)
		{
			text = text + " + " + perItem46;
		}
		text += " )";
		if (kItem6.lv != 0)
		{
			text = text + " x " + perItem48;
		}
		text = text + "\n  = " + perKihon + "%\n";
		text += "\n";
		text = text + L.g("■") + "<b>" + L.g("1000LV以上の兵士") + "</b>\n";
		// This section's formula is shown only when item 35 has a level; otherwise a "?" line is
		// shown. The 10000LV section does the same with item 38.
		if (kItem4.lv != 0)
		{
			text = text + "  ( " + perItem2;
			if (kItem2.lv != 0)
			{
				text = text + " + " + perItem30;
			}
			if (kItem3.lv != 0)
			{
				text = text + " + " + perItem32;
			}
			if (kItem7.lv != 0)
			{
				text = text + " + " + perItem46;
			}
			text += " )";
			if (kItem6.lv != 0)
			{
				text = text + " x " + perItem48;
			}
			if (kItem4.lv != 0)
			{
				text = text + " x " + perItem35;
			}
			text = text + "\n = " + per1000LV + "%\n";
		}
		else
		{
			text += hatenaLine;
		}
		text += "\n";
		text = text + L.g("■") + "<b>" + L.g("10000LV以上の兵士") + "</b>\n";
		if (kItem5.lv != 0)
		{
			text = text + "  ( " + perItem2;
			if (kItem2.lv != 0)
			{
				text = text + " + " + perItem30;
			}
			if (kItem3.lv != 0)
			{
				text = text + " + " + perItem32;
			}
			if (kItem7.lv != 0)
			{
				text = text + " + " + perItem46;
			}
			text += " )";
			if (kItem6.lv != 0)
			{
				text = text + " x " + perItem48;
			}
			if (kItem4.lv != 0)
			{
				text = text + " x " + perItem35;
			}
			if (kItem5.lv != 0)
			{
				text = text + " x " + perItem38;
			}
			text = text + "\n = " + per10000LV + "%\n";
		}
		else
		{
			text += hatenaLine;
		}
		// The popup is fixed at 720×700 with text size 20 and line spacing -10 so the long
		// breakdown fits.
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(L.g("攻撃力"), text, L.gTMP("閉じる"));
		commonPopWindow.SetWH(720f, 700f);
		commonPopWindow.SetTextSize(textSize);
		commonPopWindow.SetTextAutoMax(textSize);
		commonPopWindow.SetLineSpacing(-10f);
	}
}
