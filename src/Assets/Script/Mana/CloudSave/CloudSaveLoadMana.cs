/*
 * Drives the cloud backup and restore dialogs. An entry method picks a storage backend, a popup
 * offers backup or restore, and timestamps stored under "cslt" rate-limit each action. After a
 * one-second coroutine delay, the save string from DataStrSaveLoad goes to the PHP,
 * _GP_SavedGames_GALBETIA or _IOS_CloudeKit path. Each load path returns through loadComp, which
 * decodes the string, keeps it in the data field and shows the backup beside the current device's
 * data. Only when the player confirms does hukugensuru write that string back into the game data,
 * and php_android, set by the entry methods, routes both save and load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CloudSaveLoadMana : MonoBehaviour
{
    public GP_SavedGames_GALBETIA _GP_SavedGames_GALBETIA;
    public IOS_iCloud_GALBETIA _IOS_CloudeKit;
    public SaveDataVIroMana saveDataVIroMana;
    public TitlePopWindow titlePopWindow;
    public DataStrSaveLoad dataStrSaveLoad;
    
    /// <summary>
    /// Backend selector read by selectBackup2 and selectHukugen2: 0 routes to savePHPC/loadPHPC, 1
    /// to _GP_SavedGames_GALBETIA and 2 to _IOS_CloudeKit, while any other value does nothing. It
    /// stays at its default of 0 until an entry method sets it.
    /// </summary>
    int php_android;
    
    /// <summary>
    /// True from the start of the time request in backupButtonON until receiveBackupButtonON runs.
    /// </summary>
    public bool isGetTimeLoading;
    
    public SavePHP savePHPC;
    public LoadPHP loadPHPC;
    public MainParameMana mainParameMana;
    public CloudSaveLoadViewMana cloudSaveLoadViewMana;
    /// <summary>
    /// Decoded backup text, set by loadComp right after decoding so that hukugensuru can apply it
    /// once the player confirms.
    /// </summary>
    string data;
    
    private void Awake()
    {
        // Starts hidden, and the methods that run coroutines activate it first, because Unity does
        // not start coroutines on an inactive GameObject.
        transform.gameObject.SetActive(false);
    }
    
    public void backupButtonON()
    {
        // Ignored while a popup is already showing or before itemHikitugiInit is set, so a second
        // dialog cannot open over the first.
        if (titlePopWindow.isActiveAndEnabled) return;
        
        if (!saveDataVIroMana.itemHikitugiInit) return;
        
        AudioMana.ok();
        
        // iPhone builds use the iCloud path (2), and every other platform uses the saved-games
        // path (1).
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            php_android = 2;
        }
        else
        {
            php_android = 1;
        }
        
        isGetTimeLoading = true;
        // The reply arrives later in receiveBackupButtonON with a mode and a reference time, and
        // the backup/restore choice is only offered from there.
        GetTIME.inst.StartFunc(receiveBackupButtonON);
    }

    void receiveBackupButtonON(int mode, double time)
    {
        isGetTimeLoading = false;

        // Mode 0 is handled as a failed time fetch: the player is told to connect and nothing else
        // happens.
        if (mode == 0)
        {
            titlePopWindow.init(true, 400);
            titlePopWindow.title("");
            titlePopWindow.setumei(L.g("インターネットに接続して"));
            titlePopWindow.button(L.g("閉じる"), titlePopWindow.closeButonON, true);
            return;
        }
        
        // When CheckRightTime returns true for the device time against the fetched time, the
        // device clock is rejected and the flow stops.
        if (GALBETIATime.CheckRightTime(GALBETIATime.getNowTime(), time))
        {
            titlePopWindow.init(true, 400);
            titlePopWindow.title("");
            titlePopWindow.setumei(L.g("端末の時刻が正しくない"));
            titlePopWindow.button(L.g("閉じる"), titlePopWindow.closeButonON, true);
            return;
        }
        
        // The two "cslt" entries hold the last backup time [0] and the last restore time [1]. Any
        // entry later than the fetched time is pulled back to it and saved again, so a future
        // stamp cannot hold back the gaps checked in backupKakunin1 and hukugenKakunin1. Example:
        // {5000, 100} with time 4000 becomes {4000, 100}, saved once.
        double[] last = ES2Load.LoadDoubleArray(2, "cslt");
		int isChange = 0;
        if (last[0] > time) { last[0] = time; isChange = 1; }
        if (last[1] > time) { last[1] = time; isChange = 1; }
        if (isChange == 1)
        {
            ES2Load.Save<double>(last, "cslt");
        }
        
        titlePopWindow.init(false, 180);
        titlePopWindow.title("");
        titlePopWindow.button(L.g("バックアップ"), backupKakunin1, L.g("復元"), hukugenKakunin1, false);
    }

    public void backupButtonONPHP()
    {
        if (titlePopWindow.isActiveAndEnabled) return;
        
        if (!saveDataVIroMana.itemHikitugiInit) return;
        
        #region リリース時も固定
        // Fixed to the PHP backend, and the choice dialog opens without the time check that
        // backupButtonON does.
        php_android = 0;
        titlePopWindow.init(false, 180);
        titlePopWindow.title("");
        titlePopWindow.button(L.g("バックアップ"), backupKakunin1, L.g("復元"), hukugenKakunin1, false);
        #endregion
    }
	
    /// <summary>
    /// Activates this object first, then hands off to the saved-games component.
    /// </summary>
    public void loadTestShowUI()
    {
        transform.gameObject.SetActive(true);
        _GP_SavedGames_GALBETIA.loadTestShowUI();
    }
    
    public void backupButtonONIOS()
    {
        if (titlePopWindow.isActiveAndEnabled) return;
        
        if (!saveDataVIroMana.itemHikitugiInit) return;
        
        #region リリース時も固定
        // Fixed to the iCloud backend, and it also skips the time check.
        php_android = 2;
        titlePopWindow.init(false, 180);
        titlePopWindow.title("");
        titlePopWindow.button(L.g("バックアップ"), backupKakunin1, L.g("復元"), hukugenKakunin1, false);
        #endregion
    }

    void backupKakunin1()

    {
        AudioMana.ok();

        double[] last = ES2Load.LoadDoubleArray(2, "cslt");

        Debug.Log("前回のバックアップ時間:" + last[0]);
        Debug.Log("現在の時間:" + GALBETIATime.getNowTime());
        // Backup is allowed when no backup is recorded (0) or when now is past the last backup
        // plus 3000. For example, a last value of 10000 allows a backup only once getNowTime
        // exceeds 13000.
        double baBackupTime = last[0] + 3000;
        Debug.Log("バックアップ可能時間:" + baBackupTime);
        if (last[0] == 0 || GALBETIATime.getNowTime() > baBackupTime)
        {
            Debug.Log("バックアップ可能");

            titlePopWindow.init(true, 360);
            titlePopWindow.title(L.g("バックアップ"));
            titlePopWindow.setumei(L.g("バックアップします。"));
            titlePopWindow.button(L.g("バックアップ"), selectBackup, L.g("閉じる"), titlePopWindow.closeButonON, true);
        }
        else
        {
            Debug.Log("バックアップ不可");

            titlePopWindow.init(true, 400);
            titlePopWindow.title(L.g("バックアップ"));
            titlePopWindow.setumei(L.g("短時間に連続でバックアップできません。") + "\n" + L.g("しばらくお待ちください"));
            titlePopWindow.button(L.g("閉じる"), titlePopWindow.closeButonON, true);
        }
    }

    void hukugenKakunin1()

    {
        AudioMana.ok();

        double[] last = ES2Load.LoadDoubleArray(2, "cslt");

        Debug.Log("前回の復元時間:" + last[1]);
        Debug.Log("現在の時間:" + GALBETIATime.getNowTime());
        // Restore uses the same rule with a larger gap of 18000, so a last restore at 10000 allows
        // another only after 28000.
        double fukugenTime = last[1] + 18000;
        Debug.Log("復元可能時間:" + fukugenTime);
        if (last[1] == 0 || GALBETIATime.getNowTime() > fukugenTime)
        {
            Debug.Log("復元可能");
            titlePopWindow.init(true, 440 + L.LZ(0, 0, 0, 0, 0, 60, 0));
            titlePopWindow.title(L.g("復元"));
            titlePopWindow.setumei(L.g("他の携帯でバックアップしたデータを復元") + "\n" +
                                    L.g("現在の端末のデータは削") + "\n" +
                                    L.g("必要な時以外は復元しな") + "\n" +
                                    L.g("復元すると新ダン") + "\n");
            titlePopWindow.button(L.g("復元"), selectHukugen, L.g("閉じる"), titlePopWindow.closeButonON, true);
        }
        else
        {
            Debug.Log("復元不可");
            titlePopWindow.init(true, 400);
            titlePopWindow.title(L.g("復元"));
            titlePopWindow.setumei(L.g("短時間に連続で復元できません。") + "\n" + L.g("しばらくお待ちください"));
            titlePopWindow.button(L.g("閉じる"), titlePopWindow.closeButonON, true);
        }
    }

    void selectBackup()

    {
        // Activation must come before StartCoroutine, and startState(0) puts the view into its
        // backup state before the delayed upload.
        transform.gameObject.SetActive(true);
        titlePopWindow.closeButonON();
        cloudSaveLoadViewMana.startState(0);
        StartCoroutine(selectBackup2());
    }

    IEnumerator selectBackup2()
    {
        // Waits one second after the view change, then calls hozon afresh inside whichever branch
        // php_android selects.
        yield return new WaitForSeconds(1f);

        if (php_android == 0)
            savePHP(dataStrSaveLoad.hozon());

        if (php_android == 1)
        {
            saveAndroid(dataStrSaveLoad.hozon());
        }
            
        if (php_android == 2)
        {
            saveIOS(dataStrSaveLoad.hozon());
        }
    }

    void selectHukugen()

    {
        transform.gameObject.SetActive(true);
        titlePopWindow.closeButonON();
        // startState(1) is the restore counterpart of startState(0) in selectBackup.
        cloudSaveLoadViewMana.startState(1);
        StartCoroutine(selectHukugen2());
    }

    IEnumerator selectHukugen2()
    {
        yield return new WaitForSeconds(1f);

        // Every load path passes loadComp as its completion callback.
        if (php_android == 0)
            loadPHP();

        if (php_android == 1)
        {
            loadAndroid();
        }
            
        if (php_android == 2)
        {
            loadIOS();
        }
    }

    public void savePHP(string data)
    {
        savePHPC.saveFunc(2, 3, data);
    }

    public void loadPHP()
    {
        loadPHPC.loadFunc(2, 3, 4, loadComp);
    }

    public void saveAndroid(string data)
    {
        _GP_SavedGames_GALBETIA.playService_And_Save(data);
    }

    public void loadAndroid()
    {
        _GP_SavedGames_GALBETIA.playService_And_Load(loadComp);
    }

    public void saveIOS(string data)
    {
        _IOS_CloudeKit.iCloudSaveStart(data);
    }

    public void loadIOS()
    {
        _IOS_CloudeKit.iCloudLoadStart(loadComp);
    }

    /// <summary>
    /// All parsing sits in one try block. A failed decode, a missing "dataL" key (int.Parse of an
    /// empty string), a "bfo" array shorter than two or an unparsable version entry each ends in
    /// loadState(9) rather than an exception.
    /// </summary>
    void loadComp(string data)
    {
        bool isError = false;
        bool isVarError = false;
        string text = string.Empty;
        try
        {
            Debug.Log("-----------------------データ文字列を解凍1-----------------------");
            Debug.Log(data);
            Debug.Log("-----------------------データ文字列を解凍2-----------------------");
            data = dataStrSaveLoad.kaitou(data);
            Debug.Log(data);
            Debug.Log("----------------------------------------------------------------------------------");
            // Stored before any field is read, so hukugensuru applies exactly this decoded text.
            this.data = data;
            int[] backupItemIDs = dataStrSaveLoad.getIntA(data, "itemID");
            int backupItemCount = 0;
            // Negative IDs count as empty slots, so {3, -1, 7} counts 2.
            for (int i = 0; i < backupItemIDs.Length; i++)
            {
                if (backupItemIDs[i] >= 0) backupItemCount += 1;
            }

            double[] pto = dataStrSaveLoad.getDoubleA(data, "pto");
            int[] best = dataStrSaveLoad.getIntA(data, "bfo");
            // The best floor shown is the larger of the first two "bfo" values.
            int best2 = best[0];
            if (best[1] > best2) best2 = best[1];
            int dataL = dataStrSaveLoad.getInt(data, "dataL");
            string backUpTime = dataStrSaveLoad.getStr(data, "BackUpTime");
            // Play time shown is "pto" entry 4 plus entry 5, so the array needs at least six
            // entries.
            double myPlayTime = pto[4] + pto[5];
            string varStr = dataStrSaveLoad.getStr(data, "varStr");
            List<string> hantei = VerasionMana.inst.getList(varStr);

            string maxVarStr = string.Empty;
            int maxVarInt = 0;

            // Each version string has its dots removed and is parsed as an integer, and the
            // largest is kept. For example, "1.2.3" becomes 123 and beats "1.1.9" (119).
            for (int i = 0; i < hantei.Count; i++)
            {
                int hantei2 = int.Parse(hantei[i].Replace(".", string.Empty));
                if (maxVarInt < hantei2)
                {
                    maxVarInt = hantei2;
                    maxVarStr = hantei[i];
                }
            }

            // A backup whose highest version is above this build's is refused with view state 20,
            // and no comparison text is built.
            if (maxVarInt > VerasionMana.currentVarInt)
            {
                isVarError = true;
            }
            else
            {
                // The current count uses the same non-negative rule as the backup count, so the
                // two lines compare like for like.
                int currentItemCount = 0;
                for (int i = 0; i < DataVIro73.inst.itemID.Length; i++)
                {
                    if (DataVIro73.inst.itemID[i] >= 0) currentItemCount += 1;
                }

                text += L.g("他の携帯でバックアップしたデータを復元") + "\n" +
                        L.g("現在の端末のデータは削") + "\n" +
                        L.g("必要な時以外は復元しな") + "\n" +
                        L.g("復元すると新ダン") + "\n";
                text += "\n";
                string separator = " : ";
                string newLine = "\n";
                text += "--- " + L.g("保存したバックアップ") + " ---" + newLine;
                text += L.g("日時") + separator + backUpTime + newLine;
                text += L.g("ゲームのバージョン") + separator + maxVarStr + newLine;
                text += L.g("装備アイテム") + separator + backupItemCount + newLine;
                text += L.g("プレイ時間") + separator + GALBETIATime.timeStringFromSec((int)myPlayTime) + newLine;
                text += L.g("最上階") + separator + best2 + newLine;
                text += "\n";
                text += "\n";
                text += "--- " + L.g("現在の端末") + " ---" + newLine;
                text += L.g("ゲームのバージョン") + separator + VerasionMana.currentVar + newLine;
                text += L.g("装備アイテム") + separator + currentItemCount + newLine;
                text += L.g("プレイ時間") + separator + GALBETIATime.timeStringFromSec((int)(DataVIro81Wrapper.playTime+
                    DataVIro81Wrapper.playTimeSum)) + newLine;
                text += L.g("最上階") + separator +DataVIro81Wrapper.bestFloorOrBestFloorSum + newLine;
            }
        }
        catch
        {
            isError = true;
        }

        if (isVarError)
        {
            cloudSaveLoadViewMana.loadState(20);
        }
        else if (isError == false)
         {
             titlePopWindow.init(true, 620, 700 + L.LZ(0, 0, 0, 0, 0, 60, 0), false);
 
             // Confirming calls hukugensuru, while declining moves the view to state 33 and leaves
             // the current data as it is.
             titlePopWindow.button(L.g("復元する"), hukugensuru, L.g("復元しない"), () => { cloudSaveLoadViewMana.loadState(33); }, true);
             titlePopWindow.setumei("<size=23>" + text + "</size>");
         }
         else
         {
             cloudSaveLoadViewMana.loadState(9);
         }
    }

    /// <summary>
    /// The success dialog is set up before any data changes, and its close button moves the view to
    /// state 3. The stored text is then written into the data singletons, followed by
    /// kyouseiDataReset, the dataSyori passes and finally the fast saves, so what is saved is the
    /// restored and reprocessed state.
    /// </summary>
    void hukugensuru()
    {
        titlePopWindow.init(true, 400, false);
        titlePopWindow.button(L.g("閉じる"), () => { cloudSaveLoadViewMana.loadState(3); }, true);

        titlePopWindow.setumei(L.g("復元に成功"));

        dataStrSaveLoad.hukugen(data);
        saveDataVIroMana.kyouseiDataReset();

        VerasionMana.inst.dataSyori();
        DataVIro13.inst.dataSyori();
        mainParameMana.dataSyori();

        DataVIro7.inst.FastSaveIFDelayTime();
        DataVIro13.inst.FastSaveIFDelayTime();
        DataVIro73.inst.FastSaveIFDelayTime();
        DataVIro81.inst.FastSave_IFDelayTime();

        Debug.Log("---------------------------------------OutPut3-----------------------------------------");
        OutPutData.OutPut();
        Debug.Log("--------------------------------------------------------------------------------");
    }
}
