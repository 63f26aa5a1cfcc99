/*
 * Sends two server queries through the shared WWWMana poster and reports each result to a delegate
 * the caller supplies. Each Send_ method stores its callback, and for the second query intID, in
 * fields, then refills the shared tempDict and posts. The matching Receive_ method reads those
 * fields when the reply arrives, so a second Send_ of the same kind before that reply replaces the
 * pending callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GetKakinSerber : MonoBehaviour
{
	public static GetKakinSerber inst;

	public GetKakinSerber.Func1 func;

	private int intID;

	private GetKakinSerber.Func2 func2;

	private void Awake()
	{
		GetKakinSerber.inst = this;
	}

	public void Receive_First(Dictionary<string, string> dict)
	{
		if (dict != null)
		{
			// Response keys carry a leading U+FEFF character, so the lookup must include it;
			// double.Parse throws on a malformed value.
			if (dict.ContainsKey("\uFEFFtime"))
			{
				this.func(1, double.Parse(dict["\uFEFFtime"]));
			}
			else
			{
				this.func(0, 0.0);
			}
		}
		else
		{
			this.func(0, 0.0);
		}
	}

	public void Send_First(GetKakinSerber.Func1 func)
	{
		this.func = func;
		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", "YOUR_FIRST_QUERY_KEY");
		WWWMana.inst.POST(new UnityAction<Dictionary<string, string>>(this.Receive_First), TTKURL.url_GetKakinSerber181, WWWMana.inst.tempDict, 0);
	}

	public void Receive_Second(Dictionary<string, string> dict)
	{
		if (dict != null)
		{
			if (dict.ContainsKey("\uFEFFdbok"))
			{
				this.func2(1, this.intID);
			}
			else
			{
				this.func2(0, this.intID);
			}
		}
		else
		{
			this.func2(0, this.intID);
		}
	}

	public void Send_Second(GetKakinSerber.Func2 func2, int intID)
	{
		this.func2 = func2;
		this.intID = intID;
		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", "YOUR_SECOND_QUERY_KEY");
		WWWMana.inst.POST(new UnityAction<Dictionary<string, string>>(this.Receive_Second), TTKURL.url_GetKakinSerber181, WWWMana.inst.tempDict, 0);
	}

	public delegate void Func1(int mode, double a);

	public delegate void Func2(int mode, int intID);
}
