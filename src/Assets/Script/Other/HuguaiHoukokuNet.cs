/*
 * A Unity panel for sending a bug report. It shows network and local time, builds a report from
 * platform, version and progress data plus the player's text, and posts it through WWWMana.
 * Messages longer than six characters also upload a zip of the persistent data folder. receive
 * deletes that zip file and shows the outcome. houkokuOpen resets the panel, and sousin disables
 * the send button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HuguaiHoukokuNet : MonoBehaviour
{
	public MainGame mainC;

	public TextMeshProUGUI setumeiText;
	public TextMeshProUGUI sousinButtonText;
	public TextMeshProUGUI timeCheckText;

	float time = 0;

	// Use this for initialization
	void Start()
	{
		setumeiText.text = L.gTMP("不具合や");
		sousinButtonText.text=L.gTMP("送信");
	}

	// Update is called once per frame
	void Update()
	{
		time += Time.deltaTime;
		// Refreshes the time display every quarter second rather than every frame.
		if( time > 0.25f ) {
			time = 0;
			TimeUPD();
		}
	}

	public void TimeUPD() {
		var time1 = GetTIME.inst.GetNetTimeSec();
		// A network time of zero or less leaves the time text blank.
		if( time1 > 0 ) {
			string str = string.Empty;
			// Adds the local time zone offset to the Unix seconds so the network time reads in
			// local clock terms beside DateTime.Now.
			System.DateTime dateTime = GALBETIATime.FromUnixTime(time1 + GALBETIATime.GetTimeZoneOffSetSec());
			str += "NET TIME\t" + GALBETIATime.GetTimeFromtDataTime(dateTime);
			str += "\n<size=19>LOCAL TIME</size>\t" + GALBETIATime.GetTimeFromtDataTime(System.DateTime.Now);
			timeCheckText.text = str;
		} else {
			timeCheckText.text = string.Empty;
		}
	}

	/// <summary>
	/// Called when the POST finishes; a null dictionary is treated as a failed send. The zip at
	/// filePass is deleted in both cases.
	/// </summary>
	public void receive(Dictionary<string, string> dict) {
		if( dict != null ) {
			ES2Load.Delete(filePass);
			result.text = L.g("報告あり");
		} else {
			ES2Load.Delete(filePass);
			result.text = L.g("送信エラ");
		}
    }

	public void houkokuOpen() {
		result.text = string.Empty;
		result.gameObject.SetActive(false);
		inputField.text = string.Empty;
		sousinButton.interactable = true;
		TimeUPD();
	}

	public InputField inputField;
	public Button sousinButton;


	string filePass;
	public void sousin()
    {
		// Platform codes are 0 for other, 1 for iOS and 2 for Android; the subject and OS line
		// label any code other than 1 as Android.
		int os=0;
		if(Application.platform==RuntimePlatform.Android) {
			os = 2;
		}else if(Application.platform==RuntimePlatform.IPhonePlayer) {
			os = 1;
		}
		string message = inputField.text;
		// Messages of zero or one character are not sent.
		if(message.Length <= 1) {
			return;
		}

		int itemGetCount = 0;
		// Counts item slots holding a non-negative ID; for example, IDs {3, -1, 0} give 2.
		for (int i = 0; i < DataVIro73.inst.itemID.Length; i++) {
			if( DataVIro73.inst.itemID[i] >=0 ) {
				itemGetCount++;
            }
		}
		string[] langName = {  "ja"
							 , "en"
							 , "zh-CN"
							 , "zh-TW"
							 , "ko"
							 , "sp"
							 , "id"
                            };
		// langName is indexed by L.getContry(), so that value must lie between 0 and 6.
		string subject = "勇者の塔不具合報告:" + (os == 1 ? "I" : "A") + "," + langName[L.getContry()] + "," + itemGetCount;

		string m = string.Empty;
		m += "ID : " + PlayerIDMana.GetID() + "\n";
		m += "MID: " + GetMIDMana.inst.GetMID(true) + "\n";
		m += "BID: " + Application.identifier + "\n";
		m += "OS : " + os + "," + (os == 1 ? "iOS" : "Android") + "\n";
		m += "L  : " + L.getContry() + "," + langName[L.getContry()] + "\n";
		m += "RL : " + Application.systemLanguage + "\n";

		m += "V  : " + mainC.mainParaMana.getCurrentVarInt() + " First" + VerasionMana.inst.firstVarInt + " MAX" + VerasionMana.inst.maxVarInt + "\n";

		m += "DM : [" + SystemInfo.deviceModel + "][" + SystemInfo.operatingSystem + "]\n";

		m += "FK : " + DataVIro81Wrapper.inst.getPto15((int)eObject.PtoObj.KUNA) + "\n";

		m += "CBF: "+ DataVIro81Wrapper.bestFloor+"\n";
		m += "SBF: " + DataVIro81Wrapper.bestFloorSum + "\n";

		m += "Ite: " + itemGetCount + "\n";

		// API level and free storage are added only on Android.
		if (os == 2) {
			m += "API: " + SystemData.GetAndroidAPI() + "\n";
			m += "FRE: " + SystemData.GetAkiryouryouMB() + "MB\n";
        }

		m += message;


		string sndPath = Application.persistentDataPath;
		filePass = Application.persistentDataPath + "/aaa.zip";
		// Deletes any zip left from an earlier send before a new one is built.
		ES2Load.Delete( filePass );

		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", "YOUR_SEND_KEY");
		WWWMana.inst.tempDict.Add("subject", subject+string.Empty);
		WWWMana.inst.tempDict.Add("message", m+string.Empty);
		WWWMana.inst.tempDict.Add("mid", GetMIDMana.inst.GetMID(true) + string.Empty);
		WWWMana.inst.tempDict.Add("s_time", GALBETIATime.getNowTime() + string.Empty);

		// Messages of two to six characters post without an attachment.
		if (message.Length <= 6) {
			WWWMana.inst.POST(receive, TTKURL.url_SendMail, WWWMana.inst.tempDict,0);
		} else {

			// Zips the persistent data folder into filePass, skipping the listed extensions, with
			// 60 * 1024 passed as the size limit.
			lzip.compressDir_SizeLimit(sndPath, 9
					 , filePass
					 , false
					 , 60 * 1024
					 , ".js"
					 , ".jar"
					 , ".exe"
					 , ".bat"
					 , ".png"
					 , ".jpeg"
					 , ".gif"
					 , ".nomedia"
					 , ".mp4"
					 , ".jpg"
					 );

			WWWMana.inst.tempDict.Add("zip1", "hoge");
			WWWMana.inst.POST(receive, TTKURL.url_SendMail, WWWMana.inst.tempDict, filePass,"zip5");
		}
		// The button stays disabled after the send until houkokuOpen enables it again.
		inputField.text = string.Empty;

		result.gameObject.SetActive(true);
		result.text = "...";
		sousinButton.interactable = false;
    }

	public Text result;
}
