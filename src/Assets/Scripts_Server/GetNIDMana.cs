/*
 * Keeps the ID in nidA[0] confirmed with the server once per run. Until it is confirmed, Update
 * tries every 10 seconds: it asks for a new ID when none is stored and otherwise asks the server
 * to check the stored one. A new ID or an accepted check sets isCheck; a rejected ID is zeroed so
 * the next Update requests a new one at once. Once confirmed, the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;

//購入の照合に使うID(NID)、サーバで作ってセーブ(DataVIro13のnidA[0])に残し、起動ごとにサーバに確かめる
public class GetNIDMana : MonoBehaviour
{
	public static GetNIDMana inst;

	private ReWWW reWWW_Get;
	private ReWWW reWWW_Check;

	bool isCheck; //今回の起動で確かめたか
	float intervalTime = 0;

	void Awake()
	{
		inst = this;
	}

	void Update()
	{
		if (IsMakedNID())
		{
			this.enabled = false;
			return;
		}
		intervalTime -= Time.deltaTime;
		if (intervalTime > 0)
			return;
		// intervalTime starts at 0, so the first attempt runs on the first frame.
		intervalTime = 10f;

		if (DataVIro13.inst.nidA[0] <= 0)
			SendGet();
		else
			SendCheck();
	}

	public bool IsMakedNID()
	{
		return isCheck && DataVIro13.inst.nidA[0] > 0;
	}

	public string GetNIDStr()
	{
		return DataVIro13.inst.nidA[0] + string.Empty;
	}

	void SendGet()
	{
		if (reWWW_Get == null)
			reWWW_Get = new ReWWW(TTKURL.url_GetNID, 2);
		if (!reWWW_Get.Begin("YOUR_NID_KEY"))
			return;
		reWWW_Get.SendDict.Add("s_os", SystemData.GetOSStr());
		reWWW_Get.POST(ReceiveGet, 2);
	}

	void ReceiveGet(Dictionary<string, string> dict)
	{
		if (dict != null && dict.ContainsKey("nid"))
		{
			DataVIro13.inst.nidA[0] = double.Parse(dict["nid"]);
			DataVIro13.inst.FSave_nidA();
			isCheck = true;
		}
	}

	void SendCheck()
	{
		if (reWWW_Check == null)
			reWWW_Check = new ReWWW(TTKURL.url_GetNIDCheck, 2);
		if (!reWWW_Check.Begin("YOUR_NID_KEY"))
			return;
		reWWW_Check.SendDict.Add("s_nid", GetNIDStr());
		reWWW_Check.POST(ReceiveCheck, 2);
	}

	void ReceiveCheck(Dictionary<string, string> dict)
	{
		if (dict != null && dict.ContainsKey("check"))
		{
			if (dict["check"] == "1")
			{
				isCheck = true;
			}
			else
			{
				//サーバが知らないNIDは作り直す
				DataVIro13.inst.nidA[0] = 0;
				DataVIro13.inst.FSave_nidA();
				intervalTime = 0;
			}
		}
	}
}
