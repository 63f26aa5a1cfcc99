/*
 * Title-screen language selection window. It localizes its heading when opened, and on close it
 * calls langWindowCloseButtonOn on the camera script.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TitleLangeChWindow : ExtWindow
{
	public FisrtStartSceenCamera fisrtStartSceenCamera;

	public TextMeshProUGUI langSelectWindowTitle;

	public override void Open()
	{
		WinActiveTrueAndEscape();
		base.gameObject.SetActive(value: true);
		langSelectWindowTitle.text = L.gTMP("言語選択");
	}

	public override void Close()
	{
		WinActiveFalse();
		base.gameObject.SetActive(value: false);
		fisrtStartSceenCamera.langWindowCloseButtonOn();
	}

	public void BUTTON_Close()
	{
		Close();
	}
}
