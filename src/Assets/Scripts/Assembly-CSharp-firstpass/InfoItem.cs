/*
 * Groups an icon image, a second image and a level text for inspector assignment.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoItem : MonoBehaviour
{
	public Image ico;

	public Image hatena;

	public TextMeshProUGUI lv;
}
