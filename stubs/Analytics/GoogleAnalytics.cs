// Stand-in for the Google Analytics client plug-in: events are written to the log.
namespace SA.Analytics.Google
{
	public class AnalyticsClient
	{
		public void SendEventHit(string category, string action, string label, int value = -1, bool forceAsync = true) =>
			UnityEngine.Debug.Log("analytics event: " + category + "/" + action + "/" + label + "/" + value);
	}

	public static class Manager
	{
		public static AnalyticsClient Client { get; } = new AnalyticsClient();
	}
}
