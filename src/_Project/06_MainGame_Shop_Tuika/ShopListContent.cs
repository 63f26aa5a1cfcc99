/*
 * Holds references to the parts of one shop row (its texts, icons, and the level-up and second
 * purchase buttons) for the code that fills the row.
 */
using UnityEngine;
using UnityEngine.UI;

// ショップの1行
public class ShopListContent : MonoBehaviour
{
	public Button buttonLVUP;
	public Image buttonIcon;
	public Image imageIcon;
	public RectTransform imageIconRT;
	public ButtonScriptUpDownClick buttonCLVUP;
	public ButtonScriptUpDownClick buttonCKounyu2;
	public Text textName;
	public Text textSetumei;
	public Text textCost;
	public Text textKounyu2Cost;
	public Text textLvUpTitle;
	public Text textKounyu2Title;
	public GameObject buttonKounyuu2Obj;
}
