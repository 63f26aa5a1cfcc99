/*
 * Holds the icon, icon rect, name and description references for one list row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class KakeraListContent : MonoBehaviour
{
	public Image imageIcon;

	public TextMeshProUGUI textName;

	public TextMeshProUGUI textSetumei;

	public RectTransform imageIconRT;
}
