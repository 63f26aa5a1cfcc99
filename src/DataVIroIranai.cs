/*
 * Keeps one lazily created instance holding a few values that it reads once from tagged keys of a
 * single save file and writes back to that file as a whole. Reads go through ES2VarIro's tag
 * loaders with the "irana/" prefix, so each key resolves to "irana/viroD284?tag=<name>", which is
 * inside the same file that SAVEData writes with ES2Writer. SAVE writes at once only when no write
 * has happened within the timer window. Otherwise it marks a write as pending, and UPD, which must
 * be called repeatedly with Unity's frame time, carries it out when the timer runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataVIroIranai {
    private const int FileNum = 284;
    const string AddFileName = "irana/";

    /// <summary>
    /// Evaluates to "irana/viroD284", the file that load's tag keys point into, so FileNum and
    /// AddFileName have to stay in step with both.
    /// </summary>
    private readonly string FileName = AddFileName + "viroD" + FileNum;
    /// <summary>
    /// Static and set at the end of load, so it reports whether any instance has finished loading;
    /// nothing in this class clears it.
    /// </summary>
    public static bool LoadOn;

    static DataVIroIranai tInst;

    /// <summary>
    /// The constructor runs load, so the first read of Inst is the one that touches storage.
    /// </summary>
    public static DataVIroIranai Inst {
        get {
            if(tInst == null) {
                tInst = new DataVIroIranai();
            }

            return tInst;
        }
    }

    private DataVIroIranai() {
        load();
    }

    void Log(string s) {
    }

    #region プロパティ

    public int[] ZukanItemIDList;


    /// <summary>
    /// Empty rather than null when the key is missing or unreadable, because LoadDictTag falls back
    /// to a new dictionary.
    /// </summary>
    public Dictionary<int, string> ZukanResetTimes_ItemLV;

    #endregion


    public int LVUPButtonType;

    public int ServerZyunTimes;
    public double ServerPlaDataPlaUPDUnixTime;

    public int[] tempBoxGoldLV2Hozon;



    /// <summary>
    /// Seconds until another immediate write is allowed. Starting at -1 lets the first SAVE write
    /// at once, and SAVEData sets it to 1 after each write.
    /// </summary>
    float saveOkTimer = -1f;
    /// <summary>
    /// Records a SAVE request made while the timer was still running, so that UPD can carry it out.
    /// </summary>
    bool saveOnWhenTimer;


    void load() {
        LVUPButtonType = ES2VarIro.LoadIntTag(0, FileNum, "LVUPButtonType", AddFileName);
        ServerZyunTimes = ES2VarIro.LoadIntTag(0, FileNum, "ServerZyunTimes", AddFileName);
        ServerPlaDataPlaUPDUnixTime = ES2VarIro.LoadDoubleTag(0, FileNum, "ServerPlaDataPlaUPDUnixTime", AddFileName);
        // Arrays are loaded with length 0, which keeps the stored length. The result is null when
        // neither the main key nor its backup holds data.
        tempBoxGoldLV2Hozon = ES2VarIro.LoadIntArrayTag(0, FileNum, "tempBoxGoldLV2Hozon", AddFileName);
        ZukanItemIDList = ES2VarIro.LoadIntArrayTag(0, FileNum, "ZukanItemIDList", AddFileName);
        ZukanResetTimes_ItemLV = ES2VarIro.LoadDictTag<int, string>(FileNum, "ZukanResetTimes_ItemLV", AddFileName);
        LoadOn = true;
    }

    /// <summary>
    /// Example: a SAVE at time 0 writes and sets the timer to 1. A SAVE at 0.4 only resets the
    /// timer to 1 and sets the pending flag, so the write happens in the first UPD after time 1.4.
    /// Each further call pushes the write later.
    /// </summary>
    public void SAVE() {
        if(saveOkTimer < 0f) {
            SAVEData();
        }
        else {
            saveOkTimer = 1f;
            saveOnWhenTimer = true;
        }
    }

    /// <summary>
    /// Null or empty arrays and dictionaries are left out of the file, so they load back as null or
    /// as an empty dictionary.
    /// </summary>
    void SAVEData() {
        Log("DataVIro[" + FileName + "] Save");

        try {
            using(var writer = ES2Writer.Create(FileName)) {
                if(ZukanItemIDList != null && ZukanItemIDList.Length > 0) {
                    writer.Write(ZukanItemIDList, "ZukanItemIDList");
                }
                if(ZukanResetTimes_ItemLV != null && ZukanResetTimes_ItemLV.Count > 0) {
                    writer.Write(ZukanResetTimes_ItemLV, "ZukanResetTimes_ItemLV");
                }
                writer.Write(LVUPButtonType, "LVUPButtonType");
                writer.Write(ServerZyunTimes, "ServerZyunTimes");
                writer.Write(ServerPlaDataPlaUPDUnixTime, "ServerPlaDataPlaUPDUnixTime");
                if(tempBoxGoldLV2Hozon != null && tempBoxGoldLV2Hozon.Length > 0) {
                    writer.Write(tempBoxGoldLV2Hozon, "tempBoxGoldLV2Hozon");
                }

                writer.Save();
            }
        }
        catch {
            // When writing fails, the file is deleted and rewritten from scratch with the same
            // tags. An exception in this second attempt is not caught and skips the timer reset
            // below.
            Log("DataVIro[" + FileName + "] 失敗");

            ES2Sousa.Delete(FileName);
            using(ES2Writer writer = ES2Writer.Create(FileName)) {
                writer.Write(LVUPButtonType, "LVUPButtonType");
                writer.Write(ServerZyunTimes, "ServerZyunTimes");
                writer.Write(ServerPlaDataPlaUPDUnixTime, "ServerPlaDataPlaUPDUnixTime");
                if(tempBoxGoldLV2Hozon != null && tempBoxGoldLV2Hozon.Length > 0) {
                    writer.Write(tempBoxGoldLV2Hozon, "tempBoxGoldLV2Hozon");
                }
                if(ZukanItemIDList != null && ZukanItemIDList.Length > 0) {
                    writer.Write(ZukanItemIDList, "ZukanItemIDList");
                }
                if(ZukanResetTimes_ItemLV != null && ZukanResetTimes_ItemLV.Count > 0) {
                    writer.Write(ZukanResetTimes_ItemLV, "ZukanResetTimes_ItemLV");
                }

                writer.Save();
            }
        }

        saveOkTimer = 1f;
    }


    /// <summary>
    /// Only the sign of the timer is read, so letting it keep decreasing below zero between saves
    /// does not change behaviour.
    /// </summary>
    public void UPD() {
        saveOkTimer -= Time.deltaTime;
        if(saveOkTimer < 0f) {
            if(saveOnWhenTimer) {
                saveOnWhenTimer = false;
                SAVEData();
            }
        }
    }
}
