/*
 * Handles the Escape (Android back) key through a shared static stack of windows and handlers. The
 * newest entry whose object is active in the hierarchy gets the key, and entries for destroyed
 * objects are dropped along the way. If no entry is active, the quit confirmation opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// Androidの戻るキー　開いた窓を積んで一番上の窓の関数を呼ぶ、何も開いていなければ終了確認
public class AndroidEscapeFunc : MonoBehaviour
{
	public GameEndKakuninWindow gameEndKakuninWindow;

	private class EscapeFunc
	{
		public GameObject obj;

		//nullなら戻るキーを止める
		public UnityAction func;
	}

	private static List<EscapeFunc> funcList = new List<EscapeFunc>();

	//同じ窓があれば入れ替えて一番上へ
	public static void AddEscapeFunc(GameObject obj, UnityAction func)
	{
		RemoveEscapeFunc(obj);
		funcList.Add(new EscapeFunc
		{
			obj = obj,
			func = func
		});
	}

	public static void RemoveEscapeFunc(GameObject obj)
	{
		funcList.RemoveAll((EscapeFunc e) => e.obj == obj);
	}

	//戻るキーで閉じさせない
	public static void SetFuncNull(GameObject obj)
	{
		for (int i = 0; i < funcList.Count; i++)
		{
			if (funcList[i].obj == obj)
			{
				// A null handler still claims the key, so the press is swallowed while that window
				// is active.
				funcList[i].func = null;
				return;
			}
		}
		AddEscapeFunc(obj, null);
	}

	//ゲーム中　タイトル中はgameが非アクティブなのでFirstLoadからUPDを呼ぶ
	private void Update()
	{
		UPD();
	}

	public void UPD()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		for (int i = funcList.Count - 1; i >= 0; i--)
		{
			EscapeFunc escapeFunc = funcList[i];
			if (escapeFunc.obj == null)
			{
				funcList.RemoveAt(i);
			}
			else if (escapeFunc.obj.activeInHierarchy)
			{
				if (escapeFunc.func != null)
				{
					escapeFunc.func();
				}
				return;
			}
		}
		gameEndKakuninWindow.Open();
	}
}
