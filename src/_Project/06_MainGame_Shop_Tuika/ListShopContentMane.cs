/*
 * Runs a scrolling shop list whose rows are recycled. setContentList copies each row's UI parts
 * into parallel arrays indexed by list position and wires the row buttons to the handlers here.
 * itemUpdate repaints a row whenever the scroller assigns it a content ID. Content 0 and content 3
 * and up are paid for with daiyaCost through mainParaMana. Contents 1 and 2 start a reward video
 * unless ads are removed. Content 3 and up can also go through a paid flow: lvup2 sends a server
 * request, fireSordWindStart shows the confirmation, and lvup2buy passes the stored lvup2ttttt to
 * UnityIAP_Mediator.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ListShopContentMane : ExtendsListContentMane
{

    public ShopParameMane shopParameMane;

    public MainParameMana mainParaMana;

    public SkillTounokakeraGraMan skillTounokakeraGraMane;

    public MyManager myManaC;
    public MainGameUI mainUIC;

    private float timeUpd;

    /// <summary>
    /// Countdown in seconds, lowered every frame. Paid attempts are refused while it is zero or
    /// above. Each attempt, and each declined confirmation, sets it to 4, so the starting value of
    /// -1 lets the first attempt through at once.
    /// </summary>
    private float kakinKankakuTime = -1;

    /// <summary>
    /// These arrays are indexed by list ID, meaning the row slot, not by content ID. They are
    /// filled only in setContentList, so every method that reads them needs that call to have run
    /// first.
    /// </summary>
    private Button[] buttonLVUP;

    private Button[] buttonKounyu2;

    /// <summary>
    /// 強化ボタン横のアイコン
    /// </summary>
    private Image[] buttonIcon;

    /// <summary>
    /// いちばんおおきいアイコン
    /// </summary>
    private Image[] imageIcon;
    private RectTransform[] imageIconRT;

    private Text[] textName;

    private Text[] textSetumei;

    private Text[] textCost;
    private Text[] textKounyu2Cost;
    private Text[] textLvUpTitle;
    private Text[] textKounyu2Title;
    private GameObject[] buttonKounyu2Obj;

    private int seigenID;



	// Update is called once per frame
	void Update () {
        // Never clamped, so it keeps falling below zero; lvup2 only checks whether it is negative.
        kakinKankakuTime -= Time.deltaTime;

	    timeUpd += Time.deltaTime;
        // timeUpd is reset to 0 rather than reduced by 0.5, so any time beyond the threshold is
        // dropped. This refreshes only the rows showing content 0 and 1.
        if (timeUpd > 0.5f)
        {
            ButtonUpd_id1id2();
            timeUpd = 0.0f;
        }
	}

	public override void setContentList(UIScrollContent[] contentList)
	{
		this.contentList = contentList;


		//contentListのサイズが確定したので、UIの配列を作る
		int l = contentList.Length;
		//lvUpとして使う
		buttonLVUP = new Button[l];
		//アイコンの上に合わせるボタン
		buttonIcon = new Image[l];
		imageIcon = new Image[l];
		imageIconRT = new RectTransform[l];
		textName = new Text[l];
		textSetumei = new Text[l];
		textCost = new Text[l];
		textKounyu2Cost = new Text[l];
		textLvUpTitle = new Text[l];
		textKounyu2Title = new Text[l];
		buttonKounyu2Obj = new GameObject[l];


		// Each purchase button sends its press and release to uiScrollC, like the background
		// button. On click, the level-up button calls buttonClick and the second button calls
		// buttonClick2. buttonId is the slot index i, so every handler receives a list ID.
		for (int i = 0; i < l; i++)
		{
			UIScrollContent uisc = contentList[i];
			ShopListContent slc = uisc.shopListContent;

			//UIの配列に入れる
			buttonLVUP[i] = slc.buttonLVUP;
			buttonIcon[i] = slc.buttonIcon;
			imageIcon[i] = slc.imageIcon;
			imageIconRT[i] = slc.imageIconRT;

			//スクロール用（背景）のボタンのイベントを入れる
			ButtonScriptUpDownExit buttonSU = uisc.buttonScript1;
			buttonSU.buttonId = i;
			buttonSU.up = buttonUp;
			buttonSU.down = buttonDown;

			//ボタン次郎　購入
			ButtonScriptUpDownClick buttonLVUPC = slc.buttonCLVUP;
			buttonLVUPC.buttonId = i;
			buttonLVUPC.up = buttonUp;
			buttonLVUPC.down = lvUpButtonDown;
			buttonLVUPC.click = buttonClick;

			//ボタン次郎　購入
			ButtonScriptUpDownClick buttonKouC = slc.buttonCKounyu2;
			buttonKouC.buttonId = i;
			buttonKouC.up = buttonUp;
			buttonKouC.down = lvUpButtonDown;
			buttonKouC.click = buttonClick2;


			textName[i] = slc.textName;
			textSetumei[i] = slc.textSetumei;
			textCost[i] = slc.textCost;
			textKounyu2Cost[i] = slc.textKounyu2Cost;
			textLvUpTitle[i] = slc.textLvUpTitle;
			textKounyu2Title[i] = slc.textKounyu2Title;
			buttonKounyu2Obj[i] = slc.buttonKounyuu2Obj;
		}

		uiScrollC.setItemTimes(6);

		seigen();
	}

	public void buttonUp(int t)
	{
		uiScrollC.buttonUp();
	}

	public void buttonDown(int t)
	{
		uiScrollC.buttonDown();
	}

	public void lvUpButtonDown(int t)
	{
		buttonDown(t);
	}

	/// <summary>
	/// Rows are recycled, so the slot is mapped to a content ID. Example: content 2 with ads not
	/// removed calls loadRewardVideoAd_1 with the list ID; with ads removed nothing is bought. The
	/// sound plays in every case.
	/// </summary>
	public void buttonClick(int listID)
	{
		//ユーザーデータ的にはlistIDよりこっちをつかったほうがいい
		int contentID = uiScrollC.getContentIDFromListID (listID);
		if (contentID == 0) {
			lvup (listID);
		} else if (contentID <= 2) {
			if(!AdUtils.getIsRemoveAd()){
				AdUtils.loadRewardVideoAd_1 (listID);
			}
		} else if (contentID > 2) {
			lvup (listID);
		}

        AudioMana.ok();

	}

    public void buttonClick2(int t)
    {
    
        lvup2(t);

        AudioMana.ok();
    }

	public void seigen()
	{

	}

	//レベルアップ
	private void lvup(int listID)
	{
        int contentID = uiScrollC.getContentIDFromListID(listID);
        ShopParame spc = shopParameMane.getData(contentID);

		// Content 1 is refused while isSkillDowahuOn is true, and content 2 when its cost is 0.
		// Rows 0 to 2 are repainted afterwards whether or not the purchase went through.
		if (contentID <= 2) {
			if (contentID == 1) {
				if (myManaC.isSkillDowahuOn ()) {
                    mainUIC.setKeikoku(L.gTMP("使用中です"));
                    return;
				}
			} else if (contentID == 2) {
				if (spc.daiyaCost == 0) {
					return;
				}
			}
            if (mainParaMana.isCrUP(spc.daiyaCost))
            {
                //エフェクト
                Transform trans = contentList [listID].transform;
                Vector3 scaleV = trans.localScale;
                scaleV.x = scaleV.y = 1.035f;
                trans.localScale = scaleV;
                Tweener t = trans.DOScale (1.0f, 0.12f);
                t.SetEase (Ease.InExpo);

                // The cost is negated and cast to int, so a fractional daiyaCost is truncated
                // toward zero before it is subtracted.
                mainParaMana.addCrP(-((int)spc.daiyaCost), -1, string.Empty);
                shopParameMane.lvUP(contentID);
            }

			lvUpButtonUpd_daiyaKounyuUpd();

		}else {

			//ファイアソード

			int ttt = (int)DataVIro81Wrapper.inst.getPto15 (11) 
				+ shopParameMane.fireSordTimes [contentID - 3];
			// Content 3 maps to fireSordTimes[0]. Example: getPto15(11) of 9990 plus 10 purchases
			// gives 10000, so the purchase is refused and a message window opens.
			if (ttt >= 10000) {
				OverloadWindowMana.inst.ComMesageButton1 (
					""
					, (L.g ("これ以上購入できません。"))
					, (L.gTMP("閉じる"))
					, null
				)
				.SetWH (540.0f, 400.0f);
				return;
			}

            // これが宝石で購入する用
            if (mainParaMana.isCrUP(spc.daiyaCost)) {
				shopParameMane.lvUP (contentID);
                mainParaMana.addCrP(-((int)spc.daiyaCost), -1, string.Empty);

				MainGameUI.CloseBotMainListWindow ();
			}
		}

	}

	/// <summary>
	/// Holds the fire sword index (content ID minus 3) between lvup2 and the later callbacks
	/// fireSordWindStart and lvup2buy. It stays -1 until the first paid attempt.
	/// </summary>
	private int lvup2ttttt = -1;


    //有償で購入
    private void lvup2(int listID)
    {

        
        int contentID = uiScrollC.getContentIDFromListID(listID);
        if (contentID >= 3)
        {
			int fireSordId = contentID - 3;
			if (kakinKankakuTime >= 0) {
				return;
			}
			// Set before any of the checks below, so even a refused or still-loading attempt
			// blocks the next one for 4 seconds.
			kakinKankakuTime = 4;
			lvup2ttttt = fireSordId;

			ShopParame spc = shopParameMane.getData (contentID);

			//確認前に買えなくされちゃう
			int FTimes = shopParameMane.fireSordTimes [fireSordId];


			//ファイアソード

			int ttt = (int)DataVIro81Wrapper.inst.getPto15 (12) + FTimes;
			int ttt2 = (int)DataVIro81Wrapper.inst.getPto15 (11) + FTimes;
			// Two separate caps apply: getPto15(12) plus purchases must stay under 999, and
			// getPto15(11) plus purchases under 10000.
			if (ttt >= 999
                || ttt2 >= 10000) {
				OverloadWindowMana.inst.ComMesageButton1 (
					""
					, (L.g ("これ以上購入できません。"))
					, (L.gTMP("閉じる"))
					, null
				)
				.SetWH (540.0f, 400.0f);
				return;
			}

			// An empty price string, or GetMIDMana not yet ready, shows a loading message instead
			// of going on.
			if (spc.strCost == string.Empty || GetMIDMana.inst.IsGet () == false) {
				MainGameUI.CloseBotMainListWindow ();
				string html = L.g ("読込中です");
				html += "\n" + L.g ("しばらくお待ちください");

				OverloadWindowMana.inst.ComMesageButton1 (
					L.g ("ファイアソード")
					, html
					, (L.gTMP("閉じる")
					), null
				)
				.SetWH (540.0f, 420.0f);
				return;
			}

			MainGameUI.CloseBotMainListWindow ();


			// The list window is already closed here, so a network warning ends the flow with
			// nothing else shown.
			if (
			        shopParameMane.mainC.windowUIMana.notNetWarning (false, false)
			    ) {
				return;
			}


			// Random.value is in [0,1], so the overlay delay is between 0.75 and 1.05 s; the
			// server request is sent after it.
			LoadBackCanvas.inst.Open (0.75f + (Random.value * 0.3f)
			    , () => {
                    GetKakinSerber.inst.Send_First(fireSordWindStart);
			});

		}
    }


    void fireSordWindStart(int mode, double a)
    {
		// The overlay is closed before the mode is checked. Mode 1 builds the confirmation; any
		// other mode shows the loading message at the end.
		LoadBackCanvas.inst.Close (true);

		if (mode == 1) {
			int fireSordId = lvup2ttttt;

			KakeraParameMane kps = myManaC.kakeraParaMana;
			// Adds 3 to the stored index to get back to the content ID. FTimes is read again at
			// callback time rather than taken from lvup2.
			ShopParame spc = shopParameMane.getData (fireSordId + 3);

			//確認前に買えなくされちゃう
			int FTimes = shopParameMane.fireSordTimes [fireSordId];

			string html = L.g ("[0] を購入しますか？");
			html += "\n" + "   " + L.g ("勇者と兵士の攻");
			html += "\n" + "   " + L.g ("攻撃力") + " : ";

			// Each line shows the kps value at level 0, then the value at FTimes in colour.
			html += "\n" + "   " + "+" + L.Tani (kps.getPara2 (46, 0)) + "% → <color=#66DDFF>" + "+" + L.Tani (kps.getPara2 (46, FTimes)) + "%</color>";
			html += "\n" + "   " + "+" + L.Tani (kps.getPara (46, 0)) + " → <color=#66DDFF>" + "+" + L.Tani (kps.getPara (46, FTimes)) + "</color>";



			//ふぁいあーそーど　ヒント

			string hinnto = L.g ("ゲームをある程度進めるとク");
			int toc = (int)kps.getPara_LV (2, 3);
			int chs = (int)kps.getPara_LV (30, 1);
			int ach = (int)kps.getPara2_LV (46, 5);

			// [3] to [5] repeat the values of [0] to [2], and [6] is their sum. Example: toc 3,
			// chs 2 and ach 1 give [6] = 6.
			hinnto = hinnto.Replace ("[0]", toc + "");
			hinnto = hinnto.Replace ("[1]", chs + "");
			hinnto = hinnto.Replace ("[2]", ach + "");
			hinnto = hinnto.Replace ("[3]", toc + "");
			hinnto = hinnto.Replace ("[4]", chs + "");
			hinnto = hinnto.Replace ("[5]", ach + "");
			hinnto = hinnto.Replace ("[6]", (toc + chs + ach) + "");

			html += "\n\n" + "<size=20>" + hinnto + "</size>";


			// Runs after the hint is added, but the hint's own [0] was already replaced, so only
			// the title placeholder is left. Example: FTimes 5 inserts the localized name followed
			// by "x5".
			html = html.Replace ("[0]"," " + L.g ("ファイアソード") + 
				"x" + FTimes
				+ " "
				);



			// The first button shows strCost and calls lvup2buy; the close button calls lvup2No.
			CommonPopWindow cpc2 = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2 (
				                       L.g ("ファイアソード")
				                       , html
				                       , " " + spc.strCost + "  "
				                      , (L.gTMP("閉じる"))
				                       , lvup2buy
				                       , lvup2No
			                       );
			cpc2.SetWH (540.0f, 700.0f);
			cpc2.SetTextAutoMax (24);
			return;
		}


        string html2 = "";
        {

            html2 = html2 + L.g("読込中です");
            html2 = html2 + "\n" + L.g("しばらくお待ちください。");
			OverloadWindowMana.inst.ComMesageButton1 (
				L.g ("ファイアソード")
				, html2
				, (L.gTMP("閉じる"))
				, null
			)
			.SetWH (540.0f, 420.0f);
        }
   
    }


	void lvup2buy()
	{
		// Buy receives the fire sword index, not the content ID.
		UnityIAP_Mediator.inst.Buy (lvup2ttttt);
	}

	void lvup2No()
	{
		// Declining restarts the 4-second wait before the next paid attempt.
		kakinKankakuTime = 4;
	}





	public override void itemUpdate(GameObject content, int listID, int contentID)
	{
		// Sprites come from the content ID. For slots above 2 the index moves up by one, so slot 3
		// showing content 3 uses shop[4].
		imageIcon[listID].sprite = skillTounokakeraGraMane.shop[contentID];
		float iconThisScale = skillTounokakeraGraMane.shopScale[contentID];

		//ファイアソード用
		if (listID > 2) {
			imageIcon [listID].sprite = skillTounokakeraGraMane.shop [contentID + 1];
			iconThisScale = skillTounokakeraGraMane.shopScale [contentID + 1];
		}

		imageIconRT[listID].localScale = new Vector3 (iconThisScale, iconThisScale, 1);


		ShopParame spc = shopParameMane.getData(contentID);
        setTextButtonUpdate(listID, contentID, spc);



		// The second purchase button is hidden for every row here, although setTextButtonUpdate
		// still fills in its texts.
		buttonKounyu2Obj [listID].SetActive (false);

		// The content ID is recomputed from the slot rather than taken from the contentID
		// argument.
		int cid = uiScrollC.getContentIDFromListID (listID);
		if (cid == 0) {
			//スキルかけら
			textCost [listID].gameObject.SetActive (true);
			buttonIcon [listID].gameObject.SetActive (true);
		} else if (cid <= 2) {
			//回復系
			textCost [listID].gameObject.SetActive (false);
			buttonIcon [listID].gameObject.SetActive (false);
		} else if (cid > 2) {
			//ファイアソード
			textCost [listID].gameObject.SetActive (true);
			buttonIcon [listID].gameObject.SetActive (true);

		}
	}

	public void OnEnable()
	{
		lvUpButtonUpd ();
	}

	/// <summary>
	/// Repaints every slot. It returns early before setContentList has run or while the object is
	/// inactive, and OnEnable calls it again when the object becomes active.
	/// </summary>
	public void lvUpButtonUpd()
	{
		if (contentList == null) {
			return;
		}
		if (!this.gameObject.activeInHierarchy)
		{
		    return;
		}

		int sllc = contentList.Length;
		for (int i = 0; i < sllc; i++)
		{
			int contentID = uiScrollC.getContentIDFromListID (i);
			ShopParame spc = shopParameMane.getData(contentID);
			setTextButtonUpdate(i, contentID, spc);
		}
	}
    public void ButtonUpd_id1id2()
    {
		if (contentList == null) {
			return;
		}
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        int sllc = contentList.Length;
        for (int i = 0; i < sllc; i++)
        {
			int contentID = uiScrollC.getContentIDFromListID (i);
            // Only content 0 and 1 are refreshed here; content 0's button depends on whether
            // isCrUP passes for its cost.
            if (contentID <= 1)
            {
                ShopParame spc = shopParameMane.getData(contentID);
                setTextButtonUpdate(i, contentID, spc);
            }
        }
    }




	public void lvUpButtonUpd_daiyaKounyuUpd()
	{
		if (contentList == null) {
			return;
		}
		if (!this.gameObject.activeInHierarchy)
		{
		    return;
		}

		int sllc = contentList.Length;
		for (int i = 0; i < sllc; i++)
		{
			int contentID = uiScrollC.getContentIDFromListID (i);
			if (contentID <= 2) {
				ShopParame spc = shopParameMane.getData(contentID);
				setTextButtonUpdate(i, contentID, spc);
			}
		}
	}

	private void lvUpButtonUpd2(int listID, ShopParame t)
	{
	}

	/// <summary>
	/// For content 0 and 3 and up, isCrUP decides whether the button is interactable and whether
	/// the cost is shown in the red rich-text colour. Contents 1 and 2 are always interactable.
	/// </summary>
	private void setTextButtonUpdate(int listID, int contentID, ShopParame t)
	{


		textName[listID].text = t.name;
		textSetumei[listID].text = t.setumei;

		if (contentID <= 2) {
			if (contentID == 0) {
				if (mainParaMana.isCrUP (t.daiyaCost)) {
					buttonLVUP [listID].interactable = true;
					textCost [listID].text = t.daiyaCost + "";
				} else {
					textCost [listID].text = "<color=#933b37>" + t.daiyaCost + "</color>";
					buttonLVUP [listID].interactable = false;
				}
				buttonIcon [listID].enabled = true;
				textLvUpTitle [listID].text = L.g ("購入");

			} else {

				buttonLVUP [listID].interactable = true;
				textCost [listID].text = t.daiyaCost + "";
				buttonIcon [listID].enabled = true;
				textLvUpTitle [listID].text = L.g ("動画を見る");
			}

		}else if(contentID >= 3)
		{
			

			//ファイアソード用

			if (mainParaMana.isCrUP (t.daiyaCost)) {
				buttonLVUP [listID].interactable = true;
				textCost [listID].text = t.daiyaCost + "";
			} else {
				textCost [listID].text = "<color=#933b37>" + t.daiyaCost + "</color>";
				buttonLVUP [listID].interactable = false;
			}

			textKounyu2Cost [listID].text = t.strCost + "";
			buttonIcon [listID].enabled = true;
			textLvUpTitle [listID].text = L.g ("購入");
			textKounyu2Title [listID].text = L.g ("購入");
		}
		lvUpButtonUpd2(listID, t);


	}

	public void buttonClick_1(string listID)
	{
		// int.Parse throws on text that is not a number.
		int lID = int.Parse(listID);
		int contentID = uiScrollC.getContentIDFromListID (lID);
		ShopParame spc = shopParameMane.getData(contentID);

		//エフェクト
		Transform trans = contentList [lID].transform;
		Vector3 scaleV = trans.localScale;
		scaleV.x = scaleV.y = 1.035f;
		trans.localScale = scaleV;
		Tweener t = trans.DOScale (1.0f, 0.12f);
		t.SetEase (Ease.InExpo);


		//レベルアップ
		shopParameMane.lvUP(contentID);
	}



	private IEnumerator Example(float i)
	{
		// Prints Time.time before and after waiting i seconds.
		print(Time.time);
		yield return new WaitForSeconds(i);
		print(Time.time);
	}

}
