/*
 * Opens the one shared CommonPopWindow with a title, text and one or two buttons, sets the button
 * handlers and registers the window with AndroidEscapeFunc. The back key then presses the only
 * button of a one-button window and the second button of a two-button one. Each open refreshes the
 * translated button strings and calls init on the same window, so a new message replaces whatever
 * it showed.
 */
using UnityEngine;
using UnityEngine.Events;

// 共通ポップアップ(CommonPopWindow)を開く窓口
public class OverloadWindowMana : MonoBehaviour
{
	public static OverloadWindowMana inst;

	// ボタンの文字のうち、TMPで表示するもの（それ以外はTextで表示）
	public static string[] TMPButtonStr;

	public CommonPopWindow comPopWindow;

	private void Awake()
	{
		inst = this;
	}

	//---言語が変わってもいいように、開くたびに作る
	private static void SetTMPButtonStr()
	{
		TMPButtonStr = new string[]
		{
			L.gTMP("閉じる"),
			L.gTMP("はい"),
			L.gTMP("いいえ"),
			L.gTMP("獲得")
		};
	}

	//---ボタン1つ：戻るキーはボタン1
	public CommonPopWindow ComMesageButton1(string title, string text, string button, UnityAction func = null)
	{
		CommonPopWindow window = Open(title, text);
		window.SetText(button);
		window.button1.gameObject.SetActive(true);
		// The lone button is moved to local x 0.
		window.button1.transform.setLocalX(0);
		window.button1func = func;
		AndroidEscapeFunc.AddEscapeFunc(window.gameObject, window.BUTTON_button1);
		return window;
	}

	//---ボタン2つ：戻るキーはボタン2
	public CommonPopWindow ComMesageButton2_EscapeButton2(string title, string text, string button1, string button2, UnityAction func1, UnityAction func2)
	{
		CommonPopWindow window = Open(title, text);
		window.SetText(button1, button2);
		window.button1.gameObject.SetActive(true);
		window.button2.gameObject.SetActive(true);
		window.button1func = func1;
		window.button2func = func2;
		AndroidEscapeFunc.AddEscapeFunc(window.gameObject, window.BUTTON_button2);
		return window;
	}

	public bool IsActiveComPopWindow()
	{
		return comPopWindow.gameObject.activeInHierarchy;
	}

	private CommonPopWindow Open(string title, string text)
	{
		SetTMPButtonStr();
		comPopWindow.init();
		comPopWindow.titleText.text = title;
		comPopWindow.mainText.text = text;
		return comPopWindow;
	}
}
