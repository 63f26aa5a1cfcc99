/*
 * Keeps a server clock. StartFunc clears WWWMana's shared tempDict, fills it with the time key and
 * posts it to the time URL. Receive stores the returned Unix time together with
 * Time.realtimeSinceStartup, so GetNetTimeSec can later add the real time that has passed since
 * then. A netTime of 0 means there is no usable server time: after GetAppPause, GetNetTimeSec
 * gives 0 and IsOKLastTime gives false until the next answer comes. GetVarAndTime moves server
 * time forward in the same way to decide whether an update notice is due.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//サーバの時間
public class GetTIME : MonoBehaviour
{
	public static GetTIME inst;

	public GetVarAndTime getVarAndTime = new GetVarAndTime();

	//最後に受け取ったサーバの時間と、その時の起動からの時間
	double netTime = 0;
	float netRealTime;

	//時間サーバ（サーバ情報で切り替わる）
	string timeURL = TTKURL.url_GetTime;
	string timeKey = "YOUR_TIME_KEY";
	string timeResKey = "time";

	void Awake()
	{
		inst = this;
	}

	//func(1, サーバのunixTime) 接続できないときは func(0, 0)
	public void StartFunc(UnityAction<int, double> func)
	{
		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", timeKey);
		WWWMana.inst.POST((dict) => Receive(dict, func), timeURL, WWWMana.inst.tempDict, 2);
	}

	void Receive(Dictionary<string, string> dict, UnityAction<int, double> func)
	{
		if (dict != null && dict.ContainsKey(timeResKey))
		{
			netTime = double.Parse(dict[timeResKey]);
			netRealTime = Time.realtimeSinceStartup;
			func(1, netTime);
		}
		else
		{
			func(0, 0);
		}
	}

	//今のサーバの時間、まだ受け取っていなければ0
	public double GetNetTimeSec()
	{
		if (netTime <= 0)
			return 0;
		// Example: if 1000 was received when realtime was 50, then at realtime 62.7 this gives
		// floor(1012.7) = 1012.
		return Math.Floor(netTime + (Time.realtimeSinceStartup - netRealTime));
	}

	public double GetMaxNowTime_NetOrDvice()
	{
		return Math.Max(GetNetTimeSec(), GALBETIATime.getNowTime());
	}

	//端末の時計がサーバと180秒以内
	public bool IsOKLastTime()
	{
		return netTime > 0 && GALBETIAMath.adsSa(GetNetTimeSec(), GALBETIATime.getNowTime()) < 180;
	}

	//バックグラウンド中に端末の時計を変えられるので、もう一度もらうまで使わない
	public void GetAppPause()
	{
		netTime = 0;
	}

	//"0"はそのまま
	public void SetServerInfo_TimeServer(string url, string key, string resKey)
	{
		if (url != "0") timeURL = url;
		if (key != "0") timeKey = key;
		if (resKey != "0") timeResKey = resKey;
	}

	//アプデのお知らせ
	public class GetVarAndTime
	{
		double updtime;
		int updvar;
		double serverTime;
		float serverRealTime;

		public void SetServerInfo_UpdAndTime(double updtime, int updvar, Dictionary<string, string> dict)
		{
			this.updtime = updtime;
			this.updvar = updvar;
			serverTime = double.Parse(dict["time"]);
			serverRealTime = Time.realtimeSinceStartup;
		}

		//新しいバージョンが出ていて、公開の時間を過ぎている
		public bool CheckAppUpd()
		{
			if (updvar == 0 || updtime == 0)
				return false;
			return updvar > VerasionMana.currentVarInt && serverTime + (Time.realtimeSinceStartup - serverRealTime) > updtime;
		}
	}
}
