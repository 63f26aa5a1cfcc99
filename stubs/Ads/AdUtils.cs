// Stand-in for the game's door to its ad network (AdUtils, AdsMana, MovieReward_GALBETIAMana):
// no ad is shown here; a video ad counts as watched to the end at once, and the answer comes
// back through the game's own callbacks as the ad network's messages would.
using UnityEngine;
using UnityEngine.Events;

public static class AdUtils
{
	/// <summary>No purchase removed the ads.</summary>
	public static bool getIsRemoveAd() => false;

	public static void loadInterstitialAdBetweenScreens(string from) => log("interstitial ad after " + from);

	/// <summary>A video for the cloud treasure box: its reward goes to MainGameUI.adsSuccess.</summary>
	public static void loadRewardVideoAd()
	{
		log("reward video watched");
		var ui = Object.FindObjectOfType<MainGameUI>();
		if (ui != null) ui.adsSuccess("1");
	}

	/// <summary>A video for a shop row: its reward goes to ListShopContentMane.buttonClick_1.</summary>
	public static void loadRewardVideoAd_1(int listID)
	{
		log("reward video watched for shop row " + listID);
		var shop = Object.FindObjectOfType<ListShopContentMane>();
		if (shop != null) shop.buttonClick_1(listID.ToString());
	}

	/// <summary>Seconds between two cloud treasure boxes.</summary>
	public static float getBonusIntenal() => 180f;

	public static void log(string message) => Debug.Log("[ads] " + message);

	public static void quitGame() => Application.Quit();
}

public class NativeAdMana
{
	public void SetServerInfo(int onOff, int n4Num, float n4PT) { }
	public void adStartOn() => AdUtils.log("native ad shown");
	public void optionOpen() => AdUtils.log("native ad in options shown");
	public void optionClose() => AdUtils.log("native ad in options hidden");
	public void listClose() => AdUtils.log("native ad in list hidden");
}

public class AdsMana : MonoBehaviour
{
	public static AdsMana inst;

	public NativeAdMana nativeAdManaC = new NativeAdMana();

	private void Awake() { inst = this; }

	/// <summary>The ad networks' weights from the server: no ad network here to weigh.</summary>
	public void SetServerInfo(int banner, int interstitial, int movie, int fiveInterstitial, int fiveReward) { }
}

public static class MovieReward_GALBETIAMana
{
	public static bool IsReady() => true;

	/// <summary>The video is watched to the end at once.</summary>
	public static void Show(string placement, string tag, UnityAction done, UnityAction notDone)
	{
		AdUtils.log("reward video watched");
		done?.Invoke();
	}
}
