/*
 * Opens share links for Twitter, Facebook or LINE and grants an SNS reward when the player returns
 * to the app. Each share sets sns to a channel code. On pause that code moves to backSns, and on
 * resume it is passed to setSNS if the player qualifies. A Twitter share first tries the app
 * scheme and falls back to the web intent if the app is not left within 3 seconds.
 */
using System;
using UnityEngine;

public class SnsFuncBack : MonoBehaviour
{
	public MainParameMana mainParaMana;

	private int backSns;

	private int sns;

	private float time;

	private string urlAndroid = "https://tower.example/android";

	private string urliOS = "https://tower.example/ios";

	/// <summary>
	/// Only code 1, the app-scheme tweet, is timed; tweet2 sets 11, so the fallback runs once.
	/// </summary>
	private void Update()
	{
		if (this.sns == 1)
		{
			this.time += Time.deltaTime;
			if (this.time > 3f)
			{
				this.tweet2();
			}
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Code 11 from the web fallback is stored as 1, so both Twitter paths report the same
			// channel.
			if (this.sns == 11)
			{
				this.sns = 1;
			}
			this.backSns = this.sns;
			this.sns = 0;
		}
		else if (this.backSns != 0)
		{
			bool flag = false;
			// Outside Android, the reward needs a play time of 360 or more plus either a reset or
			// a highest floor of at least 5; on Android any return qualifies.
			if ((DataVIro81Wrapper.resetTimes != 0 || this.mainParaMana.mainC.enemyFloorMana.activeFloorMax >= 5) && this.mainParaMana.getPlayTime() >= 360)
			{
				flag = true;
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				flag = true;
			}
			if (flag)
			{
				this.mainParaMana.setSNS(this.backSns);
			}
			this.backSns = 0;
		}
	}

	private void openURL(string s)
	{
		// When offline, sns is cleared so no fallback or reward follows.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.sns = 0;
		}
		else
		{
			this.time = 0f;
			Application.OpenURL(s);
		}
	}

	public void tweet()
	{
		this.sns = 1;
		string str = "twitter://post?message=";
		string text = L.g("勇者の塔") + "\n";
		if (Application.platform == RuntimePlatform.Android)
		{
			// Each message lists the other platform's link first; outside Android, spaces are sent
			// as %20 rather than +.
			text = text + "[iPhone]\n" + this.urliOS + "\n";
			text = text + "[Android]\n" + this.urlAndroid;
			str += WWW.EscapeURL(text);
		}
		else
		{
			text = text + "[Android]\n" + this.urlAndroid + "\n";
			text = text + "[iPhone]\n" + this.urliOS;
			text = WWW.EscapeURL(text);
			text = text.Replace("+", "%20");
			str += text;
		}
		this.openURL(str);
	}

	private void tweet2()
	{
		this.sns = 11;
		string str = "https://twitter.com/intent/tweet?";
		str += "related=velvolix&text=";
		string text = L.g("勇者の塔") + "\n";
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

		str += WWW.EscapeURL(text);
		this.openURL(str);
	}

	public void facebook()
	{
		this.sns = 2;
		string str = "http://www.facebook.com/sharer.php?u=";
		string s;
		if (Application.platform == RuntimePlatform.Android)
		{
			s = this.urlAndroid;
		}
		else
		{
			s = this.urliOS;
		}
		str += WWW.EscapeURL(s);
		this.openURL(str);
	}

	private void facebook2()
	{
	}

	public void line()
	{
		this.sns = 3;
		string str = "line://msg/text/";
		string text = L.g("勇者の塔") + "\n";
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
		str += WWW.EscapeURL(text);
		this.openURL(str);
	}

	private void line2()
	{
	}
}
