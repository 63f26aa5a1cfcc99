/*
 * Converts a fixed set of game data fields into one text record and back. hozon writes each field
 * as a ",key:value" piece, appends the record's own length under "dataL", then compresses with
 * lzip, Base64-encodes and URL-escapes. kaitou reverses those three steps, and hukugen parses the
 * text with the get helpers and writes the values back into the DataVIro singletons before
 * queueing their saves. The set and get helpers share one format: arrays in brackets, strings in
 * single quotes, ints bare, each entry ending in a comma.
 */
using UnityEngine;
using System.Text;
using System;
using System.Globalization;

public class DataStrSaveLoad : MonoBehaviour
{
    public string hozon()
    {
        // The leading comma lets getH find every key, the first included, by searching for
        // ",key:".
        string data = ",";
        
        data = setDoubleA(data, "startTime", DataVIro13.inst.startTime);

        data = setStr(data, "varStr", DataVIro81.inst.versionStr);

        data = setDoubleA(data, "pto", DataVIro81.inst.pto15);

        data = setIntA(data, "bfo", DataVIro81.inst.bfo25);

        data = setDoubleA(data, "gei", DataVIro81.inst.gei);
        data = setDoubleA(data, "sin50", DataVIro81.inst.sin50.a);
        data = setDoubleA(data, "coin", DataVIro7.inst.coinExp.getSaveArray());
        data = setDoubleA(data, "coin1", DataVIro7.inst.coinRuikeiExp.getSaveArray());
        data = setDoubleA(data, "coin2", DataVIro7.inst.coinRuikeiSumExp.getSaveArray());
        data = setStr(data, "cryBuyIDZyun", DataVIro13.inst.crystalBuyIDZyun);
        data = setIntA(data, "cryBuyIDTimes", DataVIro13.inst.crystalBuyIDTimes);

        data = setIntA(data, "itemID", DataVIro73.inst.itemID);
        data = setIntA(data, "itemLV", DataVIro73.inst.itemLV);

        data = setStr(data, "BackUpTime", GALBETIATime.strDataTime());

        data = setDoubleA(data, "nidA", DataVIro13.inst.nidA);

        //最後に!!!必ずセーブデータの長さを取得して挿入
        int num = data.Length + ("dataL:" + data.Length + ",").Length;
        // num counts the text so far plus the "dataL:N," entry this line appends: with 500
        // characters the entry is "dataL:500," (10 characters), so num is 510.
        data = setInt(data, "dataL", num);

        //圧縮
        byte[] basyorizy = System.Text.Encoding.UTF8.GetBytes(data);
        // kaitou reverses these steps in the opposite order: URL-unescape, Base64-decode,
        // decompress, read as UTF-8.
        basyorizy = lzip.compressBuffer(basyorizy, 8);
        data = System.Convert.ToBase64String(basyorizy);

        // URL escaping encodes the '+', '/' and '=' characters that Base64 can produce.
        data = WWW.EscapeURL(data);
        return data;
    }

    public string kaitou(string data)
    {
        data = WWW.UnEscapeURL(data);

        //圧縮解
        byte[] basyorizy = System.Convert.FromBase64String(data);
        basyorizy = lzip.decompressBuffer(basyorizy);
        data = System.Text.Encoding.UTF8.GetString(basyorizy);

        return data;
    }
    
    public void hukugen(string s)
    {
        // Missing or empty array keys come back with length 0, and missing strings come back
        // empty.
        DataVIro13.inst.startTime = getDoubleA(s, "startTime");

        DataVIro81.inst.versionStr = getStr(s, "varStr");
        DataVIro81.inst.pto15 = getDoubleA(s, "pto");
        DataVIro81.inst.bfo25 = getIntA(s, "bfo");
        DataVIro81.inst.gei = getDoubleA(s, "gei");
        DataVIro81.inst.sin50.SetA_Init(getDoubleA(s, "sin50"));

        DataVIro7.inst.coinExp.setSaveArray(getDoubleA(s, "coin"));
        DataVIro7.inst.coinRuikeiExp.setSaveArray(getDoubleA(s, "coin1"));
        DataVIro7.inst.coinRuikeiSumExp.setSaveArray(getDoubleA(s, "coin2"));

        DataVIro13.inst.crystalBuyIDZyun = getStr(s, "cryBuyIDZyun");
        DataVIro13.inst.crystalBuyIDTimes = getIntA(s, "cryBuyIDTimes");

        DataVIro73.inst.itemID = getIntA(s, "itemID");
        DataVIro73.inst.itemLV = getIntA(s, "itemLV");

        // nidA passes its current length as the fallback, so a missing key gives a zero-filled
        // array of the same size.
        DataVIro13.inst.nidA = getDoubleA(s, "nidA", DataVIro13.inst.nidA.Length);

        // Saves are queued only after every field is assigned, and DataVIro13 gets AllSaveON
        // before its DelaySAVE.
        DataVIro7.inst.DelaySAVE(0.1f);
        DataVIro13.inst.AllSaveON();
        DataVIro13.inst.DelaySAVE();
        DataVIro73.inst.DelaySAVE();
        DataVIro81.inst.DelaySAVE(0.3f);
    }

    //------------------------------------DataSetSystem-----------------------------------

    #region DataSet
    public string setDoubleA(string source, string id, double[] data)
    {
        // Invariant culture keeps '.' as the decimal point on any device locale, matching the
        // parse in getDoubleA. An empty array is written as "[]".
        string data2 = "[";
        if (data.Length >= 1) data2 += data[0].ToString(CultureInfo.InvariantCulture);
        for (int i = 1; i < data.Length; i++)
        {
            data2 += "," + data[i].ToString(CultureInfo.InvariantCulture);
        }
        source = source + id + ":" + data2 + "],";
        return source;
    }

    public string setIntA(string source, string id, int[] data)
    {
        string data2 = "[";
        if (data.Length >= 1) data2 += data[0];
        for (int i = 1; i < data.Length; i++)
        {
            data2 += "," + data[i];
        }
        source = source + id + ":" + data2 + "],";
        return source;
    }

    public string setInt(string source, string id, int data)
    {
        source = source + id + ":" + data + ",";
        return source;
    }

    public string setStr(string source, string id, string data)
    {
        // Values must not contain "'," because getH ends the string at the first such pair.
        source = source + id + ":'" + data + "',";
        return source;
    }

    public double[] getDoubleA(string source, string id, int len = 0)
    {
        string data = getH(source, id);

        // An absent key or "[]" gives a zero-filled array of length len, which is empty when len
        // is 0.
        if (data == string.Empty)
        {
            return new double[len];
        }

        string[] data2 = data.Split(',');
        double[] out1 = new double[data2.Length];
        for (int i = 0; i < out1.Length; i++)
        {
            out1[i] = double.Parse(data2[i], CultureInfo.InvariantCulture);
        }
        return out1;
    }

    public int[] getIntA(string source, string id)
    {
        string data = getH(source, id);
        if (data == string.Empty) return new int[0];
        string[] data2 = data.Split(',');
        int[] out1 = new int[data2.Length];
        for (int i = 0; i < out1.Length; i++)
        {
            out1[i] = int.Parse(data2[i]);
        }
        return out1;
    }

    public string getStr(string source, string id)
    {
        string data = getH(source, id);
        return data;
    }

    public int getInt(string source, string id)
    {
        string data = getH(source, id);
        // A missing key yields an empty string, so int.Parse throws and the caller must catch it.
        return int.Parse(data);
    }

    private string getH(string source_str, string find)
    {
        // The comma before and the colon after the key stop "coin" from matching inside ",coin1:"
        // or inside a longer key that ends in "coin".
        string st = indenxOfAndsubString(source_str, "," + find + ":");
        if (st == string.Empty)
        {
            return (st);
        }
        // The first character picks the format. For ",pto:[1,2],dataL:10,", key "pto" takes the
        // bracket branch and returns "1,2", while "dataL" takes the bare branch and returns "10".
        string pt = st.Substring(0, 1);
        if (pt == "[")
        {
            // The first "]," is this array's own closing bracket, because the values never contain
            // brackets.
            st = st.Substring(1, st.IndexOf("]," ) - 1);
        }
        else
        if (pt == "'")
        {
            st = st.Substring(1, st.IndexOf("',") - 1);
        }
        else
        {
            st = st.Substring(0, st.IndexOf(","));
        }
        return st;
    }

    private string indenxOfAndsubString(string source_str, string find)
    {
        int ab = source_str.IndexOf(find);
        if (ab == -1)
        {
            return string.Empty;
        }
        return source_str.Substring(ab + find.Length);
    }
    #endregion
}
