/*
 * Holds the widgets of one hero list row. SetButtonPos lays out the level-up button block. For
 * content 0 with LVUPButtonType 1, it shows the x10 and x100 buttons and shrinks and raises the
 * main button image to make room. Every other case gets the taller, lower layout.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HeroListContent : MonoBehaviour
{
	public GameObject hero;

	public GameObject skill;

	public GameObject option;

	public ButtonScriptUpDownClick buttonCLVUP;

	public ButtonScriptUpDownClick buttonCLVUP10;

	public ButtonScriptUpDownClick buttonCLVUP100;

	public Image contentImage;

	public Image buttonLVUPImage;

	public Image kasenImage;

	public Button buttonLVUP;

	public Button buttonLVUP10;

	public Button buttonLVUP100;

	public Image imageLVUP;

	public TextMeshProUGUI textLVUP10;

	public TextMeshProUGUI textLVUP100;

	public Image imageBack;

	public Image imageIcon;

	public Image bikkuriIcon;

	public Image lvupCoinImageIcon;

	public TextMeshProUGUI textLV;

	public TextMeshProUGUI textHP;

	public TextMeshProUGUI textATK;

	public TextMeshProUGUI textSPEED;

	public TextMeshProUGUI textCost;

	public TextMeshProUGUI textLvUpTitle;

	public TextMeshProUGUI textName;

	public TextMeshProUGUI textSetumei;

	public TextMeshProUGUI textZyouken;

	public TextMeshProUGUI textGenzai;

	public TextMeshProUGUI textAtai;

	public TextMeshProUGUI textPHP;

	public TextMeshProUGUI textPATK;

	public TextMeshProUGUI textPSPEED;

	public void SetButtonPos(int contentID)
	{
		Vector3 localPosition = buttonLVUPImage.transform.localPosition;
		// Content 0 with type 1 gives y = -8 and height 86. Content 0 with another type hides the
		// x10 and x100 buttons and uses y = -39 and height 100.
		if (contentID == 0)
		{
			if (DataVIroIranai.Inst.LVUPButtonType == 1)
			{
				buttonLVUP10.targetGraphic.gameObject.SetActive(value: true);
				buttonLVUP100.targetGraphic.gameObject.SetActive(value: true);
				localPosition.y = -8f;
				buttonLVUPImage.rectTransform.SetH(86f);
			}
			else
			{
				buttonLVUP10.targetGraphic.gameObject.SetActive(value: false);
				buttonLVUP100.targetGraphic.gameObject.SetActive(value: false);
				localPosition.y = -39f;
				buttonLVUPImage.rectTransform.SetH(100f);
			}
		}
		else
		{
			// Other content ids reset only the position and height, and do not change whether the
			// x10 and x100 buttons are shown.
			localPosition.y = -39f;
			buttonLVUPImage.rectTransform.SetH(100f);
		}
		// Vector3 is a struct, so the edited copy must be written back for the move to take
		// effect.
		buttonLVUPImage.transform.localPosition = localPosition;
	}
}
