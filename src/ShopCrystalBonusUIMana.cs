using UnityEngine;
using UnityEngine.UI;

public class ShopCrystalBonusUIMana : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public Text crystalText;
	public void Open() { }
	public void Close() { }
	public void SetCrystalBounusValueText() { }
}
