// Stand-in for the game's door to the store's billing (Unity IAP): billing answers unpaid here.
// The packs are listed with the price labels of its own catalogue, and a purchase does not complete;
// only a test's own call (CompletePurchasesForTest) lets a purchase complete, which then reaches
// ShopParameMane.Buy_Success as the store's answer would.
using UnityEngine;

public class UnityIAP_Mediator : MonoBehaviour
{
	public static UnityIAP_Mediator inst;

	private ShopParameMane shopParameMane;
	private bool completes;

	public void InitInst() { inst = this; }

	public void SetShopParameMane(ShopParameMane mane) { shopParameMane = mane; }

	/// <summary>For tests only: the store answers every later purchase as paid.</summary>
	public void CompletePurchasesForTest() { completes = true; }

	// The fire sword packs by storeID (1, 5, 12, 35 swords).
	private static readonly string[] catalogue = { "$0.99", "$4.99", "$9.99", "$24.99" };

	public bool IsCostAvailable => true;

	public string GetCostStr(int storeID) => catalogue[storeID];

	public void Buy(int storeID)
	{
		if (!completes)
		{
			Debug.Log("[billing] purchase " + storeID + " not completed: unpaid");
			return;
		}
		shopParameMane.Buy_Success(storeID, () => Debug.Log("[billing] purchase " + storeID + " completed"));
	}
}
