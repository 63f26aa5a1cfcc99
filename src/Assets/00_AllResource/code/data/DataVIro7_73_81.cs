/*
 * Keeps three save files (numbers 7, 73 and 81) in singletons that each load their file in the
 * constructor and write it back through Easy Save 2 writers. At load, a missing file, or one whose
 * tags lack every expected key, is restored from the backup set through ES2VarIro.hukugenTag; a
 * healthy file instead schedules a backup copy. A per-frame UPD call counts down the save and
 * backup timers: DelaySAVE arms the save and pushes back any pending backup, and the backup copies
 * the stored tags only when they hold data. The MonoBehaviour wrapper moves older separate keys
 * into DataVIro81's arrays once per run, tracked by activeData stages, and exposes static
 * properties that index into those arrays.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton record for file 7, created once through the static inst field so that load runs the
/// first time the class is touched; UPD also polls coinExp's monitor value to request autosaves.
/// </summary>
public class DataVIro7
{
    public double[] kuesutoOn;
    public BigDoubleGALBETIA coinExp;
    public BigDoubleGALBETIA coinRuikeiExp;
    public BigDoubleGALBETIA coinRuikeiSumExp;
    public int[] heroSkillLV;
    public int[] lvMy;
    public double[] myObjData;
    public string solSkillLVStr;
    /// <summary>
    /// Timers use a sign rule: a value above 0 is a countdown still running, and 0 or -1 means
    /// idle; SAVE and BackUpSAVE set -1 when they run.
    /// </summary>
    float dlaySaveTimer = 0;    //セーブディレイ用タイマー
    /// <summary>
    /// Countdown to BackUpSAVE; above 0 means a backup is waiting.
    /// </summary>
    float dlayBackUpTimer = 0;
    /// <summary>
    /// Grows by Time.deltaTime each UPD; once it passes 14 seconds, moniCoin is compared with
    /// coinExp's current monitor value.
    /// </summary>
    float monitoringTimer = 0;
    double moniCoin = 0;

    const int fileNum = 7;
    readonly string fileName = "viroD" + fileNum;

    /// <summary>
    /// Scratch object reused by BackUpSAVE to read the stored coin tags without overwriting the
    /// live coinExp values.
    /// </summary>
    BigDoubleGALBETIA backUpCheckBigDoubleGALBETIA = new BigDoubleGALBETIA(0);

    //========================================================================================================================

    public static DataVIro7 inst = new DataVIro7();

    DataVIro7()
    {
        load();
    }

    void Log(string s)
    {
    }

    /// <summary>
    /// Repairs the file first and only then reads every tag, so the loads below see either the
    /// restored file or the existing one.
    /// </summary>
    void load()
    {
        // When there is no file at all, a restore from backup is attempted, with no check of
        // whether a backup exists.
        if (!ES2Sousa.fileCheck(fileName))
        {
            Log("ファイルなし:" + fileName + " バックアップあれば復元開始");
            ES2VarIro.hukugenTag(fileNum);
        }
        else
        {
            // check becomes true as soon as either listed tag is found, so a file that holds just
            // one of them still passes.
            bool check = false;
            string[] checkStr = { "coinExp", "coinRuikeiExp" };

            //ファイルが壊れていないかチェック
            try
            {
                // GetTags throwing on an unreadable file lands in the catch, which treats the file
                // as broken.
                string[] Tags = ES2.GetTags(fileName);
                for (int t1 = 0; t1 < Tags.Length; t1++)
                {
                    for (int t2 = 0; t2 < checkStr.Length; t2++)
                    {
                        if (Tags[t1] == checkStr[t2])
                            check = true;

                        if (check)
                            break;
                    }
                    if (check)
                        break;
                }
            }
            catch
            {
                check = false;
            }

            if (!check)
            {
                Log("ファイルが壊れている:" + fileName + " 復元開始");

                // The broken file is deleted only when a backup exists, so it is never removed
                // without something to replace it.
                if (ES2VarIro.hukugenTagFileCheck(fileNum))
                {
                    ES2Sousa.Delete(fileName);
                    ES2VarIro.hukugenTag(fileNum);
                }
                else
                {
                    Log("バックアップファイルなし:" + fileNum);
                }
            }
            else
                DelayBACKUP();
        }

        // Each big value starts as a fresh 0 object, and loadTag then reads the stored tag into
        // it.
        coinExp = new BigDoubleGALBETIA(0);
        coinRuikeiExp = new BigDoubleGALBETIA(0);
        coinRuikeiSumExp = new BigDoubleGALBETIA(0);

        kuesutoOn = ES2VarIro.LoadDoubleArrayTag(12, fileNum, "kuesutoOn");		//回数制セーブバックアップ非対応
        coinExp.loadTag(fileNum, "coinExp");
        coinRuikeiExp.loadTag(fileNum, "coinRuikeiExp");
        coinRuikeiSumExp.loadTag(fileNum, "coinRuikeiSumExp");

        heroSkillLV = ES2VarIro.LoadIntArrayTag(0, fileNum, "heroSkillLV");
        lvMy = ES2VarIro.LoadIntArrayTag(0, fileNum, "lvMy");	//回数制セーブバックアップ非対応
        myObjData = ES2VarIro.LoadDoubleArrayTag(0, fileNum, "m5ob");	//回数制セーブバックアップ非対応
        solSkillLVStr = ES2VarIro.LoadStringTag("", fileNum, "solSkillStr");

        // Taking the snapshot after loading means UPD's first check requests a save only if
        // coinExp actually changed during play.
        moniCoin = coinExp.getMonitorData();
    }

    public void SAVE()
    {
        // Restarting the poll means the next change check comes at least 14 seconds after this
        // save.
        monitoringTimer = 0;

        // -1 cancels any pending delayed save, so UPD will not save again for the same request.
        dlaySaveTimer = -1;

        // The save arrays are built before the try, so the retry in the catch writes exactly the
        // same snapshot.
        double[] coinExpSaveDouble = coinExp.getSaveArray();
        double[] coinRuikeiExpSaveDouble = coinRuikeiExp.getSaveArray();
        double[] coinRuikeiSumExpSaveDouble = coinRuikeiSumExp.getSaveArray();

        try
        {
            using (ES2Writer writer = ES2Writer.Create(fileName))
            {
                writer.Write(kuesutoOn, "kuesutoOn");
                writer.Write(coinExpSaveDouble, "coinExp");
                writer.Write(coinRuikeiExpSaveDouble, "coinRuikeiExp");
                writer.Write(coinRuikeiSumExpSaveDouble, "coinRuikeiSumExp");
                writer.Write(heroSkillLV, "heroSkillLV");
                writer.Write(lvMy, "lvMy");
                // myObjData is written only when it is not null, so a file may lack the "m5ob" tag
                // that load reads.
                if (myObjData != null)
                    writer.Write(myObjData, "m5ob");

                writer.Save();
            }
        }
        catch
        {
            // On any failure the file is deleted and written again from a new writer; if this
            // second attempt throws, the exception reaches the caller.
            ES2Sousa.Delete(fileName);

            using (ES2Writer writer = ES2Writer.Create(fileName))
            {
                writer.Write(kuesutoOn, "kuesutoOn");
                writer.Write(coinExpSaveDouble, "coinExp");
                writer.Write(coinRuikeiExpSaveDouble, "coinRuikeiExp");
                writer.Write(coinRuikeiSumExpSaveDouble, "coinRuikeiSumExp");
                writer.Write(heroSkillLV, "heroSkillLV");
                writer.Write(lvMy, "lvMy");
                if (myObjData != null)
                    writer.Write(myObjData, "m5ob");

                writer.Save();
            }
        }
    }

    public void SAVE_SolSkillStr()
    {
    }

    public void BackUpSAVE()
    {
        // Clearing the countdown first keeps UPD from calling this again for the same request.
        dlayBackUpTimer = -1;
        Log("DataVIro" + fileNum + "_BackUpSave");

        // Reads the stored file, not the fields in memory, and tries the three coin tags in order,
        // stopping at the first one whose getDataON is true.
        bool checkBool = false;

        backUpCheckBigDoubleGALBETIA.loadTag(fileNum, "coinExp");
        if (backUpCheckBigDoubleGALBETIA.getDataON())
            checkBool = true;
        else
        {
            backUpCheckBigDoubleGALBETIA.loadTag(fileNum, "coinRuikeiExp");
            if (backUpCheckBigDoubleGALBETIA.getDataON())
                checkBool = true;
            else
            {
                backUpCheckBigDoubleGALBETIA.loadTag(fileNum, "coinRuikeiSumExp");
                if (backUpCheckBigDoubleGALBETIA.getDataON())
                    checkBool = true;
            }
        }

        // With no data in any of the three tags, the backup is left untouched.
        if (checkBool)
            ES2VarIro.backupTag(fileNum);
    }

    /// <summary>
    /// Must be called every frame. For example, after DelaySAVE(0.1) at 60 frames per second, the
    /// save timer loses about 0.0167 each frame and reaches 0 or below after roughly six frames,
    /// which triggers SAVE.
    /// </summary>
    public void UPD()
    {
        if (dlaySaveTimer > 0)
        {
            dlaySaveTimer -= Time.deltaTime;
            if (dlaySaveTimer <= 0)
            {
                SAVE();
            }
        }

        if (dlayBackUpTimer > 0)
        {
            dlayBackUpTimer -= Time.deltaTime;
            if (dlayBackUpTimer <= 0)
            {
                BackUpSAVE();
            }
        }

        // Example: moniCoin is 500; once more than 14 seconds have passed and the monitor value
        // reads 520, the snapshot becomes 520 and a 0.1 second save is queued.
        monitoringTimer += Time.deltaTime;
        if (monitoringTimer > 14)
        {
            if (coinExp.getMonitorData() != moniCoin)
            {
                moniCoin = coinExp.getMonitorData();
                DelaySAVE();
            }

            monitoringTimer = 0;
        }
    }

    public void DelayBACKUP()
    {
        // Every call restarts the full 3.2 seconds, so repeated calls keep postponing the backup.
        dlayBackUpTimer = 3.2f;    //リフレッシュ時間
    }
    public void DelaySAVE(float time = 0.1f)
    {    //セーブの一定時間溜め
        // Keeps the longer of the two delays. A pending 0.5 is not cut to 0.1, while an idle -1 is
        // always replaced by the requested time.
        if (time > dlaySaveTimer)
            dlaySaveTimer = time;

        // A pending backup restarts its 3.2 second wait, so it keeps waiting while saves keep
        // being requested.
        if (dlayBackUpTimer > 0)
            DelayBACKUP();
    }
    public void FastSaveIFDelayTime()
    { //ゲーム終了時用早期セーブ
        // Saves only when a delayed save is still pending; SAVE then sets the timer to -1, so UPD
        // does not save a second time.
        if (dlaySaveTimer > 0)
        {
            SAVE();
        }
    }
}

/// <summary>
/// Singleton record for file 73, holding item arrays; it follows the same load, delayed-save and
/// backup flow as file 7, without change polling.
/// </summary>
public class DataVIro73
{
    public int[] itemID;
    public int[] itemLV;
    public int[] notGetItemData;
    public int activeData;
    /// <summary>
    /// This list is read at load but written only by SAVEFAST_boxGoldLV2Stack, never by SAVE.
    /// </summary>
    public List<int> boxGoldLV2Stack;

    float dlaySaveTimer = 0;    //セーブディレイ用
    float dlayBackUpTimer = 0;

    const int fileNum = 73;
    readonly string fileName = "viroD" + fileNum;

    //========================================================================================================================

    public static DataVIro73 inst = new DataVIro73();

    DataVIro73()
    {
        load();
    }

    void Log(string s)
    {
    }

    void load()
    {
        if (!ES2Sousa.fileCheck(fileName))
        {
            Log("ファイルなし:" + fileName + " バックアップあれば復元開始");
            ES2VarIro.hukugenTag(fileNum);
        }
        else
        {
            bool check = false;
            // The file passes if it has either the "itemID" or the "itemLV" tag.
            string[] checkStr = { "itemID", "itemLV" };

            //ファイルが壊れていないかチェック
            try
            {
                string[] Tags = ES2.GetTags(fileName);
                for (int t1 = 0; t1 < Tags.Length; t1++)
                {
                    for (int t2 = 0; t2 < checkStr.Length; t2++)
                    {
                        if (Tags[t1] == checkStr[t2])
                            check = true;

                        if (check)
                            break;
                    }
                    if (check)
                        break;
                }
            }
            catch
            {
                check = false;
            }

            if (!check)
            {
                Log("ファイルが壊れている:" + fileName + " 復元開始");

                if (ES2VarIro.hukugenTagFileCheck(fileNum))
                {
                    ES2Sousa.Delete(fileName);
                    ES2VarIro.hukugenTag(fileNum);
                }
                else
                {
                    Log("バックアップファイルなし:" + fileNum);
                }
            }
            else
                DelayBACKUP();
        }

        itemID = ES2VarIro.LoadIntArrayTag(200, fileNum, "itemID");
        itemLV = ES2VarIro.LoadIntArrayTag(200, fileNum, "itemLV");
        // The field is stored under the tag "NotGetItemFloor"; load and SAVE must keep using the
        // same tag string.
        notGetItemData = ES2VarIro.LoadIntArrayTag(150, fileNum, "NotGetItemFloor");
        activeData = ES2VarIro.LoadIntTag(0, fileNum, "activeData");
        boxGoldLV2Stack = ES2VarIro.LoadListIntTag(fileNum, "boxGoldLV2Stack");
    }

    public void SAVE()
    {
        // Cancels the pending delayed save before writing.
        dlaySaveTimer = -1;
        Log("DataVIro" + fileNum + "_Save");

        try
        {
            using (ES2Writer writer = ES2Writer.Create(fileName))
            {
                writer.Write(itemID, "itemID");
                writer.Write(itemLV, "itemLV");
                writer.Write(notGetItemData, "NotGetItemFloor");
                writer.Write(activeData, "activeData");

                writer.Save();
            }
        }
        catch
        {
            // Same delete-and-rewrite retry as in file 7; a second failure propagates to the
            // caller.
            ES2Sousa.Delete(fileName);

            using (ES2Writer writer = ES2Writer.Create(fileName))
            {
                writer.Write(itemID, "itemID");
                writer.Write(itemLV, "itemLV");
                writer.Write(notGetItemData, "NotGetItemFloor");
                writer.Write(activeData, "activeData");

                writer.Save();
            }
        }
    }

    public void SAVEFAST_boxGoldLV2Stack()
    {
        // Writes the list to its own tag at once, outside the delayed-save timers.
        ES2VarIro.SaveTag(boxGoldLV2Stack, fileNum, "boxGoldLV2Stack");
    }

    //データをバックアップする
    public void BackUpSAVE()
    {
        // The countdown is cleared even when the checks below skip the backup, so a skipped backup
        // is retried only after another DelayBACKUP.
        dlayBackUpTimer = -1;
        Log("DataVIro" + fileNum + "_BackUpSave");

        // Both stored arrays must contain at least one nonzero entry; an all-zero itemID or itemLV
        // stops the backup.
        int[] datab = ES2VarIro.LoadIntArrayTag(200, fileNum, "itemID");
        if (!intDataON(datab))
            return;
        datab = ES2VarIro.LoadIntArrayTag(200, fileNum, "itemLV");
        if (!intDataON(datab))
            return;
        ES2VarIro.backupTag(fileNum);
    }

    //自動セーブ用　常時呼び出す
    public void UPD()
    {
        // Must be called every frame; it runs only the two countdowns, with no change polling.
        if (dlaySaveTimer > 0)
        {
            dlaySaveTimer -= Time.deltaTime;
            if (dlaySaveTimer <= 0)
            {
                SAVE();
            }
        }

        if (dlayBackUpTimer > 0)
        {
            dlayBackUpTimer -= Time.deltaTime;
            if (dlayBackUpTimer <= 0)
            {
                BackUpSAVE();
            }
        }
    }

    //通常のディレイバックアップ　平常時ファイル破損を激減
    public void DelayBACKUP()
    {
        // Each call restarts the full 2.4 seconds.
        dlayBackUpTimer = 2.4f;    //リフレッシュ時間
    }

    //セーブのディレイ
    public void DelaySAVE()
    {
        // Unlike file 7, this always resets the delay to 0.1, which can shorten a longer pending
        // wait.
        dlaySaveTimer = 0.1f;
        if (dlayBackUpTimer > 0)
            DelayBACKUP();
    }

    //ゲーム終了直前に呼び出す、バックグランドはディレイをなくす必要がそんなになくSAVEが終わる
    public void FastSaveIFDelayTime()
    { //ゲーム終了時用早期セーブ
        // Saves only when a delayed save is still pending.
        if (dlaySaveTimer > 0)
        {
            SAVE();
        }
    }

    /// <summary>
    /// Returns true at the first nonzero element; an empty array returns false.
    /// </summary>
    bool intDataON(int[] t)
    {

        for (int d = 0; d < t.Length; d++)
        {
            if (t[d] != 0)
                return true;
        }
        return false;
    }
}

/// <summary>
/// Singleton record for file 81, holding counters and statistics as arrays that the wrapper below
/// reads by index; UPD polls a sum of three entries to request autosaves.
/// </summary>
public class DataVIro81
{
    public double[] gei;
    public BigDoubleGALBETIA kidouBonusCoin;
    public int[] bfo25;	//bestFloorOption
    public double[] pto15;//プレイTimeOption
    public string versionStr;	//ファイルバージョン
    /// <summary>
    /// The wrapper uses this as a stage: 0 means the old keys are not yet copied in, 1 means
    /// copied, and 2 means the old keys have been deleted.
    /// </summary>
    public int activeData;  //変わる時数値が増える
    /// <summary>
    /// The array sin50.a is written under the "sin50" tag and read back through SetA_Init.
    /// </summary>
    public SaveDataArray sin50  = new SaveDataArray(-1, 50);

    float dlaySaveTimer = 0;    //セーブディレイ用
    float dlayBackUpTimer = 0;

    float monitoringTimer = 0;
    /// <summary>
    /// Last seen value of bfo25[5] + gei[16] + gei[9], used by UPD to spot changes.
    /// </summary>
    double moniMakeHero_EneDead_SkillON = 0;

    const int fileNum = 81;
    readonly string fileName = "viroD" + fileNum;

    //========================================================================================================================

    public static DataVIro81 inst = new DataVIro81();

    DataVIro81()
    {
        load();
    }

    void Log(string s)
    {
    }

    void load()
    {
        if (!ES2Sousa.fileCheck(fileName))
        {
            Log("ファイルなし:" + fileName + " バックアップあれば復元開始");
            ES2VarIro.hukugenTag(fileNum);
        }
        else
        {

            bool check = false;
            // The file passes if it has either the "gei" or the "pto15" tag.
            string[] checkStr = { "gei", "pto15" };

            //ファイルが壊れていないかチェック
            try
            {
                string[] Tags = ES2.GetTags(fileName);
                for (int t1 = 0; t1 < Tags.Length; t1++)
                {
                    for (int t2 = 0; t2 < checkStr.Length; t2++)
                    {
                        if (Tags[t1] == checkStr[t2])
                            check = true;

                        if (check)
                            break;
                    }
                    if (check)
                        break;
                }
            }
            catch
            {
                check = false;
            }

            if (!check)
            {
                Log("ファイルが壊れている:" + fileName + " 復元開始");

                if (ES2VarIro.hukugenTagFileCheck(fileNum))
                {
                    ES2Sousa.Delete(fileName);
                    ES2VarIro.hukugenTag(fileNum);
                }
                else
                {
                    Log("バックアップファイルなし:" + fileNum);
                }
            }
            else
                DelayBACKUP();
        }

        kidouBonusCoin = new BigDoubleGALBETIA(0);
        // kidouBonusCoin is stored under the tag "GEI20", not under its own name.
        kidouBonusCoin.loadTag(fileNum, "GEI20");

        gei = ES2VarIro.LoadDoubleArrayTag(0, fileNum, "gei");
        bfo25 = ES2VarIro.LoadIntArrayTag(0, fileNum, "bfo25");
        pto15 = ES2VarIro.LoadDoubleArrayTag(0, fileNum, "pto15");
        versionStr = ES2VarIro.LoadStringTag("", fileNum, "versionStr");
        activeData = ES2VarIro.LoadIntTag(0, fileNum, "activeData");
        sin50.SetA_Init(ES2VarIro.LoadDoubleArrayTag(0, fileNum, "sin50"));
        // The snapshot is taken only when both arrays loaded; otherwise it stays 0 until UPD sees
        // a different sum.
        if (bfo25 != null && gei != null)
            moniMakeHero_EneDead_SkillON = (bfo25[5] + gei[16] + gei[9]);
    }

    public void SAVE()
    {

        // Restarts the 24 second poll and cancels any pending delayed save before writing.
        monitoringTimer = 0;

        dlaySaveTimer = -1;
        Log("DataVIro" + fileNum + "_Save");

        // Built before the try, so the retry in the catch writes the same snapshot.
        double[] kidouBonusCoinSaveDouble = kidouBonusCoin.getSaveArray();

        try
        {
            using (ES2Writer writer = ES2Writer.Create(fileName))
            {
                writer.Write(pto15, "pto15");
                writer.Write(kidouBonusCoinSaveDouble, "GEI20");
                writer.Write(gei, "gei");
                writer.Write(bfo25, "bfo25");
                writer.Write(versionStr, "versionStr");
                writer.Write(activeData, "activeData");
                writer.Write(sin50.a, "sin50");
                writer.Save();
            }
        }
        catch
        {
            Log("DataVIro81Save失敗");
            // Same delete-and-rewrite retry as the other files; a second failure propagates to the
            // caller.
            ES2Sousa.Delete(fileName);

            using (ES2Writer writer = ES2Writer.Create(fileName))
            {
                writer.Write(pto15, "pto15");
                writer.Write(kidouBonusCoinSaveDouble, "GEI20");
                writer.Write(gei, "gei");
                writer.Write(bfo25, "bfo25");
                writer.Write(versionStr, "versionStr");
                writer.Write(activeData, "activeData");
                writer.Write(sin50.a, "sin50");
                writer.Save();
            }
        }
    }

    //データをバックアップする
    public void BackUpSAVE()
    {
        // Cleared first so UPD will not trigger this again for the same request.
        dlayBackUpTimer = -1;
        Log("DataVIro" + fileNum + "_BackUpSave");

        //ここはシンプルに
        int[] datab = ES2VarIro.LoadIntArrayTag(0, fileNum, "bfo25");

        // The only condition is that the stored "bfo25" tag loads as a non-null array; its
        // contents are not inspected.
        if (datab == null)
            return;

        ES2VarIro.backupTag(fileNum);
    }

    //自動セーブ用　常時呼び出す
    public void UPD()
    {
        // Must be called every frame; it runs the two countdowns, then the change poll.
        if (dlaySaveTimer > 0)
        {
            dlaySaveTimer -= Time.deltaTime;
            if (dlaySaveTimer <= 0)
            {
                SAVE();
            }
        }

        if (dlayBackUpTimer > 0)
        {
            dlayBackUpTimer -= Time.deltaTime;
            if (dlayBackUpTimer <= 0)
            {
                BackUpSAVE();
            }
        }

        // Example: bfo25[5]=10, gei[16]=3 and gei[9]=2 give 15; if gei[16] becomes 4, the next
        // check after 24 seconds sees 16, stores it and queues a 0.3 second save.
        monitoringTimer += Time.deltaTime;
        if (monitoringTimer > 24)
        {
            double num = (bfo25[5] + gei[16] + gei[9]);

            if (num != moniMakeHero_EneDead_SkillON)
            {
                moniMakeHero_EneDead_SkillON = num;
                DelaySAVE();
            }

            monitoringTimer = 0;
        }
    }

    //セーブのディレイ
    public void DelaySAVE(float time = 0.3f)
    {
        // Overwrites any pending delay, so a shorter time can bring a waiting save forward.
        dlaySaveTimer = time;
        if (dlayBackUpTimer > 0)
            DelayBACKUP();
    }

    //セーブのディレイ 短い場合に更新しない
    public void DelaySAVE_IFNotTime(float time = 0.3f)
    {
        // Arms only when no save is pending; a running countdown is neither shortened nor
        // extended.
        if (dlaySaveTimer <= 0)
            dlaySaveTimer = time;
    }

    //ゲーム終了直前に呼び出す、バックグランドはディレイをなくす必要がそんなになくSAVEが終わる
    public void FastSave_IFDelayTime()
    { //ゲーム終了時用早期セーブ
        // Saves only when a delayed save is still pending.
        if (dlaySaveTimer > 0)
        {
            SAVE();
        }
    }

    //通常のディレイバックアップ　平常時ファイル破損を激減
    public void DelayBACKUP()
    {

        // Each call restarts the full 2.9 seconds.
        dlayBackUpTimer = 2.9f;
    }
}

/// <summary>
/// Scene component whose Awake stores itself in inst; the static properties below go through inst,
/// so Awake must run before any of them is read.
/// </summary>
public class DataVIro81Wrapper : MonoBehaviour
{
    public static DataVIro81Wrapper inst;
    public void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// Set once the migration has run; the properties log a message when they are read before that.
    /// </summary>
    bool dataLoad_dataRefactoringOK = false;

    /// <summary>
    /// dataLoad_dataRefactoring calls init on this object after migrating and dataSyori on every
    /// run past the guard.
    /// </summary>
    VerasionMana verasionMana = new VerasionMana();

    //ここから値ゲットしないことには確認できない
    public void dataLoad_dataRefactoring()
    {
        // Runs the migration once per wrapper instance; later calls return at once.
        if (dataLoad_dataRefactoringOK)
            return;

        //pto15
        if (DataVIro81.inst.pto15 == null || DataVIro81.inst.pto15[0] != -1)
        {
            // pto15 is reloaded from the older "pto" key unless it is already present and marked
            // with -1 in slot 0. If slot 0 is still 0, all 20 slots are set to -1, meaning not yet
            // filled, and a save is queued.
            DataVIro81.inst.pto15 = ES2Load.LoadDoubleArray(20, "pto");

            if (DataVIro81.inst.pto15[0] == 0 && DataVIro81.inst.pto15[0] == 0)
            {
                for (int d = 0; d < 20; d++)
                {
                    DataVIro81.inst.pto15[d] = -1;
                }

                DataVIro81.inst.DelaySAVE();
            }
        }

        if (DataVIro81.inst.bfo25 == null)
        {
            // Only a null bfo25 is rebuilt, from the older "bestFloor" array. When slot 20 is 0,
            // every slot becomes -1, then slot 0 takes the older single best floor value, raised
            // to at least 1.
            DataVIro81.inst.bfo25 = ES2VarIro.LoadIntArray(25, "bestFloor");
            if (DataVIro81.inst.bfo25[20] == 0)
            {
                for (int d = 0; d < DataVIro81.inst.bfo25.Length; d++)
                {
                    DataVIro81.inst.bfo25[d] = -1;
                }
                DataVIro81.inst.bfo25[0] = ES2VarIro.LoadInt(1, "bestFloor");

                if (DataVIro81.inst.bfo25[0] < 1)
                {
                    DataVIro81.inst.bfo25[0] = 1;
                }

                DataVIro81.inst.DelaySAVE();
            }
        }

        if (DataVIro81.inst.gei == null || DataVIro81.inst.gei[0] == 0)
        {
            // gei is rebuilt from the older "enmm" array when it is missing or slot 0 is 0; a slot
            // 0 still at 0 after the reload sets all 32 slots to -1.
            DataVIro81.inst.gei = ES2Load.LoadDoubleArray(32, "enmm");

            if (DataVIro81.inst.gei[0] == 0)
            {
                for (int d = 0; d < 32; d++)
                {
                    DataVIro81.inst.gei[d] = -1;
                }
                DataVIro81.inst.DelaySAVE();
            }
        }

        // The flag is set before the stage work, so the properties used below do not log the
        // not-initialised message.
        dataLoad_dataRefactoringOK = true;

        // Stage 0 fills each slot that still holds -1 from its older individual key; slots that
        // already hold values are kept.
        if (DataVIro81.inst.activeData == 0)
        {
            if (DataVIro81.inst.gei[1] == -1)
            {
                DataVIro81.inst.gei[1] = PlayerIDMana.GetSaveCheckID();
            }

            int useCrystal = (int)getGEI(4);
            if (useCrystal == -1)
            {
                useCrystal = ES2Load.LoadInt(0, "useCrystal");
                inst.setGEI_NotSave(4, useCrystal);
            }

            int bestFloorSum = (int)getGEI(6);
            if (bestFloorSum == -1)
            {
                bestFloorSum = ES2VarIro.LoadInt(1, "bestFloorSum");
                inst.setGEI_NotSave(6, bestFloorSum);
            }
            // The total is raised to at least the best floor. Example: bfo25[0]=12 with a stored
            // total of 8 gives 12.
            if (DataVIro81.inst.bfo25[0] > bestFloorSum)
            {
                bestFloorSum = DataVIro81.inst.bfo25[0];
                inst.setGEI_NotSave(6, bestFloorSum);
            }

            int notBuyCrystal = (int)getGEI(5);
            if (notBuyCrystal == -1)
            {
                notBuyCrystal = ES2Load.LoadInt(0, "notBuyGetCrystal");
                inst.setGEI_NotSave(5, notBuyCrystal);
            }

            int tm = (int)inst.getGEI(15);
            if (tm == -1)
            {
                tm = ES2Load.LoadInt(0, "bestDropGetFloor");
                inst.setGEI_NotSave(15, tm);
            }
            if (inst.getGEI(16) == -1)
            {
                // The first four values of the older "eneD" array go to gei slots 16 to 19.
                double[] temp = ES2Load.LoadDoubleArray(30, "eneD");
                inst.setGEI_NotSave(16, temp[0]);
                inst.setGEI_NotSave(17, temp[1]);
                inst.setGEI_NotSave(18, temp[2]);
                inst.setGEI_NotSave(19, temp[3]);
            }

            if (DataVIro81.inst.bfo25[4] == -1)
            {
                DataVIro81.inst.bfo25[4] = ES2Load.LoadInt(0, "crystal");
            }

            if (DataVIro81.inst.bfo25[5] == -1)
            {
                DataVIro81.inst.bfo25[5] = ES2Load.LoadInt(0, "heroMakeSum");
            }

            if (DataVIro81.inst.bfo25[21] == -1)
            {
                DataVIro81.inst.bfo25[21] = PlayerIDMana.GetSaveCheckID();
            }

            // These properties read and write pto15 slots 4 to 7, so the checks test those slots
            // for -1.
            if (playTime == -1)
            {
                playTime = ES2Load.LoadFloat(0, "playTime");
            }

            if (playTimeSum == -1)
            {
                playTimeSum = ES2Load.LoadFloat(0, "playTimeSum");
            }

            if (kidouTimes == -1)
            {
                kidouTimes = ES2Load.LoadInt(0, "kidouTimes");
            }

            if (resetTimes == -1)
            {
                resetTimes = ES2Load.LoadInt(0, "resetTimes");
            }

            verasionMana.init();

            // After copying, the stage moves to 1 and a save is queued; the else-if means the old
            // keys are deleted only on a later run, after the copied values have had a chance to
            // be saved.
            DataVIro81.inst.activeData = 1;
            DataVIro81.inst.DelaySAVE();
        }
        else if (DataVIro81.inst.activeData == 1)
        {
            // Stage 1 deletes the old keys now held in file 81, then moves to stage 2, after which
            // neither branch runs.
            ES2Load.Delete("ccpem");
            ES2Load.Delete("piua");
            ES2Load.Delete("ccpeg");
            ES2Load.Delete("bestDropGetFloor");
            ES2Load.Delete("crystal");
            ES2Load.Delete("heroMakeSum");
            ES2Load.Delete("playTime");
            ES2Load.Delete("playTimeSum");
            ES2Load.Delete("kidouTimes");
            ES2Load.Delete("resetTimes");
            ES2Load.Delete("adDougaTimes");
            ES2Load.Delete("adCloseDougaTimes");
            ES2Load.Delete("gameResetVarInt");

            // The older hero keys are deleted only when "myID" exists.
            if (ES2VarIro.fileCheck("myID"))
            {    //旧データヒーロートータル配合数取得参照
                ES2VarIro.Delete("myID");
                ES2VarIro.Delete("myHP");
                ES2VarIro.Delete("myATK");
                ES2VarIro.Delete("myX");
                ES2VarIro.Delete("myY");
            }

            DataVIro81.inst.activeData = 2;
            DataVIro81.inst.DelaySAVE();
        }

        // Counts one start for each pass through the migration; it changes pto15[6] but queues no
        // save of its own.
        kidouTimes++;
        verasionMana.dataSyori();
    }

    public double getGEI(int setnum)
    {
        // Slots 0 and 1 produce a diagnostic print, but the value is still returned.
        if (setnum <= 1)
            print("エラーgetGEI データチェック用 setnum: " + setnum);

        if (DataVIro81.inst.gei == null)
            Debug.LogError("エラー");

        return DataVIro81.inst.gei[setnum];
    }

    public void setGEI_Save(int set, double num)
    {	//SAVEかける用
        DataVIro81.inst.gei[set] = num;
        // Queues the 0.3 second delayed save of file 81.
        DataVIro81.inst.DelaySAVE();
    }

    public void setGEI_NotSave(int set, double num)
    {
        // Changes memory only; the value reaches disk with the next save of file 81.
        DataVIro81.inst.gei[set] = num;
    }

    public void setGEI_Add_NotSave(int set)
    {
        // Adds 1 to the slot without saving.
        DataVIro81.inst.gei[set]++;
    }


    //================ここからpto15呼び出し	============================

    public double getPto15(int setnum)
    {
        // Slot 0 produces a diagnostic print, but the value is still returned.
        if (setnum==0)
            print("エラーgetPto15 データチェック用 setnum: " + setnum);

        return DataVIro81.inst.pto15[setnum];
    }

    public void setPto15Save(int set, double num)
    {	//SAVEかける用
        DataVIro81.inst.pto15[set] = num;
        // Saves file 81 at once instead of through the delay.
        DataVIro81.inst.SAVE();
    }

    public void setPto15notSave(int set, double num)
    {
        // Changes memory only.
        DataVIro81.inst.pto15[set] = num;
    }

    public double GetSin50(int setnum)
    {
        // Reads straight from the backing array of sin50, with no guard that the migration has
        // run.
        return DataVIro81.inst.sin50.a[setnum];
    }

    public void SetSin50_Save(int set, double num)
    {    //SAVEかける用
        DataVIro81.inst.sin50.a[set] = num;
        // Saves file 81 at once.
        DataVIro81.inst.SAVE();
    }

    public void SetSin50_NotSave(int set, double num)
    {
        // Changes memory only.
        DataVIro81.inst.sin50.a[set] = num;
    }

    //===========================================================
    //	ここからアクセスプロパティ
    //===========================================================
    public static int useCrystal
    {
        // Each property like this one is a typed view of one array slot: a getter truncates the
        // double in gei[4] to an int, and a setter writes without saving.
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (int)inst.getGEI(4);
        }
        set
        {
            inst.setGEI_NotSave(4, value);
        }
    }
    /// <summary>
    /// Stored in gei[5]; the setter does not save.
    /// </summary>
    public static int notBuyGetCrystal  //アイテムとったクリスタル
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (int)inst.getGEI(5);
        }
        set
        {
            inst.setGEI_NotSave(5, value);
        }
    }
    /// <summary>
    /// Stored in gei[6], which the migration raises to at least bestFloor.
    /// </summary>
    public static int bestFloorSum  //今までのたどり着いた最大階層
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (int)inst.getGEI(6);
        }
        set
        {
            inst.setGEI_NotSave(6, value);
        }
    }
    /// <summary>
    /// Stored in bfo25[0], which the migration sets to at least 1 when it rebuilds the array.
    /// </summary>
    public static int bestFloor  //最大階層
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[0];
        }
        set
        {
            DataVIro81.inst.bfo25[0] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[1].
    /// </summary>
    public static int getItemBestFloor
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[1];
        }
        set
        {
            DataVIro81.inst.bfo25[1] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[2].
    /// </summary>
    public static int notGetItemTimes
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[2];
        }
        set
        {
            DataVIro81.inst.bfo25[2] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[3].
    /// </summary>
    public static int itemLvSum  //アイテムレベル足したもの
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[3];
        }
        set
        {
            DataVIro81.inst.bfo25[3] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[4], copied from the older "crystal" key during migration.
    /// </summary>
    public static int crystalBfo25  //クリスタル数
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[4];
        }
        set
        {
            DataVIro81.inst.bfo25[4] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[5], one of the three values UPD sums to detect changes.
    /// </summary>
    public static int heroMakeSum  //配合数
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[5];
        }
        set
        {
            DataVIro81.inst.bfo25[5] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[6].
    /// </summary>
    public static int autoHuinNum  //自動封印選んだ数
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[6];
        }
        set
        {
            DataVIro81.inst.bfo25[6] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[7].
    /// </summary>
    public static int dougaGetMati  //動画をいくつ後で見られるか
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[7];
        }
        set
        {
            DataVIro81.inst.bfo25[7] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[8].
    /// </summary>
    public static int getGoldItemBestSumFloor  //ゴールドアイテムを取ったことある階層
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[8];
        }
        set
        {
            DataVIro81.inst.bfo25[8] = value;
        }
    }
    /// <summary>
    /// Stored in bfo25[9].
    /// </summary>
    public static int notUserGetGoldItemBestFloor  //ユーザーが触らずにゴールドアイテムを取れた階層
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return DataVIro81.inst.bfo25[9];
        }
        set
        {
            DataVIro81.inst.bfo25[9] = value;
        }
    }

    /// <summary>
    /// pto15[4] is held as a double and narrowed to float on read; the setter widens the value back
    /// without saving.
    /// </summary>
    public static float playTime
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (float)(DataVIro81.inst.pto15[4]);
        }
        set
        {
            DataVIro81.inst.pto15[4] = value;
        }
    }
    /// <summary>
    /// Stored in pto15[5].
    /// </summary>
    public static float playTimeSum
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (float)(DataVIro81.inst.pto15[5]);
        }
        set
        {
            DataVIro81.inst.pto15[5] = value;
        }
    }
    /// <summary>
    /// Stored in pto15[6]; a cast to int truncates any fraction.
    /// </summary>
    public static int kidouTimes
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (int)(DataVIro81.inst.pto15[6]);
        }
        set
        {
            DataVIro81.inst.pto15[6] = value;
        }
    }
    /// <summary>
    /// Stored in pto15[7].
    /// </summary>
    public static int resetTimes
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (int)(DataVIro81.inst.pto15[7]);
        }
        set
        {
            DataVIro81.inst.pto15[7] = value;
        }
    }
    /// <summary>
    /// Stored in pto15[10].
    /// </summary>
    public static int gameResetVarInt
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
                Debug.Log("未初期化");

            return (int)(DataVIro81.inst.pto15[10]);
        }
        set
        {
            DataVIro81.inst.pto15[10] = value;
        }
    }

    /// <summary>
    /// Returns the larger of the two values. Example: bestFloor 12 and bestFloorSum 30 give 30.
    /// </summary>
    public static int bestFloorOrBestFloorSum
    {
        get
        {
            int num = bestFloor;
            if(bestFloorSum>num)
                num= bestFloorSum;

            return num;
        }
    }

    /// <summary>
    /// Adds the current and summed play times, both read from pto15 slots 4 and 5.
    /// </summary>
    public static float playTimePlusSum
    {
        get
        {
            return playTime + playTimeSum;
        }
    }
}
