/*
 * Wraps ES2 storage calls so that missing keys and failed reads become caller-supplied defaults or
 * empty collections instead of exceptions. ES2Load reads and writes plain keys and can be switched
 * off with LoadOn(false), after which every load returns its default and Delete does nothing.
 * ES2VarIro repeats the same loaders and adds tag access. Tag keys are built as "viroD" + fileID +
 * "?tag=" + name, array reads fall back to a per-file backup copy, and SaveTag restores the whole
 * file from that backup before retrying a failed write. Plain writers retry once after deleting
 * the key, and a second failure reaches the caller.
 */
using System.Collections.Generic;
using UnityEngine;

//Load用
public class ES2Load : MonoBehaviour {
    public static ES2Settings settings;

    public ES2Load() {

    }

    /// <summary>
    /// Shared by every loader and by Delete in ES2Load. While it is false, loads skip storage
    /// entirely and return their defaults.
    /// </summary>
    static bool loadOn = true;
    public static void LoadOn(bool t) {
        loadOn = t;
    }

    #region プリミティブ型

    /// <summary>
    /// intの配列を返す
    /// </summary>
    /// <param name="len">要素数</param>
    /// <param name="key">キー</param>
    public static int[] LoadIntArray(int len, string key) {
        // The result depends on len. For len > 0, a zero-filled array of exactly len elements
        // receives the stored values, truncated or padded: stored [5,6,7] gives [5,6] for len 2
        // and [5,6,7,0,0] for len 5. For len 0, the stored array comes back unchanged, or null
        // when the key is missing or loading is off.
        var initial = new int[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readIntNum = ES2.LoadArray<int>(key);
                if(len == 0) { return readIntNum; }
                int num = readIntNum.Length;
                // num becomes the smaller of the stored length and len, so the loop never indexes
                // past either array.
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readIntNum[i]; }
            }
        }
        catch {
            // A failure in the existence check or the read returns the fresh array, which is still
            // default-filled. With len 0 this is an empty array, not null.
            print("eeee");
            return initial;
        }

        // Reached when nothing was read or len > 0. Null comes back only for len 0.
        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// doubleの配列を返す
    /// </summary>
    /// <param name="len">要素数</param>
    /// <param name="key">キー</param>
    public static double[] LoadDoubleArray(int len, string key) {
        // Same length rules as LoadIntArray; unfilled slots stay 0.0.
        var initial = new double[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readDoubleNum = ES2.LoadArray<double>(key);
                if(len == 0) { return readDoubleNum; }
                int num = readDoubleNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readDoubleNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// floatの配列を返す
    /// </summary>
    /// <param name="len">要素数</param>
    /// <param name="key">キー</param>
    public static float[] LoadFloatArray(int len, string key) {
        // Same length rules as LoadIntArray; unfilled slots stay 0.
        var initial = new float[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readFloatNum = ES2.LoadArray<float>(key);
                if(len == 0) { return readFloatNum; }
                int num = readFloatNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readFloatNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// boolの配列を返す
    /// </summary>
    /// <param name="len">要素数</param>
    /// <param name="key">キー</param>
    public static bool[] LoadBoolArray(int len, string key) {
        // Same length rules as LoadIntArray; unfilled slots stay false.
        var initial = new bool[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readBoolNum = ES2.LoadArray<bool>(key);
                if(len == 0) { return readBoolNum; }
                int num = readBoolNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readBoolNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// stringの配列を返す
    /// </summary>
    /// <param name="len">要素数</param>
    /// <param name="key">キー</param>
    public static string[] LoadStringArray(int len, string key) {
        // Same length rules as LoadIntArray, but unfilled slots of a padded result stay null
        // strings.
        var initial = new string[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readStringNum = ES2.LoadArray<string>(key);
                if(len == 0) { return readStringNum; }
                int num = readStringNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readStringNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }


    /// <summary>
    /// stringを返す
    /// </summary>
    /// <param name="init">初期値</param>
    /// <param name="key">キー</param>
    public static string LoadString(string init, string key) {
        // An absent key, disabled loading and a read that throws all give init, so a caller cannot
        // tell these cases apart.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                string returnNum = ES2.Load<string>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// intを返す
    /// </summary>
    /// <param name="init">初期値</param>
    /// <param name="key">キー</param>
    public static int LoadInt(int init, string key) {
        // Reads only when the key exists and loading is enabled; otherwise, or if the read throws,
        // init comes back.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                int returnNum = ES2.Load<int>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// floatを返す
    /// </summary>
    /// <param name="init">初期値</param>
    /// <param name="key">キー</param>
    public static float LoadFloat(float init, string key) {
        try {
            if(ES2.Exists(key) && loadOn == true) {
                float returnNum = ES2.Load<float>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// doubleを返す
    /// </summary>
    /// <param name="init">初期値</param>
    /// <param name="key">キー</param>
    public static double LoadDouble(double init, string key, bool errorOn = false, double errorInit = 0f) {
        // errorOn separates a failed read from a missing key. A missing key still yields init, but
        // with errorOn true a read that throws yields errorInit. For example, init 1.0 with
        // errorInit -1.0 lets a caller detect unreadable data.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                double returnNum = ES2.Load<double>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            // errorInit's default is written as a float literal and widened to 0.0.
            if(errorOn == false) {
                return init;
            }
            else {
                return errorInit;
            }
        }
    }

    /// <summary>
    /// boolを返す
    /// </summary>
    /// <param name="init">初期値</param>
    /// <param name="key">キー</param>
    public static bool LoadBool(bool init, string key) {
        try {
            if(ES2.Exists(key) && loadOn == true) {
                bool returnNum = ES2.Load<bool>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// List<int>を返す
    /// </summary>
    /// <param name="key">キー</param>
    public static List<int> LoadListInt(string key) {
        // A new empty list is returned when the key is absent, loading is off or reading fails, so
        // these paths never give null.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                List<int> returnNum = ES2.LoadList<int>(key);
                return returnNum;
            }
            else {
                return new List<int>();
            }
        }
        catch {
            return new List<int>();
        }
    }

    /// <summary>
    /// Dictionary<int, int>を返す
    /// </summary>
    /// <param name="key">キー</param>
    public static Dictionary<int, int> LoadDictInt(string key) {
        // Falls back to a new empty dictionary in the same cases as LoadListInt.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                Dictionary<int, int> returnNum = ES2.LoadDictionary<int, int>(key);
                return returnNum;
            }
            else {
                return new Dictionary<int, int>();
            }
        }
        catch {
            return new Dictionary<int, int>();
        }
    }

    /// <summary>
    /// Dictionaryを返す
    /// </summary>
    /// <param name="key">キー</param>
    public static Dictionary<T1, T2> LoadDict<T1, T2>(string key) {
        // Any exception from the read, whatever its cause, yields an empty dictionary, so T1 and
        // T2 should match what was stored.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                Dictionary<T1, T2> returnNum = ES2.LoadDictionary<T1, T2>(key);
                return returnNum;
            }
            else {
                return new Dictionary<T1, T2>();
            }
        }
        catch {
            return new Dictionary<T1, T2>();
        }
    }

    #endregion

    #region 保存
    public static void Save(Dictionary<int, int> num, string key)
    {
        try
        {
            // Each writer tries once. On failure it removes the key with ES2.Delete directly,
            // bypassing the loadOn switch, then writes again; an exception from the retry is not
            // caught.
            ES2.Save(num, key);
        }
        catch
        {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }

    /// <summary>
    /// For an array argument, C# picks the Save&lt;T&gt;(T[]) overload below as the more specific
    /// match, and List&lt;int&gt; and Dictionary&lt;int, int&gt; go to their non-generic overloads,
    /// so this one handles the remaining types.
    /// </summary>
    public static void Save<T>(T num, string key) {
        try {
            ES2.Save<T>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<T>(num, key);
        }
    }

    public static void Save<T>(T[] num, string key) {
        try {
            ES2.Save<T>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<T>(num, key);
        }
    }

    public static void Save(List<int> num, string key) {
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<int>(num, key);
        }
    }

    /// <summary>
    /// Deletes only while loading is enabled and the key exists. Exceptions are swallowed, so a
    /// failed delete is silent.
    /// </summary>
    public static void Delete(string key) {
        try {
            if(ES2.Exists(key) && loadOn == true) {
                ES2.Delete(key);
            }
            else {
                return;
            }
        }
        catch {
        }
    }

    #endregion

    /// <summary>
    /// Unlike the loaders, ignores loadOn and lets exceptions from ES2.Exists reach the caller.
    /// </summary>
    public static bool fileCheck(string key) {
        return ES2.Exists(key);
    }

}





public class ES2VarIro {


    public ES2VarIro() {

    }

    /// <summary>
    /// Private and assigned only here, so every loadOn check in ES2VarIro passes, as in ES2Load
    /// with loading switched on.
    /// </summary>
    static bool loadOn = true;


    #region プリミティブ型

    /// <summary>
    /// 1hozonarray:intの配列を返す
    /// </summary>
    public static int[] LoadIntArray(int len, string key) {
        // Same len rules as ES2Load.LoadIntArray: len 0 returns the stored array or null, and len
        // > 0 returns a padded or truncated copy. The tag loaders below depend on the null and
        // empty results.
        var initial = new int[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readIntNum = ES2.LoadArray<int>(key);
                if(len == 0) { return readIntNum; }
                int num = readIntNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readIntNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// 1hozonarray:doubleの配列を返す
    /// </summary>
    public static double[] LoadDoubleArray(int len, string key) {
        // Same len rules; unfilled slots stay 0.0.
        var initial = new double[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readDoubleNum = ES2.LoadArray<double>(key);
                if(len == 0) { return readDoubleNum; }
                int num = readDoubleNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readDoubleNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// 1hozonarray:floatの配列を返す
    /// </summary>
    public static float[] LoadFloatArray(int len, string key) {
        // Same len rules; unfilled slots stay 0.
        var initial = new float[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readFloatNum = ES2.LoadArray<float>(key);
                if(len == 0) { return readFloatNum; }
                int num = readFloatNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readFloatNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// 1hozonarray:boolの配列を返す
    /// </summary>
    public static bool[] LoadBoolArray(int len, string key) {
        // Same len rules; unfilled slots stay false.
        var initial = new bool[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readBoolNum = ES2.LoadArray<bool>(key);
                if(len == 0) { return readBoolNum; }
                int num = readBoolNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readBoolNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }

    /// <summary>
    /// 1hozonarray:stringの配列を返す
    /// </summary>
    public static string[] LoadStringArray(int len, string key) {
        // Same len rules; unfilled slots stay null.
        var initial = new string[len];
        try {
            if(ES2.Exists(key) && loadOn == true) {
                var readStringNum = ES2.LoadArray<string>(key);
                if(len == 0) { return readStringNum; }
                int num = readStringNum.Length;
                if(num > len) { num = len; }
                for(int i = 0; i < num; i++) { initial[i] = readStringNum[i]; }
            }
        }
        catch {
            return initial;
        }

        if(len == 0) { return null; }
        return initial;
    }


    /// <summary>
    /// 1hozonarray:stringを返す
    /// </summary>
    public static string LoadString(string init, string key) {
        // Returns init only when the key is absent or the read throws, since loading cannot be
        // switched off in this class.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                string returnNum = ES2.Load<string>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// 1hozonarray:intを返す
    /// </summary>
    public static int LoadInt(int init, string key) {
        try {
            if(ES2.Exists(key) && loadOn == true) {
                int returnNum = ES2.Load<int>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// 1hozonarray:floatを返す
    /// </summary>
    public static float LoadFloat(float init, string key) {
        try {
            if(ES2.Exists(key) && loadOn == true) {
                float returnNum = ES2.Load<float>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// 1hozonarray:doubleを返す
    /// </summary>
    public static double LoadDouble(double init, string key, bool errorOn = false, double errorInit = 0f) {
        // errorOn and errorInit work as in ES2Load.LoadDouble.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                double returnNum = ES2.Load<double>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            if(errorOn == false) {
                return init;
            }
            else {
                return errorInit;
            }
        }
    }

    /// <summary>
    /// 1hozonarray:boolを返す
    /// </summary>
    public static bool LoadBool(bool init, string key) {
        try {
            if(ES2.Exists(key) && loadOn == true) {
                bool returnNum = ES2.Load<bool>(key);
                return returnNum;
            }
            else {
                return init;
            }
        }
        catch {
            return init;
        }
    }

    /// <summary>
    /// 1hozonarray:List<int>を返す
    /// </summary>
    public static List<int> LoadListInt(string key) {
        // Never null from these paths: absence or failure gives a new empty list.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                List<int> returnNum = ES2.LoadList<int>(key);
                return returnNum;
            }
            else {
                return new List<int>();
            }
        }
        catch {
            return new List<int>();
        }
    }



    /// <summary>
    /// 1hozonarray:Dictionaryを返す
    /// </summary>
    public static Dictionary<T1, T2> LoadDict<T1, T2>(string key) {
        // Absence or any read exception gives a new empty dictionary.
        try {
            if(ES2.Exists(key) && loadOn == true) {
                Dictionary<T1, T2> returnNum = ES2.LoadDictionary<T1, T2>(key);
                return returnNum;
            }
            else {
                return new Dictionary<T1, T2>();
            }
        }
        catch {
            return new Dictionary<T1, T2>();
        }
    }

    #endregion

    #region Tag
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static float LoadFloatTag(float init, int fileID, string key) {
        // Builds "viroD" + fileID + "?tag=" + key, so fileID 12 and key "a" give "viroD12?tag=a".
        // This variant has no prefix parameter and no backup fallback.
        key = headname + fileID + "?tag=" + key;
        return LoadFloat(init, key);
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static int LoadIntTag(int init, int fileID, string key, string addHeadName = null) {
        key = headname + fileID + "?tag=" + key;
        // The prefix goes in front of the finished key, so "irana/" with fileID 284 and key "X"
        // gives "irana/viroD284?tag=X".
        if(addHeadName != null) {
            key = addHeadName + key;
        }
        return LoadInt(init, key);
    }

    public static double LoadDoubleTag(double init, int fileID, string key, string addHeadName = null) {
        key = headname + fileID + "?tag=" + key;
        if(addHeadName != null) {
            key = addHeadName + key;
        }
        // Uses LoadDouble without errorOn, so a failed read also returns init.
        return LoadDouble(init, key);
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static string LoadStringTag(string init, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        return LoadString(init, key);
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static double[] LoadDoubleArrayTag(int len, int fileID, string key) {
        var k = headname + fileID + "?tag=" + key;
        // Reads the whole stored array by passing length 0. Only when that is null or empty does
        // it read the same tag from the backup file, where len applies directly.
        var re = LoadDoubleArray(0, k);
        if(re == null || re.Length == 0) {
            return LoadDoubleArray(len, getBackUpName(fileID) + "?tag=" + key);
        }
        // Array.Resize pads with defaults or truncates to len; with len 0 the stored length is
        // kept.
        if(len > 0) { System.Array.Resize(ref re, len); }
        return re;
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static int[] LoadIntArrayTag(int len, int fileID, string key, string addHeadName = null) {
        var k = headname + fileID + "?tag=" + key;
        if(addHeadName != null) {
            k = addHeadName + k;
        }
        // An absent key (null), a failed read (length 0) and a stored empty array all lead to the
        // backup read.
        var re = LoadIntArray(0, k);
        if(re == null || re.Length == 0) {
            // The backup key is built from getBackUpName and key only, so addHeadName has no
            // effect on this fallback read.
            return LoadIntArray(len, getBackUpName(fileID) + "?tag=" + key);
        }
        if(len > 0) { System.Array.Resize(ref re, len); }
        return re;
    }

    /// <summary>
    /// 2hozontag
    /// </summary>
    public static string[] LoadStringArrayTag(int len, int fileID, string key) {
        var k = headname + fileID + "?tag=" + key;
        var re = LoadStringArray(0, k);
        if(re == null || re.Length == 0) {
            return LoadStringArray(len, getBackUpName(fileID) + "?tag=" + key);
        }
        if(len > 0) { System.Array.Resize(ref re, len); }
        return re;
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static List<int> LoadListIntTag(int fileID, string key, string addHeadName = null) {
        // List and dictionary tags have no backup fallback; an absent or unreadable tag gives an
        // empty collection.
        var k = headname + fileID + "?tag=" + key;
        if(addHeadName != null) {
            k = addHeadName + k;
        }
        var re = LoadListInt(k);
        return re;
    }

    /// <summary>
    /// 2hozontag
    /// </summary>
    public static Dictionary<T1, T2> LoadDictTag<T1, T2>(int fileID, string key, string addHeadName = null) {
        var k = headname + fileID + "?tag=" + key;
        if(addHeadName != null) {
            k = addHeadName + k;
        }
        var re = LoadDict<T1, T2>(k);
        return re;
    }

    /// <summary>
    /// Returns true when every element is zero, including for an empty array. A null array throws
    /// NullReferenceException at t.Length.
    /// </summary>
    public static bool on0(double[] t) {
        for(int i = 0; i < t.Length; i++) {
            if(t[i] != 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// int counterpart of the double check, with the same empty and null behaviour.
    /// </summary>
    public static bool on0(int[] t) {
        for(int i = 0; i < t.Length; i++) {
            if(t[i] != 0) {
                return false;
            }
        }
        return true;
    }
    #endregion
    #region Tag -----------------------------------------------------

    /// <summary>
    /// Main tag files are named headname + fileID, and backupname begins every backup file name
    /// built by getBackUpName.
    /// </summary>
    public static readonly string headname = "viroD";
    public static readonly string backupname = "bb/v";

    /// <summary>
    /// Maps fileID to ((fileID + 1) * 2 + 3) * 2 + 1, which equals 4 * fileID + 11. For example,
    /// 284 becomes "bb/v1147s", and different ids give different names.
    /// </summary>
    static string getBackUpName(int fileID) {
        fileID++;
        fileID *= 2;
        fileID += 3;
        fileID *= 2;
        fileID++;
        return backupname + fileID + "s";
    }
    /// <summary>
    /// 2hozontagのみ
    /// </summary>
    public static void backupTag(int fileID) {
        // Copies the main file byte for byte, so all of its tags are backed up together. A missing
        // file or zero-length data leaves any existing backup untouched.
        if(fileCheck(headname + fileID)) {
            var data = ES2.LoadRaw(headname + fileID);
            if(data.LongLength != 0) {
                try {
                    ES2.SaveRaw(data, getBackUpName(fileID));
                }
                catch {
                    // After a failed write, the old backup is removed through Delete and the write
                    // is retried. A second failure, or a failing LoadRaw above, is not caught.
                    Delete(getBackUpName(fileID));
                    ES2.SaveRaw(data, getBackUpName(fileID));
                }
            }
        }
    }

    /// <summary>
    /// Only checks that a backup exists, not that it is readable or non-empty.
    /// </summary>
    public static bool hukugenTagFileCheck(int fileID) {
        return (fileCheck(getBackUpName(fileID)));
    }

    /// <summary>
    /// 2hozontagのみ
    /// </summary>
    public static void hukugenTag(int fileID) {
        // A read failure turns into empty data, and empty data leaves the main file untouched, so
        // the main file is replaced only by a non-empty copy.
        if(fileCheck(getBackUpName(fileID))) {
            byte[] data = new byte[0];
            try {
                data = ES2.LoadRaw(getBackUpName(fileID));
            }
            catch {
                data = new byte[0];
            }
            if(data.LongLength != 0) {
                // The main file is deleted before the raw bytes are written back under headname +
                // fileID.
                Delete(headname + fileID);
                ES2.SaveRaw(data, headname + fileID);
            }
        }
    }

    /// <summary>
    /// 2hozontag
    /// </summary>
    public static void SaveTag(List<int> num, int fileID, string key) {
        // Writes to the unprefixed "viroD" + fileID file. There is no addHeadName parameter, so
        // prefixed keys such as those under "irana/" are not reached.
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            // Before the retry, the whole main file is replaced by its backup, so other tags in it
            // revert to their backed-up values. Without a usable backup nothing is restored, and a
            // failing retry is not caught.
            hukugenTag(fileID);
            ES2.Save<int>(num, key);
        }
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static void SaveTag(int[] num, int fileID, string key) {
        // Same log, restore and retry path as the List overload.
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save<int>(num, key);
        }
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static void SaveTag(double[] num, int fileID, string key) {
        // Same log, restore and retry path as the List overload.
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save<double>(num, key);
        }
        catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save<double>(num, key);
        }
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static void SaveTag(int num, int fileID, string key) {
        // Same log, restore and retry path as the List overload.
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save<int>(num, key);
        }
    }
    /// <summary>
    /// 2hozontag
    /// </summary>
    public static void SaveTag(double num, int fileID, string key) {
        // Same log, restore and retry path as the List overload.
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save<double>(num, key);
        }
        catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save<double>(num, key);
        }
    }
    #endregion --------------------------------------------------------
    #region Save

    public static void Save(bool num, string key) {
        try {
            // Same single retry as in ES2Load: delete the key directly and write again, with a
            // second failure reaching the caller.
            ES2.Save<bool>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<bool>(num, key);
        }
    }

    public static void Save(double num, string key) {
        try {
            ES2.Save<double>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<double>(num, key);
        }
    }

    public static void Save(double[] num, string key) {
        try {
            ES2.Save<double>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<double>(num, key);
        }
    }

    public static void Save(int num, string key) {
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<int>(num, key);
        }
    }

    public static void Save(int[] num, string key) {
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<int>(num, key);
        }
    }

    public static void Save(string num, string key) {
        try {
            ES2.Save<string>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<string>(num, key);
        }
    }

    public static void Save(string[] num, string key) {
        try {
            ES2.Save<string>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<string>(num, key);
        }
    }

    public static void Save(List<int> num, string key) {
        try {
            ES2.Save<int>(num, key);
        }
        catch {
            ES2.Delete(key);
            ES2.Save<int>(num, key);
        }
    }

    public static void Delete(string key) {
        try {
            // loadOn is always true here, so this deletes whenever the key exists; failures are
            // swallowed.
            if(ES2.Exists(key) && loadOn == true) {
                ES2.Delete(key);
            }
            else {
                return;
            }
        }
        catch {
        }
    }

    #endregion

    public static bool fileCheck(string key) {
        // Lets exceptions from ES2.Exists through.
        return ES2.Exists(key);
    }

}



public class ES2Sousa {

    #region 保存
    /// <summary>
    /// Has no loadOn check at all. It deletes when the key exists and swallows any exception, so
    /// callers such as DataVIroIranai's save fallback carry on even if the delete fails.
    /// </summary>
    public static void Delete(string key) {
        try {
            if(ES2.Exists(key)) {
                ES2.Delete(key);
            }
            else {
                return;
            }
        }
        catch {
        }
    }
    #endregion

    /// <summary>
    /// Same existence check as the other classes, without catching exceptions.
    /// </summary>
    public static bool fileCheck(string key) {
        return ES2.Exists(key);
    }

}
