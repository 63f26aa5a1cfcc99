/*
 * One day's cell on a 15-day page: Set works out and shows getCry, getRed and GetGold, SetDay
 * writes the label, and CurrentOnAnime highlights today's cell.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// 予言の書のデイリーボーナス（15日で1ページ）の1日分のマス
public class LoguinBonusPlusDayPanalOne : MonoBehaviour
{
	public Image backUIImage;
	public Image overUIImage;

	public TextMeshProUGUI dayText;
	public TextMeshProUGUI cryText;
	public GameObject redObj;
	public GameObject goldObj;

	public Color currentColor = new Color(1f, 0.85f, 0.3f);

	public int getCry;
	public int getRed;
	public int GetGold;

	//---i:ページ内の何日目(0～14) buleItemLV:予言の書のLV
	public void Set(int i, int buleItemLV, int page)
	{
		// 普通のデイリーボーナス(8～)より多く、5日ごとに増える
		getCry = 10 + (i / 5) * 2 + (page < 5 ? page : 5);
		// Example: i 7, page 3 and level 2 give 10 + (7/5)*2 + 3 + 5 = 20; the page adds at most
		// 5.
		if (buleItemLV >= 2)
		{
			getCry += 5;
		}
		getRed = 0;
		GetGold = 0;
		// Day 14 gives gold instead of red, so red falls only on days 4 and 9.
		if (i == 14)
		{
			GetGold = 1;
		}
		else if (i % 5 == 4)
		{
			getRed = buleItemLV >= 2 ? 2 : 1;
		}
		cryText.text = "x" + getCry;
		redObj.SetActive(getRed >= 1);
		goldObj.SetActive(GetGold >= 1);
	}

	public void SetDay(int day)
	{
		dayText.text = L.gTMP("[0]日目").Replace("[0]", (day + 1) + string.Empty);
	}

	//---今日のマス
	public void CurrentOnAnime()
	{
		backUIImage.color = currentColor;
		transform.localScale = new Vector3(1.15f, 1.15f, 1f);
		transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
	}
}
