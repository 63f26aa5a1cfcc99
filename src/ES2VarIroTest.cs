/*
 * Wraps the ES2 save API so that loads never throw. Each load falls back to a caller default, or
 * to a zero-filled array, when the key is absent, loading is off or the read fails. Each save
 * retries once after a failure. Tagged keys take the form headname + fileID + "?tag=" + key, so
 * all tags of one fileID share the ES2 file headname + fileID. backupTag copies that whole file as
 * raw bytes to a backup, and hukugenTag writes the backup back. The tagged saves call hukugenTag
 * before retrying a failed write.
 */
using System.Collections.Generic;
using UnityEngine;

public class ES2VarIroTest {
    /// <summary>
    /// When false, every typed load returns its default and Delete does nothing. Nothing in this
    /// class reassigns it, so it stays true; fileCheck and the raw backup copies ignore it.
    /// </summary>
    static bool loadOn = true;
    /// <summary>
    /// Prefix for tagged keys, and the name of the per-fileID file that backupTag copies whole.
    /// </summary>
    public static readonly string headname = "viroD";
    /// <summary>
    /// Prefix of backup file names; getBackUpName appends a number derived from the fileID.
    /// </summary>
    public static readonly string backupname = "bb/v";

    /// <summary>
    /// Returns exactly len elements: stored values are copied up to len, any shortfall stays 0 and
    /// extras are dropped. For example, stored [4,5,6] gives [4,5] with len 2 and [4,5,6,0,0] with
    /// len 5. If the read throws, the zero-filled or partly filled array comes back, which is an
    /// empty array when len is 0.
    /// </summary>
    public static int[] LoadIntArray(int len, string key) {
        int[] tt = new int[len];
        try {
            if (ES2.Exists(key) && loadOn) {
                int[] t = ES2.LoadArray<int>(key);
                // A len of 0 means "whatever length was saved", so the stored array is returned
                // uncut.
                if (len == 0) return t;
                int le = t.Length;
                if (le > len) le = len;
                for (int i = 0; i < le; i++) tt[i] = t[i];
            }
        } catch { return tt; }
        // Reached only after a full copy or when the key is missing or loading is off; with len 0
        // only the latter gets here, and it is reported as null.
        if (len == 0) return null;
        return tt;
    }

    /// <summary>
    /// Same length rules as LoadIntArray, with unfilled slots 0.0.
    /// </summary>
    public static double[] LoadDoubleArray(int len, string key) {
        double[] tt = new double[len];
        try {
            if (ES2.Exists(key) && loadOn) {
                double[] t = ES2.LoadArray<double>(key);
                if (len == 0) return t;
                int le = t.Length;
                if (le > len) le = len;
                for (int i = 0; i < le; i++) tt[i] = t[i];
            }
        } catch { return tt; }
        if (len == 0) return null;
        return tt;
    }

    /// <summary>
    /// Same length rules as LoadIntArray, with unfilled slots 0f.
    /// </summary>
    public static float[] LoadFloatArray(int len, string key) {
        float[] tt = new float[len];
        try {
            if (ES2.Exists(key) && loadOn) {
                float[] t = ES2.LoadArray<float>(key);
                if (len == 0) return t;
                int le = t.Length;
                if (le > len) le = len;
                for (int i = 0; i < le; i++) tt[i] = t[i];
            }
        } catch { return tt; }
        if (len == 0) return null;
        return tt;
    }

    /// <summary>
    /// Same length rules as LoadIntArray, with unfilled slots false.
    /// </summary>
    public static bool[] LoadBoolArray(int len, string key) {
        bool[] tt = new bool[len];
        try {
            if (ES2.Exists(key) && loadOn) {
                bool[] t = ES2.LoadArray<bool>(key);
                if (len == 0) return t;
                int le = t.Length;
                if (le > len) le = len;
                for (int i = 0; i < le; i++) tt[i] = t[i];
            }
        } catch { return tt; }
        if (len == 0) return null;
        return tt;
    }

    /// <summary>
    /// Same length rules as LoadIntArray, but unfilled slots stay null rather than an empty string.
    /// </summary>
    public static string[] LoadStringArray(int len, string key) {
        string[] tt = new string[len];
        try {
            if (ES2.Exists(key) && loadOn) {
                string[] t = ES2.LoadArray<string>(key);
                if (len == 0) return t;
                int le = t.Length;
                if (le > len) le = len;
                for (int i = 0; i < le; i++) tt[i] = t[i];
            }
        } catch { return tt; }
        if (len == 0) return null;
        return tt;
    }

    /// <summary>
    /// Returns init when the key is missing, loading is off or the read throws.
    /// </summary>
    public static string LoadString(string init, string key) {
        try {
            if (ES2.Exists(key) && loadOn) {
                return ES2.Load<string>(key);
            }
        } catch { return init; }
        return init;
    }

    public static int LoadInt(int init, string key) {
        try {
            if (ES2.Exists(key) && loadOn) {
                return ES2.Load<int>(key);
            }
        } catch { return init; }
        return init;
    }
    public static float LoadFloat(float init, string key) {
        try {
            if (ES2.Exists(key) && loadOn) {
                return ES2.Load<float>(key);
            }
        } catch { return init; }
        return init;
    }
    /// <summary>
    /// errorOn lets a caller tell a failed read from a missing key: a throwing read yields
    /// errorInit when errorOn is true, while a missing key still yields init.
    /// </summary>
    public static double LoadDouble(double init, string key, bool errorOn = false, double errorInit = 0) {
        try {
            if (ES2.Exists(key) && loadOn) {
                return ES2.Load<double>(key);
            }
        } catch {
            if (errorOn) return errorInit;
            return init;
        }
        return init;
    }

    public static bool LoadBool(bool init, string key) {
        try {
            if (ES2.Exists(key) && loadOn) {
                return ES2.Load<bool>(key);
            }
        } catch { return init; }
        return init;
    }

    /// <summary>
    /// Returns a new empty list, never null, on a missing key or failed read, so callers can add to
    /// the result directly.
    /// </summary>
    public static List<int> LoadListInt(string key) {
        try {
            if (ES2.Exists(key) && loadOn) {
                return ES2.LoadList<int>(key);
            }
        } catch { return new List<int>(); }
        return new List<int>();
    }

    /// <summary>
    /// For example, fileID 3 and key "hp" read "viroD3?tag=hp".
    /// </summary>
    public static float LoadFloatTag(float init, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        return LoadFloat(init, key);
    }
    public static int LoadIntTag(int init, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        return LoadInt(init, key);
    }
    public static double[] LoadDoubleArrayTag(int len, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        return LoadDoubleArray(len, key);
    }
    public static int[] LoadIntArrayTag(int len, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        return LoadIntArray(len, key);
    }

    /// <summary>
    /// Computes ((fileID+1)*2+3)*2+1. For example, fileID 0 runs 1, 2, 5, 10, 11 to give "bb/v11s",
    /// and fileID 1 gives "bb/v15s". Each step is one-to-one, so distinct IDs get distinct names.
    /// </summary>
    static string getBackUpName(int fileID) {
        fileID++;
        fileID *= 2;
        fileID += 3;
        fileID *= 2;
        fileID++;
        return backupname + fileID + "s";
    }
    ///<summary>
    ///ファイル全体のバックアップを作る
    ///</summary>
    public static void backupTag(int fileID) {
        // Nothing is copied when the file is absent, and an empty read returns early so an
        // existing backup is not replaced by nothing.
        if (fileCheck(headname + fileID)) {
            byte[] t = ES2.LoadRaw(headname + fileID);
            if (t.LongLength == 0) return;
            try {
                ES2.SaveRaw(t, getBackUpName(fileID));
            } catch {
                // Clears the old backup and retries once; a second failure is not caught and
                // reaches the caller.
                Delete(getBackUpName(fileID));
                ES2.SaveRaw(t, getBackUpName(fileID));
            }
        }
    }
    ///<summary>
    ///ファイル全体のバックアップを戻す
    ///</summary>
    public static void hukugenTag(int fileID) {
        if (fileCheck(getBackUpName(fileID))) {//バックアップファイルがあるとき
            byte[] t = new byte[0];
            try {
                // A failed or empty read leaves the live file untouched.
                t = ES2.LoadRaw(getBackUpName(fileID));
            } catch { t = new byte[0]; }
            if (t.LongLength == 0) return;
            // The whole file is replaced by the backup bytes, so every tag written after the last
            // backupTag is lost.
            Delete(headname + fileID);
            ES2.SaveRaw(t, headname + fileID);
        }
    }
    /// <summary>
    /// On a failed write this logs, restores the whole file from its backup and writes again. The
    /// restore can roll back other tags of the same fileID, and a second failure propagates.
    /// </summary>
    public static void SaveTag(int[] num, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save(num, key);
        } catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save(num, key);
        }
    }
    /// <summary>
    /// Same restore-and-retry sequence as the int[] overload.
    /// </summary>
    public static void SaveTag(double[] num, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save(num, key);
        } catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save(num, key);
        }
    }
    /// <summary>
    /// Same restore-and-retry sequence as the int[] overload.
    /// </summary>
    public static void SaveTag(double num, int fileID, string key) {
        key = headname + fileID + "?tag=" + key;
        try {
            ES2.Save(num, key);
        } catch {
            Debug.Log("SaveTag失敗:" + key + " " + num);
            hukugenTag(fileID);
            ES2.Save(num, key);
        }
    }

    //エラーチェックを足した
    public static void Save(bool num, string key) {
        // Retries once after deleting the key; an exception from the retry reaches the caller.
        try {
            ES2.Save(num, key);
        } catch {
            // Calls ES2.Delete directly rather than the wrapper, so this delete ignores loadOn and
            // its own exception is not swallowed.
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(double num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(double[] num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(int num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(int[] num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(string num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(string[] num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }
    public static void Save(List<int> num, string key) {
        try {
            ES2.Save(num, key);
        } catch {
            ES2.Delete(key);
            ES2.Save(num, key);
        }
    }

    /// <summary>
    /// Swallows any error and does nothing when the key is absent or loading is off.
    /// </summary>
    public static void Delete(string key) {
        try {
            if (ES2.Exists(key) && loadOn) ES2.Delete(key);
        } catch { }
    }

    /// <summary>
    /// Unlike the loads, this check ignores loadOn.
    /// </summary>
    public static bool fileCheck(string key) {
        return ES2.Exists(key);
    }
}
