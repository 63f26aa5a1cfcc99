/*
 * Tracks the app version and the saved history of versions played, kept as one comma-separated
 * string in DataVIro81.inst.versionStr. init runs once; it sets inst, rebuilds the history from
 * the stored array if it is empty, and loads gameResetVarInt, defaulting it to 150. dataSyori
 * checks these constants against MainParameMana's and appends the current version when it is not
 * the last entry. It then derives firstVarInt and maxVarInt by removing the dots from each
 * version, so "1.8.8" becomes 188.
 */
using System.Collections.Generic;
using UnityEngine;

public class VerasionMana
{
    /// <summary>
    /// currentVarInt matches currentVar with its dots removed; dataSyori logs an error if either
    /// value, or rebyuMinVarInt, differs from MainParameMana's copy.
    /// </summary>
    public static readonly string currentVar = "1.8.8";
    public static readonly int currentVarInt = 188;
    public static readonly int rebyuMinVarInt = 181;

    //現在まで含めたバージョンの画桁目の最大値
    public int maxVarInt = 0;
    //現在まで含めたバージョンの画桁目の最初値
    public int firstVarInt = 0;

    public static VerasionMana inst;

    public bool initOK;

    public VerasionMana()
    {
    }

    public void init()
    {
        // initOK makes later calls no-ops, so the stored values are loaded only once per instance.
        if (initOK == false)
        {
            initOK = true;
            inst = this;

            //バージョンが入ってないなら整える、起動に何かしらのエラーが起きた場合とかだよ
            if (DataVIro81.inst.versionStr.Length == 0)
            {
                string[] array = ES2VarIro.LoadStringArray(250, "versionStr");

                //もし違ってたら
                if (array[249] == null)
                {
                    for (int i = 0; i < 250; i++)
                    {
                        if (array[i] == null)
                        {
                            array[i] = string.Empty;
                        }
                    }
                }

                DataVIro81.inst.versionStr = getStringFromArray(array);
            }

            // -1 marks the value as not yet loaded. The load falls back to -1 when nothing is
            // stored, and that case becomes 150.
            if (DataVIro81Wrapper.gameResetVarInt == -1)
            {
                DataVIro81Wrapper.gameResetVarInt = ES2VarIro.LoadInt(-1, "gameResetVarInt");
                if (DataVIro81Wrapper.gameResetVarInt == -1)
                {
                    DataVIro81Wrapper.gameResetVarInt = 150;
                }
            }
        }
    }

    public void dataSyori()
    {
        inst = this;

        if (MainParameMana.currentVar != currentVar)
        {
            Debug.LogError("バージョンが同じじゃない");
        }
        if (MainParameMana.currentVarInt != currentVarInt)
        {
            Debug.LogError("バージョンが同じじゃない");
        }
        if (MainParameMana.rebyuMinVarInt != rebyuMinVarInt)
        {
            Debug.LogError("バージョンが同じじゃない");
        }

        List<string> ver = getList(DataVIro81.inst.versionStr);

        // The version is appended only when the history is empty or ends with a different version,
        // so relaunches on the same version add nothing. For example, "1.8.7,1.8.8" on 1.8.9
        // becomes "1.8.7,1.8.8,1.8.9" and a delayed save is scheduled.
        if (ver.Count == 0 || ver[ver.Count - 1] != currentVar)
        {
            ver.Add(currentVar);
            DataVIro81.inst.versionStr = getStr(ver);
            DataVIro81.inst.DelaySAVE(0.3f);
        }

        //最初の数値
        firstVarInt = int.Parse("" + 0 + ver[0].Replace(".", string.Empty));
        maxVarInt = 0;
        for (int i = 0; i < ver.Count; i++)
        {
            int num = int.Parse(ver[i].Replace(".", string.Empty));
            if (maxVarInt < num)
            {
                maxVarInt = num;
            }
        }

        // A value of 0 is also treated as unset and replaced with 150.
        if (DataVIro81Wrapper.gameResetVarInt == 0)
        {
            DataVIro81Wrapper.gameResetVarInt = 150;
        }
    }

    /// <summary>
    /// Joins entries with commas up to the first empty one. For example, {"1.8.7","1.8.8","",...}
    /// gives "1.8.7,1.8.8".
    /// </summary>
    public string getStringFromArray(string[] t)
    {
        string str = t[0];

        for (int i = 1; i < t.Length; i++)
        {
            string s = t[i];
            if (s == string.Empty)
            {
                break;
            }

            str += "," + s;
        }

        return str;
    }

    /// <summary>
    /// Works like getStringFromArray but reads through ES2Load and removes the dots, giving for
    /// example "187,188".
    /// </summary>
    public string getVerStr1()
    {
        string[] array = ES2Load.LoadStringArray(250, "versionStr");
        string str = string.Empty;

        str += array[0].Replace(".", string.Empty);

        for (int i = 1; i < array.Length; i++)
        {
            string s = array[i].Replace(".", string.Empty);
            if (s == string.Empty)
            {
                break;
            }

            str += "," + s;
        }

        return str;
    }

    public string getVerStr()
    {
        return DataVIro81.inst.versionStr;
    }

    /// <summary>
    /// Splits on commas and stops at the first empty piece. So "1.8.7,,1.8.8" gives only ["1.8.7"],
    /// and an empty string gives an empty list.
    /// </summary>
    public List<string> getList(string stringArray)
    {
        string[] s = stringArray.Split(',');

        List<string> ls = new List<string>();

        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] != string.Empty)
            {
                ls.Add(s[i]);
            }
            else
            {
                break;
            }
        }

        return ls;
    }

    public string getStr(List<string> list)
    {
        if (list == null)
        {
            Debug.Log("Nullエラー");
        }
        // An empty list gives an empty string; otherwise this reverses getList by joining the
        // entries with commas.
        if (list.Count == 0)
        {
            return string.Empty;
        }

        string str = list[0];

        for (int i = 1; i < list.Count; i++)
        {
            str += "," + list[i];
        }

        return str;
    }
}
