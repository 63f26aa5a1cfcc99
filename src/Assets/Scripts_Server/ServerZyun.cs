/*
 * Sends the stored purchase record to the server once, polling every 5 seconds until a reply
 * arrives. A persisted counter marks it done, and the component then disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerZyun : MonoBehaviour
{
	public MainParameMana mainParameMana;
	public GetNIDMana getNIDMana;

    float intervalTime = 0;

    //Server接続----------------------------------------
    private ReWWW reWWW;

	void Update()
	{
		// A counter of at least 1 means the report is done, so polling stops for good.
		if (DataVIroIranai.Inst.ServerZyunTimes >= 1)
		{
			this.enabled = false;
			return;
		}
		intervalTime += Time.deltaTime;
		if (intervalTime > 5f)
		{
			intervalTime = 0;
			StartZyun();
		}
	}

	public void Receive(Dictionary<string, string> dict)
	{
		if (dict != null)
		{
			// Only a non-null reply marks completion; a failed reply keeps the component enabled,
			// so it retries 5 seconds later.
			DataVIroIranai.Inst.ServerZyunTimes = 1;
			DataVIroIranai.Inst.SAVE();
			this.enabled = false;
		}
		else
		{
			//接続失敗は切りません
		}
	}

	public void StartZyun()
	{
		if (DataVIroIranai.Inst.ServerZyunTimes >= 1)
		{
			this.enabled = false;
			return;
		}
		// With no purchase record there is nothing to send, so it is marked done and stops.
		if (DataVIro13.inst.crystalBuyIDZyun.Length == 0)
		{
			DataVIroIranai.Inst.ServerZyunTimes = 1;
			this.enabled = false;
			return;
		}
		// Both NID and MID must be ready; until then the call returns and the next poll tries
		// again.
		if (!getNIDMana.IsMakedNID())
		{
			return;
		}
		if (!GetMIDMana.inst.IsGet())
		{
			return;
		}
		double id = PlayerIDMana.GetID();
		// Five entries are read below, so this array needs a length of at least five.
		int[] times = DataVIro13.inst.crystalBuyIDTimes;

        if (reWWW == null)
            reWWW = new ReWWW(TTKURL.url_GetBuyZyun181, 0);

        reWWW.SendDict.Clear();
        reWWW.SendDict.Add("s_key", "YOUR_ZYUN_KEY");
		reWWW.SendDict.Add("s_os", SystemData.GetOSStr());
        reWWW.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
        reWWW.SendDict.Add("s_nid", GetNIDMana.inst.GetNIDStr());
        reWWW.SendDict.Add("s_id", id + "");
		reWWW.SendDict.Add("s_buyZyun", DataVIro13.inst.crystalBuyIDZyun + "");
		reWWW.SendDict.Add("s_buyID1", times[0] + "");
		reWWW.SendDict.Add("s_buyID2", times[1] + "");
		reWWW.SendDict.Add("s_buyID3", times[2] + "");
		reWWW.SendDict.Add("s_buyID4", times[3] + "");
		reWWW.SendDict.Add("s_buyID5", times[4] + "");

        reWWW.POST(Receive, 2);
    }
}
