/*
 * Fills the four bottom-menu labels with localised text once, at Start.
 */
using UnityEngine;
using TMPro;

public class MainBottomUIMana : MonoBehaviour
{
	public TextMeshProUGUI b1, b2, b3, b4;
	void Start()
	{
		b1.text = L.gTMP ("yuupawa");
		b2.text = L.gTMP ("兵士");
		b3.text = L.gTMP ("装備アイテムn");
		b4.text = L.gTMP ("ショップ");
	}
}
