/*
 * Gets a player ID from the server once and keeps it in pto15[2]. GetMID sends a request while
 * none is stored, and Receive stores and saves the reply. A failed reply schedules another GetMID
 * after 6 to 9 seconds, which repeats until one succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

//サーバが作るプレイヤーのID(MID)、一度もらったらセーブ(pto15[2])に残す
public class GetMIDMana : MonoBehaviour
{
	public static GetMIDMana inst;

	private ReWWW reWWW;

	void Awake()
	{
		inst = this;
	}

	public bool IsGet()
	{
		return DataVIro81.inst.pto15[2] > 0;
	}

	public string GetMIDStr()
	{
		return DataVIro81.inst.pto15[2] + string.Empty;
	}

	//まだなければサーバにもらいに行く、notSendは見るだけ
	public double GetMID(bool notSend = false)
	{
		if (!notSend && !IsGet())
			Send();
		return DataVIro81.inst.pto15[2];
	}

	void Send()
	{
		if (reWWW == null)
			reWWW = new ReWWW(TTKURL.url_GetMID181, 3);

		// Begin returns false while a request is in flight, so repeated GetMID calls send only
		// one.
		if (!reWWW.Begin("YOUR_MID_KEY"))
			return;

		reWWW.SendDict.Add("s_os", SystemData.GetOSStr());
		reWWW.SendDict.Add("s_var", MainParameMana.currentVarInt + "");
		reWWW.POST(Receive, 2);
	}

	void Receive(Dictionary<string, string> dict)
	{
		if (dict != null && dict.ContainsKey("mid"))
		{
			DataVIro81.inst.pto15[2] = double.Parse(dict["mid"]);
			DataVIro81.inst.SAVE();
		}
		else
		{
			DOVirtual.DelayedCall(6f + Random.value * 3f, () => GetMID());
		}
	}
}
