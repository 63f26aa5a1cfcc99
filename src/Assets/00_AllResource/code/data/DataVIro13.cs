/*
 * Holds the values of one save file (volume, aspect ratio, language setting, start times, enemy
 * drop info, purchase counts, a purchase string and nidA) in a single static instance, whose
 * constructor reads them through load(). load checks that the file exists and has known tags,
 * calls the hukugenTag helpers when it does not, then reads every field with a default. Changes
 * are written through DelaySAVE, which only arms a timer; UPD must run every frame to count it
 * down and call SAVE, and a longer timer triggers backupSave the same way.
 * dataLoad_dataRefactoring moves older keys into this file once, then dataSyori normalizes the
 * times and the drop array.
 */
using UnityEngine;
/// <summary>
/// 　　//ファイル13番 2017/11/17 Vner2_02
/// </summary>
public class DataVIro13 {

    /// <summary>
    /// fileNum identifies this file to the ES2VarIro tag helpers, while fileName is the name given
    /// directly to ES2Writer and ES2.GetTags.
    /// </summary>
    private const int fileNum = 13;
    /// <summary>
    /// 初回のみ呼び出される
    /// </summary>
    private bool dataLoad_dataRefactoringOK = false;

    private readonly string fileName = "viroD13";

    public int[] volumeA;
    public float admobAspectRatio;
    public int setLange;
    /// <summary>
    /// プレイ開始時間
    /// </summary>
    public double[] startTime;
    /// <summary>
    /// 敵をドロップさせたときのアイテム情報
    /// </summary>
    public int[] enemyDropItemInfo;

    //購入回数
    public int[] crystalBuyIDTimes;
    //SESSIONのZYUNI
    public string crystalBuyIDZyun;
        
    //NID
    public double[] nidA;
    /// <summary>
    /// SAVE writes nidA only while this is true; AllSaveON sets it, and both SAVE and FSave_nidA
    /// clear it.
    /// </summary>
    public bool save_nidA;


    /// <summary>
    /// The constructor is private and calls load, so the first access to the class reads the file
    /// and this is the only instance.
    /// </summary>
    static public DataVIro13 inst = new DataVIro13();
    DataVIro13() {
        load();
    }
    /// <summary>
    /// The body is empty, so every Log call here produces no output.
    /// </summary>
    void Log(string s) {
    }

    /// <summary>
    /// Runs only while startTime or crystalBuyIDTimes is still null after load, which means this
    /// file has no such tag yet.
    /// </summary>
    public void dataLoad_dataRefactoring() {
        if (dataLoad_dataRefactoringOK)return;
        dataLoad_dataRefactoringOK = true;

        // Set when any legacy load throws; the legacy keys are then left in place.
        bool error = false;
        if (inst.startTime == null) {
            try {
                // Only slot 0 comes from the legacy key; slots 1 and 2 stay 0 until dataSyori
                // fills them.
                inst.startTime = new double[3];
                inst.startTime[0] = ES2Load.LoadDouble(0, "startTime");
                inst.enemyDropItemInfo = ES2Load.LoadIntArray(0,"enemyDropItemInfo");
                // Schedules a write about 0.3 s later, so the migrated values end up in this file.
                this.DelaySAVE();
            } catch {
                error = true;
            }
        }
        if (inst.crystalBuyIDTimes == null ) {
            try {
                inst.crystalBuyIDTimes = ES2Load.LoadIntArray(10,"crystalBuyIDTimes");
                inst.crystalBuyIDZyun = ES2Load.LoadString(string.Empty,"crystalBuyIDZyun");
                this.DelaySAVE();

            } catch {
                error = true;
            }
        }
        // Also runs when nothing needed migrating, so the legacy keys are removed on the first
        // call of each run.
        if (error == false) {
            ES2Sousa.Delete("startTime");
            ES2Load.Delete("enemyDropItemInfo");
            ES2Load.Delete("enemyDropItemGetInfo");
        }

        // Runs every first call, migrated or not, and expects startTime to be non-null by now.
        dataSyori();

    }
    /// <summary>
    /// Example: now = 1000 with startTime {0,0,0} gives {1000,1000,1000}; a later now = 2000 gives
    /// {1000,1000,2000}; a clock set back to 900 lowers [1] to 900.
    /// </summary>
    public void dataSyori() {
        double now = GALBETIATime.getNowTime();
        if (inst.startTime[0] == 0)inst.startTime[0] = now;
        if (inst.startTime[1] == 0)inst.startTime[1] = inst.startTime[0];
        if (inst.startTime[1] > now) inst.startTime[1] = now;
        if (inst.startTime[2] < now) inst.startTime[2] = now;
        if (inst.enemyDropItemInfo == null) {
            inst.enemyDropItemInfo = new int[EnemyFloorManager.floorMaxTimes];
        }
        // Copies min(old length, new length) entries: an old length of 5 against a maximum of 8
        // keeps all 5 and pads three zeros, while 10 against 8 keeps the first 8.
        if (inst.enemyDropItemInfo != null && inst.enemyDropItemInfo.Length != EnemyFloorManager.floorMaxTimes) {
            int[] old = inst.enemyDropItemInfo;
            inst.enemyDropItemInfo = new int[EnemyFloorManager.floorMaxTimes];
            int good = old.Length;
            if (good > inst.enemyDropItemInfo.Length)good=inst.enemyDropItemInfo.Length;
            for (int i=0; i<good; i++) {
                inst.enemyDropItemInfo[i] = old[i];
            }
        }
        // Schedules a save even when nothing changed.
        inst.DelaySAVE();

    }

    /// <summary>
    /// Writes only nidA at once through SaveTag, bypassing the timer, and clears the flag so the
    /// next SAVE leaves nidA alone.
    /// </summary>
    public void FSave_nidA() {//即時セーブ
        ES2VarIro.SaveTag(this.nidA, fileNum, "nidA");
        save_nidA = false;
    }

    /// <summary>
    /// Only nidA is gated; every other field is written on each SAVE anyway.
    /// </summary>
    public void AllSaveON() {
        save_nidA = true;
    }

    private void load() {
        if (ES2Sousa.fileCheck(fileName) == false) {
            Log("ファイルなし:" + fileName+" バックアップあれば復元開始");
            ES2VarIro.hukugenTag(fileNum);
        } else {

            bool tagFound = false;
            // Any one of these three tags counts as an intact file, and both loops stop at the
            // first match; other tags such as admobAsR are not checked.
            string[] tagA = {"eneDropItemIo","crystalBuyIDTimes","crystalBuyIDZyun"};
            try {
                string[]tags = ES2.GetTags(fileName);
                for (int i=0; i<tags.Length; i++) {
                    for (int j=0; j<tagA.Length; j++) {
                        if (tags[i] == tagA[j])tagFound=true;
                        if (tagFound)break;
                    }
                    if (tagFound)break;
                }
            } catch {
                // A GetTags failure is treated the same as finding none of the tags.
                tagFound = false;
            }
            if (tagFound == false) {
                Log("ファイルが壊れている:" + fileName+" 復元開始");
                if (ES2VarIro.hukugenTagFileCheck(fileNum)) {
                    ES2Sousa.Delete(fileName);
                    ES2VarIro.hukugenTag(fileNum);
                } else {
                    Log("バックアップファイルなし:" + fileNum);
                }

            } else {
                // Only a file judged intact schedules a backup, so a missing file or one just
                // handled by hukugenTag is not backed up here.
                DelayBACKUP();
            }
        }

        // These reads come after the check above, so they see whichever file is in place now; the
        // first argument is the value used when a tag is absent.
        admobAspectRatio = ES2VarIro.LoadFloatTag(7.2f,fileNum,"admobAsR");
        volumeA = ES2VarIro.LoadIntArrayTag(5, fileNum ,"volumeA");
        setLange = ES2VarIro.LoadIntTag(-2,fileNum,"setL");

        startTime = ES2VarIro.LoadDoubleArrayTag(0, fileNum ,"startTime");
        enemyDropItemInfo = ES2VarIro.LoadIntArrayTag(0,fileNum,"eneDropItemIo");
        crystalBuyIDTimes = ES2VarIro.LoadIntArrayTag(0,fileNum,"crystalBuyIDTimes");
        crystalBuyIDZyun = ES2VarIro.LoadStringTag(string.Empty,fileNum,"crystalBuyIDZyun");
        nidA = ES2VarIro.LoadDoubleArrayTag(4,fileNum,"nidA");
    }



    public void SAVE(){
        // Cancels any pending delayed save, since this call writes everything now.
        dlaySaveTimer = -1;
        Log("DataVIro" + fileNum + "_Save");
        try {
            using (ES2Writer writer = ES2Writer.Create(fileName)) {
                writer.Write<float>(admobAspectRatio,"admobAsR");
                writer.Write<int>(volumeA,"volumeA");
                writer.Write<int>(setLange,"setL");

                writer.Write<double>(startTime, "startTime");
                writer.Write<int>(enemyDropItemInfo, "eneDropItemIo");
                writer.Write<int>(crystalBuyIDTimes, "crystalBuyIDTimes");
                writer.Write<string>(crystalBuyIDZyun, "crystalBuyIDZyun");
                // Without the flag, nidA is not written in this pass.
                if (save_nidA) {
                    writer.Write(nidA,"nidA");
                }
                writer.Save ();
            }
        } catch {
            Log("DataVIro13Save失敗");
            ES2Sousa.Delete(fileName);

            //途中エラー情報を保存した状態のファイルが出来てしまう問題を回避
            using (ES2Writer writer = ES2Writer.Create(fileName)) {
                writer.Write<float>(admobAspectRatio,"admobAsR");
                writer.Write<int>(volumeA,"volumeA");
                writer.Write<int>(setLange,"setL");

                writer.Write<double>(startTime, "startTime");
                writer.Write<int>(enemyDropItemInfo, "eneDropItemIo");
                writer.Write<int>(crystalBuyIDTimes, "crystalBuyIDTimes");
                writer.Write<string>(crystalBuyIDZyun, "crystalBuyIDZyun");
                if (save_nidA) {
                    writer.Write(nidA,"nidA");
                }
                writer.Save ();
            }



        }
        // Cleared after either the first attempt or the delete-and-rewrite path.
        save_nidA = false;

    }

    public void backupSave() {
        Log("DataVIro" + fileNum + "_BackUpSave");
        // Reads the tag back from the stored file, not from the field in memory.
        int[] crystalBuyIDTimesKasuku_NotHozonOnly = ES2VarIro.LoadIntArrayTag(0,fileNum,"crystalBuyIDTimes");
        //途中停止文対策
        if (crystalBuyIDTimesKasuku_NotHozonOnly == null)return;

        // Reached only when the stored file still yields crystalBuyIDTimes.
        ES2VarIro.backupTag( fileNum);
    }

    /// <summary>
    /// A value of -1 or less means idle; a positive value is the seconds left before SAVE or
    /// backupSave runs.
    /// </summary>
    float dlaySaveTimer = -1;
    float dlayBackUpTimer = -1;
    /// <summary>
    /// Must be called every frame. Each timer fires once when it crosses zero; at 60 fps a 0.3 s
    /// save timer runs out after about 18 frames.
    /// </summary>
    public void UPD(){
        if (dlaySaveTimer > 0) {
            dlaySaveTimer -= Time.deltaTime;
            if (dlaySaveTimer <= 0) {
                SAVE();
            }
        }
        if (dlayBackUpTimer > 0) {
            dlayBackUpTimer -= Time.deltaTime;
            if (dlayBackUpTimer <= 0) {
                backupSave();
            }
        }
    }
    /// <summary>
    /// Every call restarts the 0.3 s wait, so bursts of changes collapse into one save 0.3 s after
    /// the last one. A pending backup is pushed back to 3.7 s, so it still runs after that save.
    /// </summary>
    public void DelaySAVE() {
        dlaySaveTimer = 0.3f;//再セーブ必要
        if (dlayBackUpTimer > 0) {
            DelayBACKUP();
        }
    }

    public void DelayBACKUP() {
        // Each call restarts the full wait.
        dlayBackUpTimer = 3.7f;
    }
    /// <summary>
    /// 遅延セーブ待ちなら即時セーブ
    /// </summary>
    public void FastSaveIFDelayTime() {
        // Flushes a pending delayed save at once; a pending backup keeps its own timer.
        if (dlaySaveTimer>0) {
            SAVE();
        }
    }

}
