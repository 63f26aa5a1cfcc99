/*
 * A Unity Button that also holds a legacy Text label and a TextMeshPro label.
 */
using TMPro;
using UnityEngine.UI;

// 文字付きのボタン
public class ButtonW : Button
{
	public Text buttonText;
	public TextMeshProUGUI buttonTMP;
}
