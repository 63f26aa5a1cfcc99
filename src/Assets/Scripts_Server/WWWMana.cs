/*
 * Sends requests with UnityEngine.WWW and parses the reply text into key/value pairs, split on '&'
 * and then on '=', for a callback. Each POST overload calls back with null at once when the debug
 * flag disables networking. An empty or null data dict falls through to the URL-only overload.
 * WaitForRequest waits for the download, fills the shared tempDict (or passes null on error) and
 * disposes the request. bomIssue decides whether keys are also stored with a UTF-8 BOM added or
 * removed, so a lookup works whether or not the reply text starts with a BOM.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public class WWWMana : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last.
    /// </summary>
    public static WWWMana inst;

	/// <summary>
	/// One dictionary shared by every response and by GetTempDict. It is cleared at each parse, so
	/// a reference kept after a callback gets overwritten by the next response.
	/// </summary>
	public Dictionary<string, string> tempDict = new Dictionary<string, string>();

    void Awake()
    {
        inst = this;
    }

	public Dictionary<string, string> GetTempDict()
	{
		tempDict.Clear();
		return tempDict;
	}

    //UI、テスト簡易送信
    public WWW POST(UnityAction<Dictionary<string, string>> resFunc, string url, Dictionary<string, string> data, int bomIssue = 0)
    {
        if (DebugMana.inst.isDebugDisabledNet)
        {
            resFunc(null);
            return null;
        }
        // With no fields there is no form, so the request carries only the URL.
        if (data == null || data.Count == 0)
        {//から
            return POST(resFunc, url, bomIssue);
        }
        WWWForm form = new WWWForm();
        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }
        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www, resFunc, bomIssue));
        return www;
    }

    //情報受け取り
    public WWW POST(UnityAction<Dictionary<string, string>> resFunc, string url, int bomIssue)
    {
        if (DebugMana.inst.isDebugDisabledNet)
        {
            resFunc(null);
            return null;
        }
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, resFunc, bomIssue));
        return www;
    }

    //データ転送込み
    public WWW POST(UnityAction<Dictionary<string, string>> resFunc, string url, Dictionary<string, string> data,
                    string bainariPass, string bainariKey)
    {
        if (DebugMana.inst.isDebugDisabledNet)
        {
            resFunc(null);
            return null;
        }
        WWWForm form = new WWWForm();
        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }
        //bainari
        form.AddBinaryData(bainariKey, LoadBin(bainariPass), "a.zip");

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www, resFunc, 2));
        return www;
    }

    /// <summary>
    /// This reads the whole file into memory; FileMode.Open throws if the path does not exist.
    /// Closing the reader also closes the stream.
    /// </summary>
    private byte[] LoadBin(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open);
        BinaryReader br = new BinaryReader(fs);
        Byte[] bytes = br.ReadBytes((Int32)br.BaseStream.Length);
        br.Close();

        return bytes;
    }

    private IEnumerator WaitForRequest(WWW www, UnityAction<Dictionary<string, string>> resFunc, int bomIssue)
    {
        yield return www;

        if (www.error == null)
        {
            var text = www.text;

            tempDict.Clear();

			// Text with no '=' leaves tempDict empty, but the callback still gets a non-null dict.
			if (!string.IsNullOrEmpty(text) && text.IndexOf('=') != -1)
			{
				if (text.IndexOf('&') != -1)
				{
					var arr = text.Split('&');

					if (bomIssue == 0)
					{
						for (var i = 0; i < arr.Length; ++i)
						{
							var result = arr[i].Split('=');
							// A repeated key is overwritten, so the last pair wins.
							tempDict[result[0]] = GetValueStr(result);
						}
					}
					else if (bomIssue == 1)
					{
						for (var i = 0; i < arr.Length; ++i)
						{
							string[] result = arr[i].Split('=');
                            tempDict[result[0]] = GetValueStr(result);
                            if (i == 0)
                            {
                                tempDict[BomFunc(result[0])] = GetValueStr(result);
                            }
						}
					}
					else //2以上
					{
						for (var i = 0; i < arr.Length; ++i)
						{
							string[] result = arr[i].Split('=');
                            tempDict[result[0]] = GetValueStr(result);
							tempDict[BomFunc(result[0])] = GetValueStr(result);
						}
					}
				}
				else
				{
					// With a single pair, any nonzero mode adds the toggled key.
					if (bomIssue == 0)
					{
						var result = text.Split('=');
						tempDict[result[0]] = GetValueStr(result);
					}
					else
					{
						string[] result = text.Split('=');
						tempDict[result[0]] = GetValueStr(result);
						tempDict[BomFunc(result[0])] = GetValueStr(result);
					}
				}
			}

            if (resFunc != null)
                resFunc(tempDict);
        }
        else
        {
			if (resFunc != null)
				resFunc(null);
        }
        www.Dispose();
    }

	/// <summary>
	/// This expects at least one '=' in the pair, since a[1] is read without a check. It rejoins
	/// everything after the first '=', so "u=a=b" splits to ["u","a","b"] and returns "a=b".
	/// </summary>
	string GetValueStr(string[] a)
	{
        string result = a[1];
        if (a.Length >= 3)
        {
            for (int i = 2; i < a.Length; i++)
            {
				result = result + "=" + a[i];
            }

        }
		return result;
	}

	//BOM
	private string BomFunc(string src)
	{
        byte[] srcStr = System.Text.Encoding.UTF8.GetBytes(src);
        var size = srcStr.Length;

        if (size >= 3 && srcStr[0] == 0xEF && srcStr[1] == 0xBB && srcStr[2] == 0xBF) //すでに付いているとき
        {
            //これ消して新しいのかえす
            byte[] retArr = new byte[size - 3];
            for (int i = 0; i < retArr.Length; i++)
            {
                retArr[i] = srcStr[i + 3];
            }
            return System.Text.Encoding.UTF8.GetString(retArr);
        }
        else //ふつうのとき
        {
            byte[] retArr = new byte[size + 3];
            retArr[0] = 0xEF;
            retArr[1] = 0xBB;
            retArr[2] = 0xBF;

            for (int i = 3; i < retArr.Length; i++)
            {
                retArr[i] = srcStr[i - 3];
            }
            return System.Text.Encoding.UTF8.GetString(retArr);
        }
	}



}
