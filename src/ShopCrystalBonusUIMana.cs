/*
 * Shows or hides the crystal bonus panel. Opening it fills the text by joining three bonus strings
 * from KakeraParameMane, and SetCrystalBounusValueText can be called again to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

// クリスタルの数と、ショップを開いている間のクリスタルボーナス（火・氷の壺、コイン）の表示
public class ShopCrystalBonusUIMana : MonoBehaviour
{
    public KakeraParameMane kakeraParaMana;

    public Text crystalText;

    public GameObject bonusObj;
    public Text bonusText;

    public void Open()
    {
        bonusObj.SetActive(true);
        SetCrystalBounusValueText();
    }

    public void Close()
    {
        bonusObj.SetActive(false);
    }

    public void SetCrystalBounusValueText()
    {
        bonusText.text = kakeraParaMana.getPara48_hinotybi_str() + kakeraParaMana.getPara49_koorinotybi_str() + kakeraParaMana.getPara50_coin_str();
    }
}
