/*
 * Wraps one POST that is repeated on failure. Begin clears and refills SendDict while no request
 * is running, and POST sends it. Each null reply is resent after one second until retry extra
 * sends are used up; with retry 2 that makes three sends in all. After that the callback gets the
 * final result, which may be null.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using DG.Tweening;

//失敗したら決めた回数だけ送り直す通信
public class ReWWW
{
	public Dictionary<string, string> SendDict = new Dictionary<string, string>();

	string url;
	int retry; //送り直す回数
	int sendTimes;
	int bomIssue;
	bool isNow; //通信中
	UnityAction<Dictionary<string, string>> callback;

	public ReWWW(string url, int retry)
	{
		this.url = url;
		this.retry = retry;
	}

	public void POST(UnityAction<Dictionary<string, string>> callback, int bomIssue)
	{
		this.callback = callback;
		this.bomIssue = bomIssue;
		sendTimes = 0;
		isNow = true;
		Send();
	}

	void Send()
	{
		sendTimes++;
		WWWMana.inst.POST(Receive, url, SendDict, bomIssue);
	}

	void Receive(Dictionary<string, string> dict)
	{
		if (dict == null && sendTimes <= retry)
		{
			//少し待ってからもう一度
			DOVirtual.DelayedCall(1f, Send);
			return;
		}
		isNow = false;
		callback(dict);
	}

	public bool IsNow()
	{
		return isNow;
	}

	//送る準備(s_keyとs_id)　通信中ならfalse
	public bool Begin(string key)
	{
		if (isNow)
			return false;
		SendDict.Clear();
		SendDict.Add("s_key", key);
		SendDict.Add("s_id", PlayerIDMana.GetID() + "");
		return true;
	}
}
