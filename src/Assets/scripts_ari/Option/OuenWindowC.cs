/*
 * A three-step support prompt. The first panel asks a question: yes leads to the yes panel
 * (review, report, later) and no leads to the no panel (report, close). Each step registers its
 * own back-key handler, and every button removes it before moving on. Mode 0 starts at the
 * question with a "later" label, mode 1 goes straight to the yes panel, and any other mode shows
 * no panel. Choices pass 1 or 2 to snsFunc.cVarRebyuOFF.
 */
using UnityEngine;

public class OuenWindowC : MonoBehaviour
{
	public SnsFunc snsFunc;
	public GameObject win1;
	public GameObject winYES;
	public GameObject winNO;
	public UnityEngine.UI.Text yesSetumei;
	public UnityEngine.UI.Text atodeText;
	public UnityEngine.UI.Text[] textLabelList1;
	public UnityEngine.UI.Text[] textLabelList2;
	public UnityEngine.UI.Text[] textLabelList3;
	void Start()
	{
		textLabelList1[0].text = L.g("このゲームは面白いですか");
		textLabelList1[1].text = L.g("はい！");
		textLabelList1[2].text = L.g("いいえ");
		
		textLabelList2[0].text = L.g("レビュー");
		textLabelList2[1].text = L.g("応援報告");
		
		textLabelList3[0].text = L.g("不具合があれば");
		textLabelList3[1].text = L.g("応援報告");
		textLabelList3[2].text = L.g("閉じる");
	}
	int mode;
	public void ouenWinStart(int mode)
	{
		this.mode = mode;
		win1.SetActive(false);
		winYES.SetActive(false);
		winNO.SetActive(false);
		if (mode == 0)
		{
			this.atodeText.text = L.g("後で");
			win1Start();
		}
		else if (mode == 1)
		{
			this.atodeText.text = L.g("閉じる");
			win1Start();
			// win1Start registers win1NO, then win1YES removes it and registers winYES_atode, so
			// the back key goes to the yes panel.
			win1YES();
		}
		this.yesSetumei.text = "\n" + L.g("応援してくれると嬉しい") + "<size=21>\n\n\n" + L.g("不具合があれば") + "</size>";
	}
	void win1Start()
	{
		this.gameObject.SetActive(true);
		win1.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(gameObject, win1NO);
	}
	public void win1YES()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		win1.SetActive(false);
		winYesStart();
	}
	public void win1NO()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		win1.SetActive(false);
		winNoStart();
		snsFunc.cVarRebyuOFF(2);
	}


	void winYesStart()
	{
		winYES.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(gameObject, winYES_atode);
	}
	public void winYES_rebyu()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		snsFunc.rebyu();
		winYES.SetActive(false);
		this.gameObject.SetActive(false);
	}
	public void winYES_houkoku()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		// Opens the options first and then the report subwindow, so closing the report returns to
		// the main options through OptionMana.BUTTON_Close.
		snsFunc.mainParaMana.windowUIMana.optionMana.optionStart();
		snsFunc.mainParaMana.windowUIMana.optionMana.BUTTON_Houkoku();
		winYES.SetActive(false);
		this.gameObject.SetActive(false);
		snsFunc.cVarRebyuOFF(2);
	}
	public void winYES_atode()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		winYES.SetActive(false);
		this.gameObject.SetActive(false);
		// "Later" from mode 0 passes 1; from mode 1 it passes 2, the same value the no and report
		// choices pass.
		if (this.mode == 0)
		{
			snsFunc.cVarRebyuOFF(1);
		}
		else
		{
			snsFunc.cVarRebyuOFF(2);
		}
	}

	void winNoStart()
	{
		winNO.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(gameObject, winNO_close);
	}
	public void winNO_houkoku()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		snsFunc.mainParaMana.windowUIMana.optionMana.optionStart();
		snsFunc.mainParaMana.windowUIMana.optionMana.BUTTON_Houkoku();
		winNO.SetActive(false);
		this.gameObject.SetActive(false);
	}
	public void winNO_close()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
		winNO.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
