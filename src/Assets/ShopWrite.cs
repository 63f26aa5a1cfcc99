/*
 * Sends store purchase data to the game server for checking and returns the result through a Func1
 * callback. checkSend posts an iOS receipt, and checkSendAndroid posts Android order and signature
 * data; both also send player, device and version fields. Both route the reply to Receive_Buy,
 * which reads checkProduct and func from fields, so only the latest check's callback is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class ShopWrite : MonoBehaviour
{
	public MainGame mainC;

	public ShopWrite.Func1 func;

	/// <summary>
	/// Created on first use and reused afterwards.
	/// </summary>
	private ReWWW reWWW_iOS;

	private ReWWW reWWW_Android;

	private Product checkProduct;

	/// <summary>
	/// A null response calls func with ch 1. Otherwise func gets the integer under the
	/// U+FEFF-prefixed ch key, and int.Parse throws if that value is not an integer.
	/// </summary>
	public void Receive_Buy(Dictionary<string, string> dict)
	{
		if (dict != null)
		{
			if (dict.ContainsKey("\uFEFFch"))
			{
				this.func(this.checkProduct, int.Parse(dict["\uFEFFch"]));
			}
		}
		else
		{
			this.func(this.checkProduct, 1);
		}
	}

	public void Receive_Info(Dictionary<string, string> dict)
	{
		if (dict != null)
		{
		}
	}

	public void checkSend(Product checkProduct, int storeIntID, string iosReceipt, ShopWrite.Func1 func)
	{
		this.checkProduct = checkProduct;
		this.func = func;
		double id = PlayerIDMana.GetID();
		int currentVarInt = this.mainC.mainParaMana.getCurrentVarInt();
		string text = "checkSend";
		text = text + "\nstoreIntID:[" + storeIntID + "]";
		text = text + "\niosReceipt:[" + iosReceipt + "]";
		if (this.reWWW_iOS == null)
		{
			this.reWWW_iOS = new ReWWW(TTKURL.url_buyios181, 5);
		}
		// Clearing first keeps fields from the previous check out of this request.
		this.reWWW_iOS.SendDict.Clear();
		this.reWWW_iOS.SendDict.Add("s_key", "YOUR_BUY_CHECK_KEY");
		this.reWWW_iOS.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
		this.reWWW_iOS.SendDict.Add("s_nid", GetNIDMana.inst.GetNIDStr());
		this.reWWW_iOS.SendDict.Add("s_id", id + string.Empty);
		this.reWWW_iOS.SendDict.Add("s_var", currentVarInt + string.Empty);
		this.reWWW_iOS.SendDict.Add("s_storeID", storeIntID + string.Empty);
		this.reWWW_iOS.SendDict.Add("s_receipt", iosReceipt + string.Empty);
		// s_debug is sent only in sandbox debug mode.
		if (DebugMana.inst.isDebugKAKIN_SandBox)
		{
			this.reWWW_iOS.SendDict.Add("s_debug", "1");
		}
		this.reWWW_iOS.POST(new UnityAction<Dictionary<string, string>>(this.Receive_Buy), 2);
	}

	/// <summary>
	/// Android counterpart of checkSend, with its own ReWWW and endpoint; each value is
	/// concatenated with an empty string, so a null argument is sent as empty text.
	/// </summary>
	public void checkSendAndroid(Product checkProduct, int storeIntID, string orderID, string packageName, string productId, string signature, string signatureData, ShopWrite.Func1 func)
	{
		this.checkProduct = checkProduct;
		this.func = func;
		double id = PlayerIDMana.GetID();
		int currentVarInt = this.mainC.mainParaMana.getCurrentVarInt();
		string text = "checkSendAndroid";
		text = text + "\nstoreIDNum:[" + storeIntID + "]";
		text = text + "\norderID:[" + orderID + "]";
		text = text + "\npackageName:[" + packageName + "]";
		text = text + "\nproductId:[" + productId + "]";
		text = text + "\nsignature:[" + signature + "]";
		text = text + "\nsignatureData:[" + signatureData + "]";
		if (this.reWWW_Android == null)
		{
			this.reWWW_Android = new ReWWW(TTKURL.url_buyand181, 5);
		}
		this.reWWW_Android.SendDict.Clear();
		this.reWWW_Android.SendDict.Add("s_key", "YOUR_BUY_CHECK_KEY");
		this.reWWW_Android.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
		this.reWWW_Android.SendDict.Add("s_nid", GetNIDMana.inst.GetNIDStr());
		this.reWWW_Android.SendDict.Add("s_id", id + string.Empty);
		this.reWWW_Android.SendDict.Add("s_var", currentVarInt + string.Empty);
		this.reWWW_Android.SendDict.Add("s_storeID", storeIntID + string.Empty);
		this.reWWW_Android.SendDict.Add("s_orderID", orderID + string.Empty);
		this.reWWW_Android.SendDict.Add("s_packageName", packageName + string.Empty);
		this.reWWW_Android.SendDict.Add("s_productId", productId + string.Empty);
		this.reWWW_Android.SendDict.Add("s_signature", signature + string.Empty);
		this.reWWW_Android.SendDict.Add("s_signatureData", signatureData + string.Empty);
		if (DebugMana.inst.isDebugKAKIN_SandBox)
		{
			this.reWWW_Android.SendDict.Add("s_debug", "1");
		}
		this.reWWW_Android.POST(new UnityAction<Dictionary<string, string>>(this.Receive_Buy), 2);
	}

	/// <summary>
	/// Receives the product being checked and the server's ch result.
	/// </summary>
	public delegate void Func1(Product i, int ch);
}
