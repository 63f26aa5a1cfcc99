/*
 * Shows a rewarded-video-ad prompt: Open sets its fixed labels once, then picks one of two reward
 * panels from a parameter read on each open. Close and the watch button each increment and save
 * their own counter, index 8 and 7 respectively.
 */
using TMPro;
using UnityEngine;

public class DougaAdKakuninWindow : ExtWindow
{
	public TextMeshProUGUI[] textList;

	public GameObject AoiSuisyouHousyuIco;

	public GameObject tuuzouObj;

	public GameObject aoiSuisyouObj;

	private bool isInit;

	public override void Open()
	{
		WinActiveTrueAndEscape();
		if (!isInit)
		{
			isInit = true;
			textList[0].text = L.gTMP("ボーナス！");
			textList[2].text = L.gTMP("動画を見る");
			textList[3].text = L.gTMP("獲得");
			textList[4].text = "x 2" + L.gTMP("～") + "4";
			textList[5].text = "x 0" + L.gTMP("～") + "2";
			textList[6].text = L.gTMP("動画を見る");
		}
		float para = MainGame.inst.mainParaMana.kakeraParaMana.getPara(55);
		// Values of 1 or more show the alternate panel and its icon; anything lower shows the
		// default panel.
		if (para >= 1f)
		{
			tuuzouObj.SetActive(value: false);
			aoiSuisyouObj.SetActive(value: true);
			AoiSuisyouHousyuIco.SetActive(value: true);
			textList[1].text = L.gTMP("動画広告を見たら以下獲得");
		}
		else
		{
			tuuzouObj.SetActive(value: true);
			aoiSuisyouObj.SetActive(value: false);
			AoiSuisyouHousyuIco.SetActive(value: false);
			textList[1].text = L.g("動画広告を見てク");
		}
	}

	public override void Close()
	{
		WinActiveFalse();
		int num = (int)DataVIro81Wrapper.inst.getGEI(8);
		num++;
		DataVIro81Wrapper.inst.setGEI_Save(8, num);
	}

	public void BUTTON_Close()
	{
		Close();
	}

	public void BUTTON_Show()
	{
		int num = (int)DataVIro81Wrapper.inst.getGEI(7);
		num++;
		DataVIro81Wrapper.inst.setGEI_Save(7, num);
		// Hides the object directly rather than through Close, so the index 8 counter is not
		// incremented on this path.
		base.gameObject.SetActive(value: false);
		AdUtils.loadRewardVideoAd();
	}
}
