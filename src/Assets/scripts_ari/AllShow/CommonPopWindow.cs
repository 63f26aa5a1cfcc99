/*
 * A reusable modal dialog with up to two action buttons and a close button. Callers first call
 * init, which puts every setting back to its default and hides all three buttons; they then set
 * texts, show the buttons they need and assign the matching callbacks. Every button handler
 * follows the same steps: play the confirm sound, drop this object's Android back-key entry, hide
 * the window, clear all three callbacks and only then run the one callback it captured.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class CommonPopWindow : MonoBehaviour
{
	public RectTransform windowTF;
	public int randID;
	public Image icoImage;
	public Text titleText;
	public TextMeshProUGUI mainText;
	public TextMeshProUGUI button1TMP;
	public TextMeshProUGUI button2TMP;
	public ButtonW button1;
	public ButtonW button2;
	public ButtonW close;//AndroidEscapeFunc
	public UnityAction button1func, button2func, closefunc;
	public void init()
	{
		// Drawn fresh on every init; the integer overload of Random.Range excludes its upper
		// bound.
		randID = UnityEngine.Random.Range(0, 2147483646);
		// Puts button1 back at local x 110 on each init, so any move made during an earlier use
		// does not carry over.
		button1.transform.setLocalX(110);
		this.gameObject.SetActive(true);
		
		// Callbacks from the previous use are cleared, so a press in this use cannot run them.
		this.button1func = null;
		this.button2func = null;
		this.closefunc = null;
		
		// All buttons start hidden. Button1 is also made clickable again at full alpha, in case a
		// caller dimmed or disabled it before.
		button1.gameObject.SetActive(false);
		button1.interactable = true;
		button1.image.setColorA(1.0f);
		button2.gameObject.SetActive(false);
		
		close.gameObject.SetActive(false);
		
		// Calling the setters with their default arguments restores 540x500 size, the default
		// 28x28 icon, -6.5 line spacing and auto-size from 8 to 28.
		SetWH();
		SetIco();
		SetLineSpacing();
		SetTextAutoMax();
		
		mainText.text = string.Empty;
		// Same position as the defaults of SetXY.
		windowTF.setLocal(0, -50);
		mainText.enableAutoSizing = true;
		mainText.alignment = TextAlignmentOptions.TopLeft;
	}
	/// <summary>
	/// Each label goes either to the TextMeshPro field or to the legacy Text field, and the other
	/// one is cleared, so only one of them shows. The choice depends on whether FindStr matches the
	/// text against OverloadWindowMana.TMPButtonStr. A null t2 leaves both button2 labels as they
	/// were.
	/// </summary>
	public void SetText(string t1, string t2 = null)
	{
		if (OtherExtension.FindStr(OverloadWindowMana.TMPButtonStr, t1))
		{
			button1TMP.text = t1;
			button1.buttonText.text = string.Empty;
		}
		else
		{
			button1TMP.text = string.Empty;
			button1.buttonText.text = t1;
		}
		if (t2 != null)
		{
			if (OtherExtension.FindStr(OverloadWindowMana.TMPButtonStr, t2))
			{
				button2TMP.text = t2;
				button2.buttonText.text = string.Empty;
			}
			else
			{
				button2TMP.text = string.Empty;
				button2.buttonText.text = t2;
			}
		}
	}
	
	//:default mainText AutoSize max 28
	public void SetTextSize(float size)
	{
		// Auto-sizing is turned off so the fixed size holds. SetTextAutoMax or init turns it back
		// on.
		mainText.enableAutoSizing = false;
		mainText.fontSize = size;
	}
	//---:28
	public void SetTextAutoMax(float max = 28)
	{
		mainText.enableAutoSizing = true;
		mainText.fontSizeMin = 8;
		mainText.fontSizeMax = max;
	}
	//:-6.5
	public void SetLineSpacing(float lineSpacing = -6.5f)
	{
		mainText.lineSpacing = lineSpacing;
	}
	
	//:540:500
	public void SetWH(float w = 540, float h = 500)
	{
		// sizeDelta is a struct, so it is copied, changed and written back.
		Vector2 ss = windowTF.sizeDelta;
		ss.x = w;
		ss.y = h;
		windowTF.sizeDelta = ss;
	}
	//:0:-50
	public void SetXY(float x = 0, float y = -50)
	{
		// Converting localPosition to Vector2 drops z, so writing it back sets z to 0.
		Vector2 ss = windowTF.localPosition;
		ss.x = x;
		ss.y = y;
		windowTF.localPosition = ss;
	}
	//:28:28:null
	public void SetIco(float w = 28, float h = 28, Sprite sp = null)
	{
		// A null sprite falls back to IcoGraMana.inst.icoBikkuri.
		if (sp == null)
		{
			icoImage.sprite = IcoGraMana.inst.icoBikkuri;
		}
		else
		{
			icoImage.sprite = sp;
		}
		
		Vector2 ss = icoImage.rectTransform.sizeDelta;
		ss.x = w;
		ss.y = h;
		icoImage.rectTransform.sizeDelta = ss;
	}
	/// <summary>
	/// Hides the window and clears the callbacks without playing a sound or running any callback.
	/// </summary>
	public void ForceClose()
	{
		this.button1func = null;
		this.button2func = null;
		this.closefunc = null;
		this.gameObject.SetActive(false);
	}
	
	//---system
	public void BUTTON_button1()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);

		this.gameObject.SetActive(false);
		
		// The callback is captured before the fields are cleared, so it may reopen this window and
		// assign new callbacks without having them wiped afterwards.
		UnityAction func = null;
		
		if (this.button1func != null)
		{
			func = this.button1func;
		}
		this.button1func = null;
		this.button2func = null;
		this.closefunc = null;
		
		if (func != null)
		{
			func();
		}
		func = null;
	}
	/// <summary>
	/// Same steps as BUTTON_button1, but runs button2func.
	/// </summary>
	public void BUTTON_button2()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);

		this.gameObject.SetActive(false);
		
		UnityAction func = null;
		
		if (this.button2func != null)
		{
			func = this.button2func;
		}
		this.button1func = null;
		this.button2func = null;
		this.closefunc = null;
		
		if (func != null)
		{
			func();
		}
		func = null;
	}
	
	/// <summary>
	/// Same steps again, running closefunc.
	/// </summary>
	public void BUTTON_close()
	{
		AudioMana.ok();
		AndroidEscapeFunc.RemoveEscapeFunc(gameObject);

		this.gameObject.SetActive(false);
		
		UnityAction func = null;
		
		if (this.closefunc != null)
		{
			func = this.closefunc;
		}
		this.button1func = null;
		this.button2func = null;
		this.closefunc = null;
		
		if (func != null)
		{
			func();
		}
		func = null;
	}
}
