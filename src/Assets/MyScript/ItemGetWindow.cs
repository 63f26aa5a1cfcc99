/*
 * Shows one obtained item's icon, name, description and parameter text, and runs a caller-supplied
 * action when the window is closed by the button or the back key.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// 宝箱を開けたときの、手に入れたアイテムのウインドウ
public class ItemGetWindow : MonoBehaviour
{
    // アイテムのウインドウを閉じたとき、レビュー依頼を出してよいか
    public bool isReviewOpen_ItemGetWindowClose = true;

    // オプションやアイテム一覧を閉じたとき、レビュー依頼を出してよいか
    public bool isReviewOpen_OptionCloseOrItemList = true;

    public Image icoImage;
    public Text nameText;
    public Text setumeiText;
    public Text paraText;

    private UnityAction closeFunc;

    public void onTakarabakoWindow(ItemParame item, Sprite ico, UnityAction closeFunc)
    {
        this.closeFunc = closeFunc;
        icoImage.sprite = ico;
        nameText.text = item.name;
        setumeiText.text = item.setumei;
        paraText.text = item.paraStr;
        gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);
    }

    public void BUTTON_Close()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);
        UnityAction func = closeFunc;
        // Cleared before invoking, so a callback that reopens this window with a new action keeps
        // it, and the old action cannot run twice.
        closeFunc = null;
        if (func != null)
        {
            func();
        }
    }
}
