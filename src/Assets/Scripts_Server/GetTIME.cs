using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GetTIME : MonoBehaviour
{
	// TODO(skeleton) issue 10
	public static GetTIME inst;
	public GetVarAndTime getVarAndTime = new GetVarAndTime();
	public void StartFunc(UnityAction<int, double> func) { }
	public double GetNetTimeSec() { return 0; }
	public double GetMaxNowTime_NetOrDvice() { return 0; }
	public bool IsOKLastTime() { return false; }
	public void GetAppPause() { }
	public void SetServerInfo_TimeServer(string k1, string k2, string k3) { }

	public class GetVarAndTime
	{
		public void SetServerInfo_UpdAndTime(double updtime, int updvar, Dictionary<string, string> dict) { }
		public bool CheckAppUpd() { return false; }
	}
}
