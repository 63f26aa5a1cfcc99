// Stand-in for the game's door to the store's billing (Unity IAP): billing answers unpaid here.
// No price is available and a purchase does not complete; only a test's own call
// (CompletePurchasesForTest) lets a purchase complete, which then reaches ShopParameMane.Buy_Success
// as the store's answer would.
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

	public bool IsCostAvailable => completes;

	public string GetCostStr(int storeID) => completes ? "$0.99" : string.Empty;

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
