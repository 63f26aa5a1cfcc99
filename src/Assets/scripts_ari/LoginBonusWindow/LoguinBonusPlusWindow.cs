/*
 * Shows the daily login bonus as a grid of 15 day panels. The first Open clones the template panel
 * 15 times and then destroys the template; later opens reuse the clones. Open picks the 15-day
 * page from renzoku, marks claimed days with a half-transparent overlay and writes the reward text
 * from the current panel. When parentRenzoku is above renzoku, it fades the overlays one after
 * another through delayed DOTween calls; otherwise it starts the current panel's animation at
 * once.
 */
using System;
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LoguinBonusPlusWindow : MonoBehaviour 
{
	public LoguinBonusPlusDayPanalOne panelOneP;
	public TextMeshProUGUI titleText;
	public TextMeshProUGUI setumeiText;
	public TextMeshProUGUI updateTimeText;
	Color baseBackUIImageColor;
	
	bool isInit = false;
	void Init(int buleItemLV, int page)
	{
		if ( ! this.isInit)
		{
			this.isInit = true;
			{
				// Midnight UTC moved by the local offset gives the local clock time of the UTC day
				// change; for example, +9h gives 09:00:00 and -5h gives 19:00:00. At zero offset
				// the text is left unchanged.
				DateTime dayStart = new DateTime(2000, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
				TimeSpan localOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
				if (localOffset.TotalSeconds != 0.0)
				{
					this.updateTimeText.text = L.g("更新時間") + " " + dayStart.Add(localOffset).ToString("HH:mm:ss");
				}
			}
		
			Vector2 origin = this.panelOneP.transform.localPosition;
			
			for (int i = 0; i < this.panelOneA.Length; i++)
			{
				LoguinBonusPlusDayPanalOne work = Instantiate(panelOneP, this.panelOneP.transform.parent);
				// Five columns 135 apart and rows 145 lower; i = 7 lands at column 2, row 1, which
				// is origin + (270, -145).
				work.transform.setLocal(origin.x + (i % 5) * 135, origin.y -  (i / 5) * 145);
				work.Set(i, buleItemLV, page);
				this.panelOneA[i] = work;
			}
			// Read before the template is destroyed. Open resets each clone's back colour to this
			// value.
			this.baseBackUIImageColor = this.panelOneP.backUIImage.color;
			Destroy(this.panelOneP.gameObject);
		}
		else
		{
			for (int i = 0; i < this.panelOneA.Length; i++)
			{
				this.panelOneA[i].Set(i, buleItemLV, page);
			}
		}
	}

	/// <summary>
	/// 15 panels, which is 3 rows of 5.
	/// </summary>
	readonly LoguinBonusPlusDayPanalOne[] panelOneA = new LoguinBonusPlusDayPanalOne[15];

	//---renzoku
	void SetDay(int renzoku)
	{
		// Integer division picks the page; renzoku 17 gives page 1, so panels show days 15 to 29.
		int page = renzoku / this.panelOneA.Length;
		
		for (int i = 0; i < this.panelOneA.Length; i++)
		{
			this.panelOneA[i].SetDay(i + page * 15);
		}
	}
	public LoguinBonusPlusDayPanalOne GetCurrentPanel()
	{
		return this.currentPanel;
	}
	LoguinBonusPlusDayPanalOne currentPanel;
	//---renzoku parentRenzoku > renzoku 　初回のみ。データ更新後はrenzoku == parentRenzoku
	public void Open(int parentRenzoku, int renzoku, int buleItemLV)
	{
		//---init
		int page = renzoku / this.panelOneA.Length;
		Init (buleItemLV, page);
		SetDay(renzoku);
		
		this.gameObject.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);
		MainTuchCheck.inst.AddNotTouchObj(this.gameObject);

		int alreadyCheckIndex;
		int currentIndex = -1;
		// Trace for renzoku 16 and parentRenzoku 17: alreadyCheckIndex is 0 and currentIndex is 2,
		// so panels 0 to 2 get overlays and then fade in the order 2, 1, 0.
		if (parentRenzoku > renzoku)
		{
			//---renzoku ---> parentRenzoku
			int rr = renzoku % 15;
			alreadyCheckIndex = rr - 1;
			
			currentIndex = parentRenzoku % 15;
		}
		else
		{
			// With renzoku % 15 = 0 this gives -1, so no panel gets an overlay.
			int rr = renzoku % 15;
			alreadyCheckIndex = rr - 1;
		}
		currentPanel = panelOneA[renzoku % 15];
		// The day count is shown 1-based, so renzoku 0 reads as day 1.
		this.titleText.text = L.g("デイリーボーナス") + " ( " + L.gTMP ("[0]日目").Replace("[0]", (renzoku + 1) + string.Empty) + " )";
		String strr = L.gTMP("以下を獲得しました") + "\n";
		strr += " <sprite=\"GALBETIAEmoji\" index=4> x " + currentPanel.getCry;
		// The second reward is red if there is one, otherwise gold; the text never shows both.
		if (currentPanel.getRed >= 1)
		{
			strr += "     ";
			strr += " <sprite=\"GALBETIAEmoji\" index=6> x " + currentPanel.getRed;
		}
		else if (currentPanel.GetGold >= 1)
		{
			strr += "     ";
			strr += " <sprite=\"GALBETIAEmoji\" index=8> x " + currentPanel.GetGold;
		}
		this.setumeiText.text = strr;
		for (int i = 0; i < this.panelOneA.Length; i++)
		{
			LoguinBonusPlusDayPanalOne work = this.panelOneA[i];
			work.transform.setScale(1.0f);

			if (currentIndex < 0)
			{
				if (i <= alreadyCheckIndex)
				{
					work.overUIImage.gameObject.SetActive(true);
				}
				else
				{
					work.overUIImage.gameObject.SetActive(false);
				}
			}
			else
			{
				if (i <= currentIndex)
				{
					work.overUIImage.gameObject.SetActive(true);
				}
				else
				{
					work.overUIImage.gameObject.SetActive(false);
				}
			}

			// Alpha goes back to 0.5 on every open, because an earlier fade leaves it at 0.
			work.overUIImage.setColorA(0.5f);
			work.backUIImage.color = this.baseBackUIImageColor;
		}
		

		if (parentRenzoku > renzoku)
		{
			// The first delay is 0.12 s, or 0.6 s from parentRenzoku 2 up; the step is 0.4, then
			// 0.375 from 5 and 0.35 from 10. For parentRenzoku 10 and currentIndex 10, panel 10
			// starts at 0.6 s and panel 0 at 4.1 s. The final argument true makes the delays
			// ignore Time.timeScale.
			float _first = 0.12f;
			if (parentRenzoku >= 2)
			{
				_first = 0.6f;
			}

			float oneTime = 0.4f;
			if (parentRenzoku >= 5)
			{
				oneTime = 0.375f;
			}
			if (parentRenzoku >= 10)
			{
				oneTime = 0.35f;
			}
			for (int i = currentIndex, ij = 0; i >= 0; i--, ij++)
			{
				// work is a fresh variable on each pass, so each closure fades its own panel.
				LoguinBonusPlusDayPanalOne work = this.panelOneA[i];
				if (i != 0)
				{
					DOVirtual.DelayedCall(ij * oneTime + _first, () =>
						{
							work.overUIImage.DOFade(0, oneTime).SetEase(Ease.InCirc);
						}, true);
				}
				else
				{
					DOVirtual.DelayedCall(ij * oneTime + _first, () =>
						{
							// The last fade, on panel 0, then calls that panel's CurrentOnAnime.
							work.overUIImage.DOFade(0, oneTime).SetEase(Ease.InCirc).OnComplete(work.CurrentOnAnime);
						}, true);
				}			
			}
		}
		else
		{
			// No animation: the current panel's overlay is hidden and its animation starts at
			// once.
			currentPanel.overUIImage.gameObject.SetActive(false);
			currentPanel.CurrentOnAnime();
		}
	}
	
	public void BUTTON_Setume()
	{
		string title = L.gTMP ("デイリーボーナス");
		string ss = string.Empty;
		ss += L.gTMP ("予言の書") + " LV1" + "\n";
		ss += "  -" + L.gTMP ("ログインボーナスを強化する") + "\n";
		ss += "\n";
		ss += L.gTMP ("予言の書") + " LV2" + "\n";
		ss += "  -" + "<size=95%>" + L.gTMP ("獲得できる数を増や") + "\n</size>";
		ss += "\n";
		ss += L.gTMP ("予言の書") + " LV3" + "\n";
		ss += "  -" + "<size=95%>" + L.gTMP ("獲得できる数を増や") + "\n</size>";
		ss += "  -" + "<size=95%>" + L.gTMP ("ログインしなくても、");
		CommonPopWindow window = OverloadWindowMana.inst.ComMesageButton1(title, ss, L.gTMP ("閉じる"));

		// Applied to the returned popup, these replace its defaults: a fixed font size of 23 turns
		// off auto-sizing, and the window becomes 570x530.
		window.SetTextSize(23);
		window.SetWH(570, 530);
	}
	public void BUTTON_Close()
	{
		AudioMana.ok();
		this.gameObject.SetActive(false);
	}
}
