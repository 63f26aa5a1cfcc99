/*
 * Builds text from dictionaries, arrays and lists and writes it to the Unity console. Some
 * variants skip keys that contain the string from GetBOMStr. Every builder appends "key:value" or
 * "value" followed by a separator, so the output keeps a trailing separator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
/// <summary>
/// ログを出す
/// </summary>
public class GALBETIALog {

    public static void red(string str) {
        // Wraps the text in a rich-text color tag, so the Unity console shows it in red.
        UnityEngine.Debug.Log("<color=red>"+str+"</color>");
    }

    /// <summary>
    /// ディクショナリを文字列で取得
    /// </summary>
    public static string GetDictStr<T1,T2>(Dictionary<T1,T2>d, string valueLastAdd="\n") {
        if (d == null)return "Dict NULL";
        string cc = string.Empty;
        foreach (KeyValuePair<T1, T2> p in d) {
                // Example: {a:1, b:2} with "," gives "a:1,b:2,", including the trailing comma; an
                // empty dictionary gives an empty string.
                cc += p.Key + ":" + p.Value + valueLastAdd;
        }
        return cc;
    }

    public static void dict(Dictionary<string,string>d) {
        UnityEngine.Debug.Log( GetDictStr<string,string>(d,","));
    }
    public static void dict(Dictionary<string,string>d ,string title) {
        UnityEngine.Debug.Log(title+" "+ GetDictStr<string,string>(d,","));
    }
        
    /// <summary>
    /// Dictionaryを改行ログ
    /// </summary>
    public static void dictN<T1,T2>(Dictionary<T1,T2>d,string title) {
        UnityEngine.Debug.Log(title+"\n"+ GetDictStr<T1,T2>(d,"\n"));
    }

    /// <summary>
    /// Dictionaryを改行ログ
    /// </summary>
    public static void dictNNotBom<T2>(Dictionary<String,T2>d,string str) {
        UnityEngine.Debug.Log(GetStrDictNNotBom<T2>(d,str));
    }
    public static string GetStrDictNotBom<T2>(Dictionary<String,T2>d) {
        if (d == null)return "Dict NULL";
        string cc = string.Empty;
        string BOMStr = GetBOMStr();
        foreach (KeyValuePair<string, T2> p in d) {
            // Ordinal search, so only an exact match of that string causes the key to be skipped.
            if (p.Key.IndexOf(BOMStr, StringComparison.Ordinal)>=0)continue;
                cc += p.Key + ":" + p.Value + ",";
        }
        return cc;
    }
    public static string GetStrDictNNotBom<T2>(Dictionary<String,T2>d,string str) {
        // Unlike GetStrDictNotBom, a null dictionary is also logged here, and the return value is
        // "null".
        if (d == null) {
            UnityEngine.Debug.Log(" Dict NULL");
            return "null";
        }
        string cc = str+"\n";
        string BOMStr = GetBOMStr();
        foreach (KeyValuePair<string, T2> p in d) {
            if (p.Key.IndexOf(BOMStr, StringComparison.Ordinal)>=0)continue;
                cc += p.Key + ":" + p.Value + "\n";
        }
        return cc;
    }
    public static void dictN<T>(Dictionary<int,T[]>d,string str) {
        if (d == null) {
            UnityEngine.Debug.Log(" Dict NULL");
            return;
        }
        string cc = str+"\n";
        foreach (KeyValuePair<int, T[]> p in d) {
            // Each array is formatted by GetLogA, so a null value also logs " Array NULL" while
            // building.
            cc += p.Key + ":" + GetLogA<T>(p.Value) + "\n";
        }
        UnityEngine.Debug.Log(cc);
    }

    /// <summary>
    /// 配列をログ
    /// </summary>
    public static void logA<T>(T[] t ,string addStr="") {
        UnityEngine.Debug.Log(addStr+GetLogA(t));
    }
    /// <summary>
    /// Example: {1,2} gives "[1,2,]". A null array logs a line and returns addStr plus "Arrya NULL"
    /// instead.
    /// </summary>
    public static string GetLogA<T>(T[] t ,string addStr="") {
        if (t==null) {
            UnityEngine.Debug.Log(" Array NULL");
            return addStr+"Arrya NULL";
        }
        string cc = "[";
        if (t!=null) {
            foreach (T v in t) {
                cc += v + ",";
            }
        }
        cc += "]";
        return addStr+cc;
    }
    /// <summary>
    /// Same format as GetLogA for lists.
    /// </summary>
    public static string GetLogList<T>(List<T> t ,string addStr="") {
        if (t==null) {
            UnityEngine.Debug.Log(" Array NULL");
            return addStr+"Arrya NULL";
        }
        string cc = "[";
        if (t!=null) {
            foreach (T v in t) {
                cc += v + ",";
            }
        }
        cc += "]";
        return addStr+cc;
    }
    static string TBOMStr = string.Empty;
    /// <summary>
    /// Builds the string from the three bytes in AZ once and caches it in TBOMStr; while the cache
    /// is non-empty, later calls reuse it.
    /// </summary>
    static string GetBOMStr() {
        if (TBOMStr.Length == 0) {
            byte[] AZ=  new byte[]{ 0xef, 0xbb, 0xbf };
            TBOMStr = Encoding.UTF8.GetString( AZ );
        }
        return TBOMStr;
    }
}
