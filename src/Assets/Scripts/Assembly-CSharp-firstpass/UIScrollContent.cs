/*
 * Bundles references to several list-content components and a down/up button relay for one scroll
 * entry.
 */
using UnityEngine;

public class UIScrollContent : MonoBehaviour
{
	public ShopListContent shopListContent;

	public HeroListContent heroListContent;

	public SoldierListContent soldierListContent;

	public KakeraListContent itemListContent;

	public ButtonScriptUpDownExit buttonScript1;
}
