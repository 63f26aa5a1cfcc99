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

	private Vector3 firstPos = Vector3.zero;

	private Color basakaColor = new Color(0.882353f, 0f, 0f);

	private void Start()
	{
		atkLabel3.text = (atkLabel2.text = (atkLabel1.text = L.g("攻撃力")));
	}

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
		BigDoubleGALBETIA bigDoubleGALBETIA = new BigDoubleGALBETIA(hp);
		BigDoubleGALBETIA bigDoubleGALBETIA2 = new BigDoubleGALBETIA(atk);
		bigDoubleGALBETIA.kakeru(3.0 * myManaC.item7BaersakaNouryoku);
		bigDoubleGALBETIA2.kakeru(5.0 * myManaC.item7BaersakaNouryoku);
		basakaHP.text = L.Tani(bigDoubleGALBETIA);
		basakaATK.text = L.Tani(bigDoubleGALBETIA2);
		bigDoubleGALBETIA.set(hp);
		bigDoubleGALBETIA.kakeru(18.0 * myManaC.item7BaersakaNouryoku);
		bigDoubleGALBETIA.plu(hp.getKakeru(14.0));
		bigDoubleGALBETIA2.set(atk);
		bigDoubleGALBETIA2.kakeru(10.0 * myManaC.item7BaersakaNouryoku);
		bigDoubleGALBETIA2.plu(atk.getKakeru(5.0));
		mazinHP.text = L.Tani(bigDoubleGALBETIA);
		mazinATK.text = L.Tani(bigDoubleGALBETIA2);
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

	public void infoSetItem()
	{
		infoItemObj.SetActive(value: false);
		infoItemMiniObj.SetActive(value: false);
		int itemIDTypeSum = ItemFuncExtends.inst.getItemIDTypeSum();
		int num = (int)(((float)itemIDTypeSum - 0.0001f) / 11f) + 1;
		int num2 = (itemIDTypeSum + 10) / 11 + 1;
		float num3 = 68.55f;
		infoItemMiniObj.name = (infoItemObj.name = "moto");
		GameObject gameObject2 = infoItemObj;
		if (num >= 5)
		{
			num3 = 62f;
			gameObject2 = infoItemMiniObj;
		}
		int num4 = num2 * 11;
		float num5 = 30f + (float)num2 * num3 - 4.55f;
		RectTransform component = gameObject2.transform.parent.gameObject.GetComponent<RectTransform>();
		component.sizeDelta = new Vector2(component.sizeDelta.x, num5);
		Sprite[] item = mainParaMana.skillTounokakeraGraMane.item;
		gameObject2.name = "moto";
		if (firstPos == Vector3.zero)
		{
			firstPos = gameObject2.transform.localPosition;
		}
		foreach (Transform item2 in gameObject2.transform.parent)
		{
			if (item2.name != "moto" && item2.name != "mask")
			{
				Object.Destroy(item2.gameObject);
			}
		}
		gameObject2.transform.parent.gameObject.SetActive(itemIDTypeSum != 0);
		int itemSyuMaxTimes = mainParaMana.kakeraParaMana.getItemSyuMaxTimes();
		if (itemSyuMaxTimes > num4)
		{
			itemSyuMaxTimes = num4;
		}
		for (int i = 0; i < itemSyuMaxTimes; i++)
		{
			GameObject obj = Object.Instantiate(gameObject2, Vector3.one, Quaternion.identity);
			obj.transform.SetParent(gameObject2.transform.parent);
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = firstPos + new Vector3(68.55f * (float)(i % 11), (0f - num3) * (float)(i / 11));
			InfoItem component2 = obj.GetComponent<InfoItem>();
			if (i < itemIDTypeSum)
			{
				int itemID = ItemFuncExtends.inst.getItemID(i);
				if (itemID >= 0)
				{
					int itemLV = ItemFuncExtends.inst.getItemLV(itemID);
					if (itemID == 46)
					{
						itemLV -= KakeraParameMane.fireSorwdHenkinTimes;
					}
					component2.ico.sprite = item[itemID];
					component2.lv.text = itemLV + "LV";
					obj.SetActive(value: true);
				}
			}
			else
			{
				component2.hatena.gameObject.SetActive(value: true);
				component2.ico.gameObject.SetActive(value: false);
				component2.lv.gameObject.SetActive(value: false);
				obj.SetActive(value: true);
			}
		}
		maskObj.transform.SetAsLastSibling();
		gameObject2.SetActive(value: false);
	}

	public void kougekiryokuSetumeiButtonON()
	{
		AudioMana.ok();
		int num = 20;
		string text = string.Empty;
		ItemParame kItem = mainParaMana.kakeraParaMana.GetDataFromIID(2);
		ItemParame kItem2 = mainParaMana.kakeraParaMana.GetDataFromIID(30);
		ItemParame kItem3 = mainParaMana.kakeraParaMana.GetDataFromIID(32);
		ItemParame kItem4 = mainParaMana.kakeraParaMana.GetDataFromIID(35);
		ItemParame kItem5 = mainParaMana.kakeraParaMana.GetDataFromIID(38);
		ItemParame kItem6 = mainParaMana.kakeraParaMana.GetDataFromIID(48);
		ItemParame kItem7 = mainParaMana.kakeraParaMana.GetDataFromIID(46);
		float para48_49_50_tubo = mainParaMana.kakeraParaMana.getPara48_49_50_tubo(48);
		text = text + L.g("■") + "<b>" + L.g("装備アイテム") + "</b>\n";
		string text2 = L.Tani(kItem.para) + "%";
		string text3 = L.Tani(kItem2.para) + "%";
		string text4 = L.Tani(kItem3.para) + "%";
		string text5 = L.Tani(kItem4.para) + "%";
		string text6 = L.Tani(kItem5.para) + "%";
		string text7 = L.Tani(kItem7.para2) + "%";
		string text8 = para48_49_50_tubo + "%";
		string text9 = " ?  ?  ?  ?  ?\n";
		if (kItem.lv != 0)
		{
			text = text + " " + kItem.name + " ( " + text2 + " )\n";
		}
		else
		{
			text += text9;
		}
		if (kItem2.lv != 0)
		{
			text = text + " " + kItem2.name + " ( " + text3 + " )\n";
		}
		else
		{
			text += text9;
		}
		if (kItem3.lv != 0)
		{
			text = text + " " + kItem3.name + " ( " + text4 + " )\n";
		}
		else
		{
			text += text9;
		}
		if (kItem7.lv != 0)
		{
			text = text + " " + kItem7.name + " ( " + text7 + " )\n";
		}
		else
		{
			text += text9;
		}
		if (kItem6.lv != 0)
		{
			text = text + " " + kItem6.name + " ( " + text8 + " )\n";
		}
		else
		{
			text += text9;
		}
		if (kItem4.lv != 0)
		{
			text = text + " " + kItem4.name + " ( " + text5 + " )\n";
		}
		else
		{
			text += text9;
		}
		if (kItem5.lv != 0)
		{
			text = text + " " + kItem5.name + " ( " + text6 + " )\n";
		}
		else
		{
			text += text9;
		}
		text += "\n";
		float para = (1f + kItem.para * 0.01f + kItem2.para * 0.01f + kItem3.para * 0.01f + kItem7.para2 * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f;
		string text10 = L.Tani(para);
		float para2 = (1f + kItem.para * 0.01f + kItem2.para * 0.01f + kItem3.para * 0.01f + kItem7.para2 * 0.01f) * (1f + kItem4.para * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f;
		string text11 = L.Tani(para2);
		float para3 = (1f + kItem.para * 0.01f + kItem2.para * 0.01f + kItem3.para * 0.01f + kItem7.para2 * 0.01f) * (1f + kItem4.para * 0.01f) * (1f + kItem5.para * 0.01f) * (1f + para48_49_50_tubo * 0.01f) * 100f - 100f;
		string text12 = L.Tani(para3);
		text = text + L.g("■") + "<b>" + L.g("基本値") + "</b>\n";
		text = text + "  ( " + text2;
		if (kItem2.lv != 0)
		{
			text = text + " + " + text3;
		}
		if (kItem3.lv != 0)
		{
			text = text + " + " + text4;
		}
		if (kItem7.lv != 0)
		{
			text = text + " + " + text7;
		}
		text += " )";
		if (kItem6.lv != 0)
		{
			text = text + " x " + text8;
		}
		text = text + "\n  = " + text10 + "%\n";
		text += "\n";
		text = text + L.g("■") + "<b>" + L.g("1000LV以上の兵士") + "</b>\n";
		if (kItem4.lv != 0)
		{
			text = text + "  ( " + text2;
			if (kItem2.lv != 0)
			{
				text = text + " + " + text3;
			}
			if (kItem3.lv != 0)
			{
				text = text + " + " + text4;
			}
			if (kItem7.lv != 0)
			{
				text = text + " + " + text7;
			}
			text += " )";
			if (kItem6.lv != 0)
			{
				text = text + " x " + text8;
			}
			if (kItem4.lv != 0)
			{
				text = text + " x " + text5;
			}
			text = text + "\n = " + text11 + "%\n";
		}
		else
		{
			text += text9;
		}
		text += "\n";
		text = text + L.g("■") + "<b>" + L.g("10000LV以上の兵士") + "</b>\n";
		if (kItem5.lv != 0)
		{
			text = text + "  ( " + text2;
			if (kItem2.lv != 0)
			{
				text = text + " + " + text3;
			}
			if (kItem3.lv != 0)
			{
				text = text + " + " + text4;
			}
			if (kItem7.lv != 0)
			{
				text = text + " + " + text7;
			}
			text += " )";
			if (kItem6.lv != 0)
			{
				text = text + " x " + text8;
			}
			if (kItem4.lv != 0)
			{
				text = text + " x " + text5;
			}
			if (kItem5.lv != 0)
			{
				text = text + " x " + text6;
			}
			text = text + "\n = " + text12 + "%\n";
		}
		else
		{
			text += text9;
		}
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(L.g("攻撃力"), text, L.gTMP("閉じる"));
		commonPopWindow.SetWH(720f, 700f);
		commonPopWindow.SetTextSize(num);
		commonPopWindow.SetTextAutoMax(num);
		commonPopWindow.SetLineSpacing(-10f);
	}
}
