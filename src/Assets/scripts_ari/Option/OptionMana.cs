/*
 * Runs the options screen and its info, credit, support and bug-report subwindows. optionStart
 * opens the main options window, but only after the game has started. It also registers
 * BUTTON_Close as the back-key handler, closes other UI and saves. BUTTON_Close closes everything
 * from the main window. From a subwindow it returns to the main window through optionStart and
 * records which page was left in optionLastPage. Update refreshes the info window about every half
 * second.
 */
using UnityEngine;

public class OptionMana : MonoBehaviour
{
	public MainParameMana mainParaMana;
	public MainGameUI mainGaUIC;
	public AdsMana adsMana;
	public UnityEngine.UI.Image bgmBar;
	public UnityEngine.UI.Image seBar;
	public SnsFunc snsFuncC;
	public UnityEngine.UI.Text var_id;
	public UnityEngine.UI.Text my_id;
	public GameObject optionBack;
	public GameObject windowOption;
	public GameObject windowCredit;
	public GameObject windowInfo;
	public GameObject windowOuen;
	public GameObject windowHoukoku;
	public GameObject wallBackObj;
	public GameObject bottomMenuBlackWall;
	public ItemGetWindow takarabakoWindow;

	public TMPro.TextMeshProUGUI lvupButtonText;
	public TMPro.TextMeshProUGUI[] labeTMPList;
	void Start()
	{
		// The indices follow a fixed label order, so the array needs at least 12 entries.
		labeTMPList[0].text = L.gTMP ("ランキング");
		labeTMPList[1].text = L.gTMP ("未実装");
		labeTMPList[2].text = L.gTMP ("記録");
		labeTMPList[3].text = L.gTMP ("クレジット");
		labeTMPList[4].text = L.gTMP ("レビュ");
		labeTMPList[5].text = L.gTMP ("不具合報告");
		labeTMPList[6].text = L.gTMP ("面白ければぜ");
		labeTMPList[7].text = L.gTMP ("クレジット");
		
		labeTMPList[8].text = L.gTMP ("記録");
		labeTMPList[9].text = L.gTMP ("レビュ");
		labeTMPList[10].text = L.gTMP ("不具合報告");
		labeTMPList[11].text = L.gTMP ("プライバシーポリシー");
		
	}
	public void GameStart()
	{
		// Version and player ID are filled in here but stay hidden until the options open.
		AudioMana.inst.initVolume(bgmBar, seBar);
		var_id.text = "Ver " + MainParameMana.currentVar;
		this.var_id.gameObject.SetActive(false);
		this.my_id.text = PlayerIDMana.GetOutID();
		this.my_id.gameObject.SetActive(false);
	}

	float infoUpdateTime = 0;
	void Update()
	{
		// The timer is reset after each refresh. infoStart sets it to 0.4, so the first refresh
		// comes about 0.1 s after the info window opens.
		infoUpdateTime += Time.deltaTime;
		if (infoUpdateTime >= 0.5f)
		{
			this.infoWindowC.infoUpdFunc();
			this.infoUpdateTime = 0.0f;
		}
	}
	public void BUTTON_OptionOpen()
	{
		optionStart();
	}
	int optionLastPage;
	public void optionStart()
	{
		// Before the game has started, the call does nothing at all.
		if (! this.mainParaMana.mainC.gameStartOn)
		{
			return;
		}
		AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);

		AudioMana.ok();
		this.var_id.gameObject.SetActive(true);
		this.my_id.text = PlayerIDMana.GetOutID();
		this.my_id.gameObject.SetActive(true);
		optionBack.SetActive(true);
		windowOption.SetActive(true);
		// The black wall follows optionBack's activeInHierarchy, so it stays hidden if
		// optionBack's parent is inactive.
		this.bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);

		MainGameUI.CloseBotMainListWindow();
		this.mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();

		adsMana.nativeAdManaC.optionOpen();
		this.mainParaMana.mainC.allSave();

		// BUTTON_Close sets the page after calling optionStart, because this line resets it to 1.
		this.optionLastPage = 1;

		string _s = "<size=95%>" + L.gTMP("LVUPボタンタイプ") + "</size>\n";
		// Type 1 gets one localised label, and any other value gets the other.
		if (DataVIroIranai.Inst.LVUPButtonType == 1)
		{
			_s += "[" + L.gTMP("ダイレクト") + "]";
		}
		else
		{
			_s += "[" + L.gTMP("通常") + "]";
		}
		this.lvupButtonText.text = _s;
	}
	public void BUTTON_BGM()
	{
		AudioMana.inst.bgmChVoluem(bgmBar);
		AudioMana.ok();
	}
	public void BUTTON_SE()
	{
		AudioMana.inst.seChVoluem(seBar);
		AudioMana.ok();
	}
	public void BUTTON_LVUPButtonTypeCH()
	{
		// Any value other than 1 becomes 1, and 1 becomes 0. The choice is saved, the label
		// rebuilt, and both the soldier and hero lists refresh their level-up buttons.
		if (DataVIroIranai.Inst.LVUPButtonType != 1)
		{
			DataVIroIranai.Inst.LVUPButtonType = 1;
		}
		else
		{
			DataVIroIranai.Inst.LVUPButtonType = 0;
		}
		DataVIroIranai.Inst.SAVE();

		string _s = "<size=95%>" + L.gTMP("LVUPボタンタイプ") + "</size>\n";
		if (DataVIroIranai.Inst.LVUPButtonType == 1)
		{
			_s += "[" + L.gTMP("ダイレクト") + "]";
		}
		else
		{
			_s += "[" + L.gTMP("通常") + "]";
		}
		this.lvupButtonText.text = _s;
		this.mainGaUIC.listSoldierContentMana.AllUpdLVUP10100FromOption();
		this.mainGaUIC.listHeroContentMane.AllUpdLVUP10100FromOption();

		AudioMana.ok();
	}
	public void BUTTON_Ranking()
	{
		AudioMana.ok();
	}
	public InfoWindow infoWindowC;
	public void BUTTON_Info()
	{
		AudioMana.ok();
		infoStart();
		// The back-key entry stays bound to BUTTON_Close, which brings the user back from this
		// subwindow.
		windowOption.SetActive(false);
		windowInfo.SetActive(true);
	}
	public void BUTTON_Credit()
	{
		AudioMana.ok();
		windowOption.SetActive(false);
		windowCredit.SetActive(true);
	}
	bool ouenFromShop;
	public void BUTTON_Ouen()
	{
		AudioMana.ok();
		// Cleared so that closing the support window returns to the main options.
		this.ouenFromShop = false;
		windowOption.SetActive(false);
		windowOuen.SetActive(true);
		snsFuncC.openWin();
	}
	public void BUTTON_Houkoku()
	{
		AudioMana.ok();
		windowOption.SetActive(false);
		windowHoukoku.SetActive(true);
		var h = this.windowHoukoku.GetComponent<HuguaiHoukokuNet>();
		h.houkokuOpen();
	}
	public void BUTTON_PrivacyPolicy()
	{
		AudioMana.ok();
		string s_s0 = L.gTMP("プライバシーポリシー");
		string s_m0 = L.gTMP("ブラウザを開きます");

		// The browser opens only when the button is pressed. The popup's back-key entry is then
		// replaced with BUTTON_close, so the back key shows the close path and dismisses the popup
		// without opening anything.
		CommonPopWindow c = OverloadWindowMana.inst.ComMesageButton1(s_s0, s_m0, L.gTMP ("はい"), () =>
		{
           	string url = "http://policy.example/?page_id=223";
			Application.OpenURL(url);
		});
		c.SetWH(520, 400);
		c.close.gameObject.SetActive(true);
		AndroidEscapeFunc.RemoveEscapeFunc(c.gameObject);
		AndroidEscapeFunc.AddEscapeFunc(c.gameObject, c.BUTTON_close);
	}

	/// <summary>
	/// Opens the support window directly from the shop. It skips the started check, the main window
	/// and the save. ouenFromShop makes closing shut everything instead of returning to the
	/// options.
	/// </summary>
	public void optionOuenFromShop()
	{
		AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);

		this.ouenFromShop = true;
		this.var_id.gameObject.SetActive(true);
		this.my_id.text = PlayerIDMana.GetOutID();
		this.my_id.gameObject.SetActive(true);
		optionBack.SetActive(true);
		this.bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);

		windowOption.SetActive(false);
		windowOuen.SetActive(true);
		MainGameUI.CloseBotMainListWindow();
		adsMana.nativeAdManaC.optionOpen();

		snsFuncC.openWin();
	}

	public void BUTTON_Close()
	{
		if (this.windowOption.activeInHierarchy)
		{
			AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
			AudioMana.ok();
			this.var_id.gameObject.SetActive(false);
			this.my_id.gameObject.SetActive(false);
			optionBack.SetActive(false);
			this.bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);
			windowOption.SetActive(false);
			adsMana.nativeAdManaC.optionClose();

			// The review prompt appears only when the last page left was info (2), the item window
			// flag is set and no skill is active.
			if (this.optionLastPage == 2)
			{
				if (this.takarabakoWindow.isReviewOpen_OptionCloseOrItemList)
				{
					if ( ! this.mainGaUIC.mainC.zikkouSkillManeC.isActiveSkill())
					{
						this.snsFuncC.rebyuOuenOpen();
					}
				}
			}
		}
		else
		{
			// A subwindow is open, so the handler is registered again and later back presses keep
			// reaching this method. Pages recorded below: 2 info, 3 credit, 5 bug report, 4
			// support.
			AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);
			if (this.windowInfo.activeInHierarchy)
			{
				windowInfo.SetActive(false);
				optionStart();
				this.optionLastPage = 2;
			}
			else if (this.windowCredit.activeInHierarchy)
			{
				windowCredit.SetActive(false);
				optionStart();
				this.optionLastPage = 3;
			}
			else if (this.windowHoukoku.activeInHierarchy)
			{
				windowHoukoku.SetActive(false);
				optionStart();
				this.optionLastPage = 5;
			}
			else if (this.windowOuen.activeInHierarchy)
			{
				if ( ! ouenFromShop)
				{
					windowOuen.SetActive(false);
					optionStart();
				}
				else
				{
					// Opened from the shop, so this shuts the whole screen the same way as the
					// main-window path.
					AudioMana.ok();
					this.var_id.gameObject.SetActive(false);
					this.my_id.gameObject.SetActive(false);
					optionBack.SetActive(false);
					this.bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);
					windowOuen.SetActive(false);
					adsMana.nativeAdManaC.optionClose();
				}
				// Runs in both cases.
				snsFuncC.closeWin();
				this.optionLastPage = 4;
			}
		}
	}

	void infoStart()
	{
		this.infoWindowC.infoStart();
		this.infoUpdateTime = 0.4f;
	}
}
