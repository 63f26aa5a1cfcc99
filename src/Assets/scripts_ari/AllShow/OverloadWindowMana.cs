using UnityEngine;
using UnityEngine.Events;

public class OverloadWindowMana : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public static OverloadWindowMana inst;
	public static string[] TMPButtonStr;
	public CommonPopWindow comPopWindow;
	public CommonPopWindow ComMesageButton1(string title, string text, string button, UnityAction func = null) { return comPopWindow; }
	public CommonPopWindow ComMesageButton2_EscapeButton2(string title, string text, string button1, string button2, UnityAction func1, UnityAction func2) { return comPopWindow; }
	public bool IsActiveComPopWindow() { return false; }
}
