using UnityEngine;
using UnityEngine.Events;

public class ItemGetWindow : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public bool isReviewOpen_ItemGetWindowClose;
	public bool isReviewOpen_OptionCloseOrItemList;
	public void onTakarabakoWindow(ItemParame item, Sprite ico, UnityAction closeFunc) { }
}
