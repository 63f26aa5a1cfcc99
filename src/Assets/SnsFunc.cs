/*
 * Runs the share and review buttons and keeps per-player counters for them. For a tweet or a LINE
 * screenshot post, a tap sets `sns`, records the attempt through `snsSave` and asks
 * `optionBackEnable` for a screenshot. `Update` then waits for that file at `getImagePath` and
 * posts it through `SWorker.SocialWorker`. `OnResult` clears `sns` on success; on failure it
 * passes the same `sns` value to `snsFuncBackC`. Review counters live in a seven-element double
 * array saved under "rB". `rebyuOuenOpen` decides whether to show a review prompt.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SnsFunc : MonoBehaviour
{
	public MainParameMana mainParaMana;

	public OptionBackEnable optionBackEnable;

	public GameObject optionBackObj;

	public SnsFuncBack snsFuncBackC;

	public GameObject lineButton;

	public Text reviewButton1Text;

	public Text reviewButton2Text;

	public Text setumeiLabelText;

	public TextMeshProUGUI titleText;

	/// <summary>
	/// Set by `ssFunc`; `Update` turns it into mode 2 on the next frame.
	/// </summary>
	private bool snsImageStart;

	/// <summary>
	/// Which action is pending: 1 tweet, 2 Facebook, 3 LINE, 4 review, 0 none.
	/// </summary>
	private int sns;

	private int mode;

	public static readonly string _androidID = "YOUR_ANDROID_APP_ID";

	public static readonly string _iosID = "YOUR_IOS_APP_ID";

	public GameObject lineSelectWindowBackObj;

	public Text lineSelectWindowText1;

	public Text lineSelectWindowText2;

	/// <summary>
	/// Launch count needed before the custom review window may show; 0 turns it off. Set by
	/// `SetServerInfo_Rebyu`.
	/// </summary>
	private int netRebyuOuenOkNum;

	/// <summary>
	/// Starts at 0, so the first `rebyuOuenOpen` call passes once `getNowTime` exceeds 1800.
	/// </summary>
	private double backTime;

	public OuenWindowC ouenWinC;

	private string urlAndroid = "https://tower.example/android";

	private string urliOS = "https://tower.example/ios";

	private string urliOSFull = "https://itunes.apple.com/jp/app/idYOUR_IOS_APP_ID?mt=8";

	private string fileName = "ss.png";

	private void Start()
	{
		if (Application.systemLanguage != SystemLanguage.Japanese)
		{
			UnityEngine.Object.Destroy(this.lineButton.gameObject);
		}
		this.reviewButton1Text.text = L.g("レビュー");
		this.reviewButton2Text.text = L.g("評価");
		this.setumeiLabelText.text = L.g("面白ければぜ");
		this.titleText.text = L.g("レビュ");
	}

	public string getImagePath()
	{
		return Application.persistentDataPath + "/" + this.fileName;
	}

	/// <summary>
	/// Mode 2 polls each frame until the screenshot file exists. Mode 3 waits one more frame before
	/// mode 4 posts. Only `sns` 1 and 3 post here; mode then returns to 0.
	/// </summary>
	private void Update()
	{
		if (this.snsImageStart)
		{
			this.snsImageStart = false;
			this.mode = 2;
		}
		else if (this.mode == 2)
		{
			string imagePath = this.getImagePath();
			if (File.Exists(imagePath))
			{
				this.mode = 3;
			}
		}
		else if (this.mode == 3)
		{
			this.mode = 4;
		}
		else if (this.mode == 4)
		{
			if (this.sns == 1)
			{
				this.tweetFunc();
			}
			else if (this.sns == 3)
			{
				// Argument 1 makes `lineFunc` attach the screenshot instead of link text.
				this.lineFunc(1);
			}
			this.mode = 0;
		}
	}

	/// <summary>
	/// A capture is requested only if no file exists yet, so a screenshot left from earlier is
	/// reused until `openWin` or `closeWin` deletes it.
	/// </summary>
	private void ssFunc()
	{
		this.snsImageStart = true;
		string imagePath = this.getImagePath();
		if (!File.Exists(imagePath))
		{
			this.optionBackEnable.ssFunc();
		}
	}

	/// <summary>
	/// Deleting the old screenshot makes the next share capture a fresh one.
	/// </summary>
	public void openWin()
	{
		ES2Load.Delete(this.getImagePath());
	}

	public void closeWin()
	{
		ES2Load.Delete(this.getImagePath());
	}

	public void tweet()
	{
		this.sns = 1;
		// Counted before posting, so the counter records attempts whether or not the post
		// succeeds.
		this.snsSave();
		this.ssFunc();
	}

	public void tweetFunc()
	{
		string text = "\n" + L.g("勇者の塔") + "\n";
		// On Android the iPhone link is listed first; on other platforms the Android link is
		// first.
		if (Application.platform == RuntimePlatform.Android)
		{
			text = text + "[iPhone]\n" + this.urliOS + "\n";
			text = text + "[Android]\n" + this.urlAndroid;
		}
		else
		{
			text = text + "[Android]\n" + this.urlAndroid + "\n";
			text = text + "[iPhone]\n" + this.urliOS;
		}
		string text2 = this.getImagePath();
		SWorker.SocialWorker.PostTwitter(text, string.Empty, text2, new Action<SWorker.SocialWorkerResult>(this.OnResult));
	}

	/// <summary>
	/// Posts a store link with no screenshot, so it skips the `Update` wait.
	/// </summary>
	public void facebook()
	{
		this.sns = 2;
		this.snsSave();
		string url = this.urliOSFull;
		if (Application.platform == RuntimePlatform.Android)
		{
			url = this.urlAndroid;
		}
		else
		{
			url = this.urliOSFull;
		}
		string text = string.Empty;
		SWorker.SocialWorker.PostFacebook(url, text, new Action<SWorker.SocialWorkerResult>(this.OnResult));
	}

	public void line()
	{
		this.sns = 3;
		this.snsSave();
		this.lineSelectWindowBackObj.SetActive(true);
		this.lineSelectWindowText1.text = L.g("URLを投稿");
		this.lineSelectWindowText2.text = L.g("SSを投稿");
	}

	public void lineURL()
	{
		this.lineFunc(0);
		this.lineSelectWindowBackObj.SetActive(false);
	}

	public void lineSS()
	{
		this.ssFunc();
		this.lineSelectWindowBackObj.SetActive(false);
	}

	/// <summary>
	/// With `url_ss` 0, it sends the store-link text and clears the image path. Any other value
	/// sends empty text with the screenshot path.
	/// </summary>
	public void lineFunc(int url_ss)
	{
		string imagePath = this.getImagePath();
		string text = string.Empty;
		if (url_ss == 0)
		{
			text = "\n" + L.g("勇者の塔") + "\n";
			if (Application.platform == RuntimePlatform.Android)
			{
				text = text + "[iPhone]\n" + this.urliOS + "\n";
				text = text + "[Android]\n" + this.urlAndroid;
			}
			else
			{
				text = text + "[Android]\n" + this.urlAndroid + "\n";
				text = text + "[iPhone]\n" + this.urliOS;
			}
			imagePath = string.Empty;
		}
		SWorker.SocialWorker.PostLine(text, imagePath, new Action<SWorker.SocialWorkerResult>(this.OnResult));
	}

	private void okFunc()
	{
		this.sns = 0;
	}

	/// <summary>
	/// Reached on NotAvailable or Error, and routes to the matching `snsFuncBackC` method.
	/// </summary>
	private void nofFunc()
	{
		if (this.sns == 1)
		{
			this.snsFuncBackC.tweet();
		}
		else if (this.sns == 2)
		{
			this.snsFuncBackC.facebook();
		}
		else if (this.sns == 3)
		{
			this.snsFuncBackC.line();
		}
		this.sns = 0;
	}

	public void OnResult(SWorker.SocialWorkerResult res)
	{
		switch (res)
		{
		case SWorker.SocialWorkerResult.Success:
			this.okFunc();
			break;
		case SWorker.SocialWorkerResult.NotAvailable:
			this.nofFunc();
			break;
		case SWorker.SocialWorkerResult.Error:
			this.nofFunc();
			break;
		}
	}

	public void rebyu()
	{
		this.sns = 4;
		this.snsSave();
		if (Application.platform == RuntimePlatform.Android)
		{
			this.openURL("market://details?id=" + SnsFunc._androidID);
		}
		else
		{
			this.openURL(string.Format("https://itunes.apple.com/app/id{0}?action=write-review", SnsFunc._iosID));
		}
	}

	private void openURL(string s)
	{
		// Both branches clear `sns`; when offline, nothing opens.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.sns = 0;
		}
		else
		{
			Application.OpenURL(s);
			this.sns = 0;
		}
	}

	/// <summary>
	/// Example: with the server value 5 and 4 launches, this returns false. It also returns false
	/// after a review tap (slot 1), or when slot 6 is at least 2.
	/// </summary>
	private bool getRebyuOK()
	{
		if (this.netRebyuOuenOkNum == 0)
		{
			return false;
		}
		int kidouTimes = this.mainParaMana.getKidouTimes();
		if (kidouTimes < this.netRebyuOuenOkNum)
		{
			return false;
		}

		double[] array = ES2Load.LoadDoubleArray(7, "rB");
		// A new `rebyuMinVarInt` stores itself in slot 0 and clears slots 1 and 6, so a player who
		// already reviewed can be asked again.
		if (array[0] != MainParameMana.rebyuMinVarInt)
		{
			array[0] = MainParameMana.rebyuMinVarInt;
			array[1] = 0.0;
			array[6] = 0.0;
			ES2Load.Save<double>(array, "rB");
		}
		if (array[1] != 0.0)
		{
			return false;
		}

		if (array[6] >= 2.0)
		{
			return false;
		}

		return true;
	}

	private void snsSave()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		// Slots 3, 4 and 5 count tweets, Facebook and LINE. Nothing is counted while offline.
		double[] array = ES2Load.LoadDoubleArray(7, "rB");
		if (this.sns == 1)
		{
			array[3] += 1.0;
		}
		else if (this.sns == 2)
		{
			array[4] += 1.0;
		}
		else if (this.sns == 3)
		{
			array[5] += 1.0;
		}
		else if (this.sns == 4)
		{
			array[1] += 1.0;
			array[2] += 1.0;
		}
		ES2Load.Save<double>(array, "rB");
	}

	public void cVarRebyuOFF(int t)
	{
		double[] array = ES2Load.LoadDoubleArray(7, "rB");
		array[6] = t;
		ES2Load.Save<double>(array, "rB");
	}

	public void SetServerInfo_Rebyu(int ok)
	{
		this.netRebyuOuenOkNum = ok;
	}

	public void rebyuOuenOpen()
	{
		double nowTime = GALBETIATime.getNowTime();
		double var = nowTime - this.backTime;
		// Prompts only when more than 1800 has passed since the last prompt. The platform's in-app
		// review takes priority over the custom window. `backTime` changes only when this check
		// passes.
		if (var > 1800.0)
		{
			if (ReviewManager.Instance.CanReviewInApp)
			{
				ReviewManager.Instance.RequestReview();
			}
			else if (this.getRebyuOK())
			{
				double[] array = ES2Load.LoadDoubleArray(7, "rB");
				this.ouenWinC.ouenWinStart((int)array[6]);
			}
			this.backTime = nowTime;
		}
	}
}
