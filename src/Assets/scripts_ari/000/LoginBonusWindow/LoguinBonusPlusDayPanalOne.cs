using UnityEngine;
using UnityEngine.UI;

public class LoguinBonusPlusDayPanalOne : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public Image backUIImage;
	public Image overUIImage;
	public int getCry;
	public int getRed;
	public int GetGold;
	public void Set(int i, int buleItemLV, int page) { }
	public void SetDay(int day) { }
	public void CurrentOnAnime() { }
}
