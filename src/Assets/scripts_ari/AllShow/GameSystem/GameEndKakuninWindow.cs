/*
 * Asks whether to quit the game. Open shows the window, rebuilds its texts only when L.getContry
 * returns a new value, and registers the object with MainTuchCheck; Close unregisters it. Yes runs
 * AdUtils.quitGame and then Application.Quit, while No only closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameEndKakuninWindow : ExtWindow
{
	public AndroidEscapeFunc _AndroidEscapeFunc;
	public TMPro.TextMeshProUGUI setumeiText;
	public Text yesButtonText;
	public Text noButtonText;
	
	/// <summary>
	/// Starts at -99 so the first Open fills the texts, unless L.getContry itself returns -99.
	/// </summary>
	int tempLangeCountry = -99;
	public override void Open()
	{
		this.WinActiveTrueAndEscape();
		if (this.tempLangeCountry != L.getContry())
		{
			this.tempLangeCountry = L.getContry();
			this.setumeiText.text = L.gTMP("ゲームを終了しますか");
			this.yesButtonText.text = L.g("はい");
			this.noButtonText.text = L.g("いいえ");
		}
		if (MainTuchCheck.inst != null)
		{
			MainTuchCheck.inst.AddNotTouchObj(this.gameObject);
		}
	}
	public override void Close()
	{
		this.WinActiveFalse();
		if (MainTuchCheck.inst != null)
		{
			MainTuchCheck.inst.RemoveNotTouchObj(this.gameObject);
		}
	}
	
	public void BUTTON_endKakuninYES()
	{
		AdUtils.quitGame();
		Application.Quit();
	}
	public void BUTTON_endKakuninNO()
	{
		Close();
	}
	public void quitgame()
	{
		Application.Quit();
	}
}
