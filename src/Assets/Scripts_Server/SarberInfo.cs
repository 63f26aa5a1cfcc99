/*
 * Asks an info endpoint for settings once and passes the reply to the ad, update, message, review,
 * time-server, refund and bug-report handlers. Send builds a POST body with locale, player ID, OS,
 * app version and OS-specific fields on a ReWWW that is reused between calls, and hands Receive
 * over as the callback. Receive reads each known key, skips most keys that are missing, and gives
 * the ad settings fallback values of 10. A null reply sets those fallbacks and schedules Send
 * again. A non-null reply sets isInfoSend, and after that Send does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class SarberInfo : MonoBehaviour
{
	public MainGame mainC;
    public AdsMana adsMana;

    /// <summary>
    /// Set only after a non-null reply has been handled, so retries stop once any reply arrives.
    /// </summary>
    bool isInfoSend = false;

    //Server接続----------------------------------------
    private ReWWW reWWW;

    /// <summary>
    /// A null dict takes the retry branch at the bottom; otherwise each block below depends only on
    /// its own keys being present.
    /// </summary>
    void Receive(Dictionary<string, string> dict)
    {
		if (dict != null)
		{
            Int32 Ad_B = 0, Ad_I = 0, Ad_M = 0;
            Int32 Ad_FIB = 0, Ad_RIB = 0;

			// baApbn and baNend are read without a key check, so a reply is expected to send all
			// three banner keys together.
			if (dict.ContainsKey("baGogl"))
			{
				Ad_B = int.Parse(dict["baGogl"]);
				Ad_I = int.Parse(dict["baApbn"]);
				Ad_M = int.Parse(dict["baNend"]);
                // When the video pair is missing, only the last two arguments fall back to 10.
                if (dict.ContainsKey("dougaADF"))
                {
                    Ad_FIB = int.Parse(dict["dougaADF"]);
                    Ad_RIB = int.Parse(dict["dougaAdm"]);
					adsMana.SetServerInfo(Ad_B, Ad_I, Ad_M, Ad_FIB, Ad_RIB);
				}
                else
                {
					adsMana.SetServerInfo(Ad_B, Ad_I, Ad_M, 10, 10);
				}
			}
			else
			{
				adsMana.SetServerInfo(10, 10, 10, 10, 10);
			}

            if (dict.ContainsKey("kupdtime") && dict.ContainsKey("kupdvar"))
            {
                double T = double.Parse(dict["kupdtime"]);
                int V = int.Parse(dict["kupdvar"]);
                // A zero in either value skips the update-check call; the block near the end still
                // uses these keys.
                if (T != 0 && V != 0)
                {
                    UNM_AppUpd_AppNew_Mess.inst.SetServerInfo_UPDCheck(T, V);
                }
            }

			// The flag starts at 0, so the outer test always passes. It is set to 1 once a message
			// window opens, which stops the new-app prompt below, so a reply shows at most one of
			// the two.
			int ifApdOFF = 0;
            if (ifApdOFF == 0)
            {
                if (ifApdOFF == 0 && dict.ContainsKey("massage"))
                {
                    string mess = dict["massage"];
                    // "0" or empty means no message. Missing optional keys leave the buttons as
                    // "0", the URL empty, the ID 0 and the show count 1.
                    if (mess != "0" && mess != String.Empty)
                    {
                        string yesbutton = "0";
                        string nobutton = "0";
                        string URL = string.Empty;
                        int messID = 0;
                        int hyouziTimes = 1;

                        if (dict.ContainsKey("massageURL"))
                            URL = dict["massageURL"];
                        if (dict.ContainsKey("massageButton"))
                            yesbutton = dict["massageButton"];
                        if (dict.ContainsKey("massageButtonNO"))
                            nobutton = dict["massageButtonNO"];
                        if (dict.ContainsKey("messageID"))
                            messID = int.Parse(dict["messageID"]);
                        if (dict.ContainsKey("messageHyouziTImes"))
                            hyouziTimes = int.Parse(dict["messageHyouziTImes"]);

                        mainC.windowUIMana.onMessegeWindow(messID, hyouziTimes, mess, yesbutton, nobutton, URL);
                        ifApdOFF = 1;
                    }
                }

				if (ifApdOFF == 0 && dict.ContainsKey("newApp"))
				{
                    string massage = dict["newApp"];
                    if (massage != "0" && massage != String.Empty)
                    {
                        // newAppURL is expected whenever newApp is non-empty; it is read without a
                        // check.
                        UNM_AppUpd_AppNew_Mess.inst.NewAppOpen(dict["newAppURL"], massage);
                    }
				}
            }

            if (dict.ContainsKey("nativeAdOn") && dict.ContainsKey("nAdOnNA") && dict.ContainsKey("nAdNAPT"))
            {
                int serONOFF = int.Parse(dict["nativeAdOn"]);
                int serN4Num = int.Parse(dict["nAdOnNA"]);
                // This uses the invariant culture so "0.5" parses the same on any device locale,
                // unlike the other Parse calls here.
                float serN4PT = float.Parse(dict["nAdNAPT"], System.Globalization.CultureInfo.InvariantCulture);
                adsMana.nativeAdManaC.SetServerInfo(serONOFF, serN4Num, serN4PT);
            }

			if (dict.ContainsKey("rebyuOn"))
			{
				mainC.windowUIMana.snsFuncC.SetServerInfo_Rebyu(int.Parse(dict["rebyuOn"]));
			}

            if (dict.ContainsKey("netK1") && dict.ContainsKey("netK2") && dict.ContainsKey("netK3"))
            {
                GetTIME.inst.SetServerInfo_TimeServer(dict["netK1"], dict["netK2"], dict["netK3"]);
            }

            if (dict.ContainsKey("fsRe"))
            {
				mainC.mainParaMana.kakeraParaMana.fireSorwdHenkinFunc(int.Parse(dict["fsRe"]));
            }

            //バグ報告
            if (dict.ContainsKey("reBugHoukoku"))
            {
                mainC.mainParaMana.setErrorBugHoukokuServer(int.Parse(dict["reBugHoukoku"]));
            }

            // This needs "time" as well, and it runs even when the update values are zero; the
            // whole dict is passed along.
            if (dict.ContainsKey("kupdtime") && dict.ContainsKey("kupdvar") && dict.ContainsKey("time"))
            {
                double updtime = double.Parse(dict["kupdtime"]);
                int updvar = int.Parse(dict["kupdvar"]);
                GetTIME.inst.getVarAndTime.SetServerInfo_UpdAndTime(updtime, updvar, dict);
            }


            isInfoSend = true;
		}
		else
		{
            // Random.value is in [0,1], so the retry fires 6 to 9 seconds later and ads run on
            // fallback values until then.
            DOVirtual.DelayedCall(6f + UnityEngine.Random.value * 3f, Send);
            adsMana.SetServerInfo(10, 10, 10, 10, 10);
		}
    }

	public void Send()
	{
		if (isInfoSend)
			return;

        if (reWWW == null)
            reWWW = new ReWWW(TTKURL.url_Info181, 3);

        // Clearing is required because Dictionary.Add throws on a duplicate key, and the dict is
        // reused across retries.
        reWWW.SendDict.Clear();
        reWWW.SendDict.Add("s_key", "YOUR_INFO_KEY");
        reWWW.SendDict.Add("s_lan", L.getContry() + "");
        reWWW.SendDict.Add("s_id", PlayerIDMana.GetID() + "");
        reWWW.SendDict.Add("s_os", SystemData.GetOSStr());
        reWWW.SendDict.Add("s_var", MainParameMana.currentVarInt + "");

        // The s_mid field is sent only once GetMIDMana reports that it has a value.
        if (GetMIDMana.inst.IsGet())
            reWWW.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());

        // Any OS value other than 2 sends the iOS version field instead.
        if (SystemData.GetOSInt() == 2) //Android
        {
            reWWW.SendDict.Add("s_api", SystemData.GetAndroidAPI() + "");
        }
        else
        {
            reWWW.SendDict.Add("s_ios", SystemData.GetiOSVersion() + "");
        }

		reWWW.POST(Receive, 2);
	}
}
