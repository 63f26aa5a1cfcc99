/*
 * Shows update and new-app prompts on the title screen. The server's update time and version are
 * cached in a five-element array under the "kunch" save key. SetServerInfo_UPDCheck stores them,
 * and CheckApdUPD_GameStart_FirstServer uses the saved values at startup before any reply arrives.
 * NewAppOpen keeps a per-URL display count in saved data, so each new-app notice appears only a
 * limited number of times.
 */
using UnityEngine;
using UnityEngine.UI;

public class UNM_AppUpd_AppNew_Mess : MonoBehaviour
{
    public static UNM_AppUpd_AppNew_Mess inst;

    public TitlePopWindow titlePopWindow;


    //Kunch
    double[] kunch;

	void Awake()
	{
		inst = this;
	}

    public void SetServerInfo_UPDCheck(double updtime, int updvar)
    {
        if (kunch == null)
        {
            kunch = ES2Load.LoadDoubleArray(5, "kunch");
        }

        //一つが違うなら変更したことにする
		bool changed = false;
        // Writing to storage happens only when either value differs from the cached one.
        if (kunch[1] != updvar || kunch[0] != updtime)
        {
            changed = true;
        }

        kunch[0] = updtime;
        kunch[1] = updvar;
        if (changed)
		{
			ES2Load.Save(kunch, "kunch");
		}

		// A prompt needs a nonzero version above the current one and a nonzero time already
		// passed; version 120 against current 118 prompts once the time is reached.
		if (updvar != 0 && updtime != 0 && updvar > VerasionMana.currentVarInt)
        {
			if (GALBETIATime.getNowTime() > updtime)
			{
				if (titlePopWindow != null)
				{
                    titlePopWindow.init(true, 400f);
                    titlePopWindow.setumei(L.g("アプデして"));
                    titlePopWindow.button(L.g("アプデ"), OpenUpdURL, true);
				}
			}
        }
	}

	public void CheckApdUPD_GameStart_FirstServer()
	{
		if (kunch == null)
		{
			kunch = ES2Load.LoadDoubleArray(5, "kunch");
        }
		double updtime = kunch[0];
        // The stored double is truncated to an int for the version check.
        int updvar = (int)kunch[1];

		//updはなにか数字が入ってるアプデありです
        
			if (updvar != 0 && updtime != 0 && updvar > VerasionMana.currentVarInt)
			{
				if (GALBETIATime.getNowTime() > updtime)
				{
					//アプデして
					if (titlePopWindow != null)
					{
                        titlePopWindow.init(true, 400f);
                        titlePopWindow.setumei(L.g("アプデして"));
                        titlePopWindow.button(L.g("アプデ"), OpenUpdURL, true);
					}
					// Besides the title popup, it raises the overlay message and closes the bottom
					// list window.
					OverloadWindowMana.inst.ComMesageButton1("",
						L.g("アプデして"),
						L.g("アプデ"), OpenUpdURL);

					MainGameUI.CloseBotMainListWindow();
				}
			}
    }


	/// <summary>
	/// Returns true when the version check requests an update and the prompt has been shown.
	/// </summary>
	public bool CheckAppUPD()
	{
		if (GetTIME.inst.getVarAndTime.CheckAppUpd())
		{
            OverloadWindowMana.inst.ComMesageButton1("",
                    L.g("アプデして"),
                    L.g("アプデ"), OpenUpdURL);
			return true;
		}
		return false;
	}

    /// <summary>
    /// The overlay is reopened with this same method as its button action, so the prompt stays
    /// after the store opens.
    /// </summary>
    void OpenUpdURL()
    {
        if (OverloadWindowMana.inst != null)
        {
            OverloadWindowMana.inst.ComMesageButton1("",
                    L.g("アプデして"),
                    L.g("アプデ"), OpenUpdURL);
		}
        string url = "";
		// Android opens the Play store page; every other platform opens the App Store page.
		if (Application.platform == RuntimePlatform.Android)
			url = "https://play.google.com/store/apps/details?id=YOUR_PLAY_STORE_ID";
		else
			url = "https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_STORE_ID&mt=8";
		Application.OpenURL(url);
    }

	public void NewAppOpen(string url, string onTimes)
	{
        if (titlePopWindow != null)
        {
            url = WWW.UnEscapeURL(url);
            // The counter key is "N" plus the first eight characters of the URL's hash, so each
            // URL has its own count.
            string kaunch = "N" + GALBETIAStr.GetMD5HashString(url).Substring(0, 8);
            int times = ES2Load.LoadInt(0, kaunch);
            times += 1;
            // onTimes must parse as an integer, or int.Parse throws.
            int maxTimes = int.Parse(onTimes);

            // With onTimes "3", the first three calls show and save the count; the fourth computes
            // 4 and skips, and since nothing is saved, every later call skips too.
            if (times <= maxTimes)
            {
				titlePopWindow.init(true, 400f);
				titlePopWindow.setumei(L.g("新作アプリだしました！"));
				titlePopWindow.button(L.g("新作見る"), () => 
				{
					// Choosing to view pushes the count past the limit, so this notice never shows
					// again.
					times = maxTimes + 1;
					ES2Load.Save(times, kaunch);
                    Application.OpenURL(url);
                }, L.g("閉じる"), titlePopWindow.closeButonON, true);
                ES2Load.Save(times, kaunch);
            }
        }
    }
}
