/*
 * A reusable popup. init clears the old callbacks, hides all action buttons, sizes the rect, shows
 * or hides the description panel, activates the popup and shows the close button. Callers then set
 * text and add either the b1/b2 button pair or the single c1 button. Because init clears f1 and f2
 * and hides the buttons, it must run before button. Each button handler removes this object's
 * escape registration before calling its callback. The close handler hides the popup without
 * calling either callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TitlePopWindow : MonoBehaviour
{
	public RectTransform rTF;

	public GameObject setumeiWindow;

	[SerializeField]
	private Text titleText;

	[SerializeField]
	private ButtonW b1;

	[SerializeField]
	private ButtonW b2;

	[SerializeField]
	private ButtonW c1;

	private UnityAction f1;

	private UnityAction f2;

	[SerializeField]
	private GameObject closeObj;

	[SerializeField]
	private Text setumeiText;

	public void init(bool setumei, float w, float h, bool closeButtonONOFF)
	{
		// The two-argument init passes 540 as the first setHeight value, and this call replaces it
		// with w.
		init(setumei, h);
		rTF.setHeight(w, h);
		closeButton(closeButtonONOFF);
	}

	public void init(bool setumei, float h, bool closeButtonONOFF)
	{
		init(setumei, h);
		closeButton(closeButtonONOFF);
	}

	public void init(bool setumei, float h)
	{
		// Clears callbacks from a previous use so they can't fire from this one.
		f1 = (f2 = null);
		b1.gameObject.SetActive(value: false);
		b2.gameObject.SetActive(value: false);
		c1.gameObject.SetActive(value: false);
		rTF.setHeight(540f, h);
		setumeiWindow.SetActive(setumei);
		base.gameObject.SetActive(value: true);
		// Always turns the close button on; the three-argument overloads then call closeButton
		// again with their own flag.
		closeButton(t: true);
	}

	public void title(string text)
	{
		titleText.text = text;
	}

	public void button(string s1, UnityAction f1, string s2, UnityAction f2, bool setF2Escape)
	{
		this.f1 = f1;
		b1.gameObject.SetActive(value: true);
		b2.gameObject.SetActive(value: true);
		b1.buttonText.text = s1;
		this.f2 = f2;
		b2.buttonText.text = s2;
		// Escape is moved to b2 only when f2 exists. Any registration already made, such as the
		// close button's, is removed first.
		if (setF2Escape && f2 != null)
		{
			AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
			AndroidEscapeFunc.AddEscapeFunc(base.gameObject, b2ButtonON);
		}
	}

	public void button(string s1, UnityAction f1, bool setF1Escape)
	{
		this.f1 = f1;
		c1.gameObject.SetActive(value: true);
		c1.buttonText.text = s1;
		if (setF1Escape && f1 != null)
		{
			AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
			AndroidEscapeFunc.AddEscapeFunc(base.gameObject, c1ButtonON);
		}
	}

	private void closeButton(bool t)
	{
		closeObj.SetActive(t);
		if (t)
		{
			AndroidEscapeFunc.AddEscapeFunc(base.gameObject, closeButonON);
		}
		else
		{
			AndroidEscapeFunc.AddEscapeFunc(base.gameObject, null);
		}
	}

	public void setumei(string text)
	{
		setumeiText.text = text;
	}

	public void b1ButtonON()
	{
		// Removing the escape registration first means escape cannot run this popup's handler
		// again after the choice.
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		if (f1 != null)
		{
			f1();
		}
	}

	public void b2ButtonON()
	{
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		if (f2 != null)
		{
			f2();
		}
	}

	public void c1ButtonON()
	{
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		if (f1 != null)
		{
			f1();
		}
	}

	public void closeButonON()
	{
		AndroidEscapeFunc.RemoveEscapeFunc(base.gameObject);
		AudioMana.ok();
		base.gameObject.SetActive(value: false);
	}
}
