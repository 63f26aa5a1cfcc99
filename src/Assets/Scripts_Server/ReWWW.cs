using System.Collections.Generic;
using UnityEngine.Events;

public class ReWWW
{
	// TODO(skeleton) issue 10
	public Dictionary<string, string> SendDict = new Dictionary<string, string>();
	public ReWWW(string url, int retry) { }
	public void POST(UnityAction<Dictionary<string, string>> callback, int bomIssue) { }
	public bool IsNow() { return false; }
}
