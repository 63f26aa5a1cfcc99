/*
 * Reports the player's play statistics, and sometimes an item summary, to the server over three
 * POST channels that share the same MID gate and the same statistics fields. Update drives all
 * three. It retries the combined report every 11 seconds until one succeeds, and it runs two
 * countdowns that other code arms through the static OnTimer entry points. Every channel reuses
 * one lazily created ReWWW and its SendDict. A success callback only counts the reply and clears
 * countdowns. A null reply leaves the state as it was.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ServerPlayer181 : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the static OnTimer entry points dereference it, so they need this component to
	/// have woken first.
	/// </summary>
	static ServerPlayer181 inst;

	/// <summary>
	/// Each request object is created on its first send and then reused, so its SendDict is
	/// refilled rather than rebuilt.
	/// </summary>
	ReWWW reWWW_PlayerDataAndPlayer;
	ReWWW reWWW_PlayerData;
	ReWWW reWWW_PlayerDataAndPlayerItem;

	/// <summary>
	/// Seconds gathered toward the next combined attempt; reset to 0 at every attempt, whatever the
	/// outcome.
	/// </summary>
	float interval_PlayerDataAndPlayer = 0; //11秒に1度までにしとく

	/// <summary>
	/// Update retries only while this is 0, so after one successful combined reply the periodic
	/// send stops for the rest of the run.
	/// </summary>
	Int32 SendTimes_PlayerDataAndPlayer = 0; //送信回数、1度だけ送る設定
	Int32 SendTimes_PlayerData = 0; //送信回数、1度だけ送る設定
	Int32 SendTimes_PlayerDataAndPlayerItem = 0; //送信回数、1度だけ送る設定

	/// <summary>
	/// Countdowns in seconds; any value at or below 0 means idle. Each fires once when it crosses
	/// zero.
	/// </summary>
	float playerDataSendTimer = -1f; //速く送る条件
	float playerDataAndPlayerItemSendTimer = -1f; //速く送る条件

	void Awake()
	{
		inst = this;
	}

	void Update()
	{
		// While there is no MID, Update returns here, so the countdowns below pause instead of
		// running down.
		if (GetMIDMana.inst == null)
			return;

		if (!GetMIDMana.inst.IsGet())
			return;

        if (SendTimes_PlayerDataAndPlayer == 0) //0回なら1度送ってみる
        {
            interval_PlayerDataAndPlayer += Time.deltaTime;
            // At most one attempt per 11 seconds of play; the 120-second check inside the send can
            // still skip it.
            if (interval_PlayerDataAndPlayer > 11f)
            {
                interval_PlayerDataAndPlayer = 0;
                Send_PlayerDataAndPlayer();
            }
        }
		if (playerDataSendTimer > 0f) //速報
		{
			playerDataSendTimer -= Time.deltaTime;
			// If the send then returns early, the timer already sits at or below 0, so nothing
			// retries until another OnTimer call arms it.
			if (playerDataSendTimer <= 0f)
				Send_PlayerData();
		}
		if (playerDataAndPlayerItemSendTimer > 0f) //速報
		{
			playerDataAndPlayerItemSendTimer -= Time.deltaTime;
			if (playerDataAndPlayerItemSendTimer <= 0f)
				Send_PlayerDataAndPlayerItem();
		}
	}


	//まとめの方
	void Send_PlayerDataAndPlayer()
	{
		// Example: last success stored at 1000 allows a send only once the clock passes 1120; a
		// stored value of 0 or less means no success yet.
		bool zibun_SendedAvailable = DataVIroIranai.Inst.ServerPlaDataPlaUPDUnixTime <= 0; //自分自身の送信経験がゼロか
		bool zibun_SendedAvailable2 = DataVIroIranai.Inst.ServerPlaDataPlaUPDUnixTime + 120 < GALBETIATime.getNowTime(); //自分の送信が2分以上前か（超えてれば送れる！）

        if (!zibun_SendedAvailable && !zibun_SendedAvailable2) //ゼロでも無いし、超えてもいないなら送信できない
			return;

		if (!GetMIDMana.inst.IsGet())
			return;

		if (reWWW_PlayerDataAndPlayer == null)
			reWWW_PlayerDataAndPlayer = new ReWWW(TTKURL.url_GetPlayerData181AndPlayer181, 0);

		// A request still in flight makes this call a no-op; nothing is queued.
		if (reWWW_PlayerDataAndPlayer.IsNow())
			return;

		Dictionary<string, string> dict = reWWW_PlayerDataAndPlayer.SendDict;
		// Dictionary.Add throws on a duplicate key, so the reused dictionary must be emptied
		// first.
		dict.Clear();
		dict.Add("s_key", "YOUR_PLAYER_KEY");
		dict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
		dict.Add("s_name", "none");
		dict.Add("s_os", SystemData.GetOSStr());
		dict.Add("s_lan", L.getContry() + "");
		dict.Add("s_var", VerasionMana.currentVarInt + "");
		dict.Add("s_fvar", VerasionMana.inst.firstVarInt + "");

		// Two stored times are added and floored: 100.7 + 20.6 gives "121".
		dict.Add("s_PlayTime", Math.Floor(pto15(4) + pto15(5)) + "");
		dict.Add("s_RunTimes", pto15(6) + "");
		dict.Add("s_ResetTimes", pto15(7) + "");
		dict.Add("s_BestFloor", DataVIro81Wrapper.bestFloorOrBestFloorSum + "");
		dict.Add("s_UseCrystal", gei(4) + "");
		dict.Add("s_FreeCrystal", gei(5) + "");
		dict.Add("s_LeftCrystal", DataVIro81Wrapper.crystalBfo25 + "");
		dict.Add("s_BuyCrystal", StaticMana.inst.mainParaMana.getCrystalBuyTimes() + "");
		dict.Add("s_EnemyDead", gei(16) + "");
		dict.Add("s_EnamyMake", gei(18) + "");

		dict.Add("s_ItemTypeSum", times(DataVIro73.inst.itemID) + "");
        dict.Add("s_ItemLVSum", sum(DataVIro73.inst.itemLV) + "");
        dict.Add("s_Item", strArrayCh2(DataVIro73.inst.itemLV) + "");


		reWWW_PlayerDataAndPlayer.POST(Receive_PlayerDataAndPlayer, 2);
	}

	void Receive_PlayerDataAndPlayer(Dictionary<string, string> dict)
	{
		if (dict != null)
 		{
			SendTimes_PlayerDataAndPlayer += 1;

			// Saving the success time lets the 120-second gate hold across restarts.
			DataVIroIranai.Inst.ServerPlaDataPlaUPDUnixTime = GALBETIATime.getNowTime();
			DataVIroIranai.Inst.SAVE();

        	// The combined payload already carries the quick-report fields, so a pending quick
        	// send is dropped.
        	playerDataSendTimer = -1f;
        }
    }



    public static void SendPlayerData_OnTimer()
    {
		inst._SendPlayerData_OnTimer();
    }
	void _SendPlayerData_OnTimer()
	{
        // A player with at least one purchase gets a 25-second delay, others 150; each call
        // overwrites and so restarts the countdown.
        if (StaticMana.inst.mainParaMana.getCrystalBuyTimes() >= 1)
		{
			playerDataSendTimer = 25f + 0f; //プレゼント対策、速報にして1%いかないぐらい。
		}
		else
		{
			playerDataSendTimer = 150f + 0f;
		}
	}

	//速報の方
	void Send_PlayerData()
	{
		if (!GetMIDMana.inst.IsGet())
			return;

        if (reWWW_PlayerData == null)
			reWWW_PlayerData = new ReWWW(TTKURL.url_GetPlayerData181, 0);

		if (reWWW_PlayerData.IsNow())
			return;

        Dictionary<string, string> dict = reWWW_PlayerData.SendDict;
		dict.Clear();
        dict.Add("s_key", "YOUR_PLAYER_KEY");
		dict.Add("s_mid", GetMIDMana.inst.GetMIDStr());

        dict.Add("s_PlayTime", Math.Floor(pto15(4) + pto15(5)) + "");
		dict.Add("s_RunTimes", pto15(6) + "");
		dict.Add("s_ResetTimes", pto15(7) + "");
		dict.Add("s_BestFloor", DataVIro81Wrapper.bestFloorOrBestFloorSum + "");
		dict.Add("s_UseCrystal", gei(4) + "");
		dict.Add("s_FreeCrystal", gei(5) + "");
		dict.Add("s_LeftCrystal", DataVIro81Wrapper.crystalBfo25 + "");
		dict.Add("s_BuyCrystal", StaticMana.inst.mainParaMana.getCrystalBuyTimes() + "");
		dict.Add("s_EnemyDead", gei(16) + "");
		dict.Add("s_EnamyMake", gei(18) + "");

		reWWW_PlayerData.POST(Receive_PlayerData, 2);
	}

    void Receive_PlayerData(Dictionary<string, string> dict)
    {
		if (dict != null)
		{
			SendTimes_PlayerData += 1;

			playerDataSendTimer = -1f;


		}
    }

    public static void SendPlayerDataAndPlayerItem_OnTimer()
    {
		inst._SendPlayerDataAndPlayerItem_OnTimer();
    }
	void _SendPlayerDataAndPlayerItem_OnTimer()
	{
		// Fixed 7-second delay; a repeat call before it fires restarts it.
		playerDataAndPlayerItemSendTimer = 7f;
	}





	//もうひとつの方
	void Send_PlayerDataAndPlayerItem()
	{
		if (!GetMIDMana.inst.IsGet())
			return;

		if (reWWW_PlayerDataAndPlayerItem == null)
			reWWW_PlayerDataAndPlayerItem = new ReWWW(TTKURL.url_GetPlayerData181AndPlayerItem181, 0);

		if (reWWW_PlayerDataAndPlayerItem.IsNow())
			return;

		Dictionary<string, string> dict = reWWW_PlayerDataAndPlayerItem.SendDict;
		dict.Clear();
		dict.Add("s_key", "YOUR_PLAYER_KEY");
		dict.Add("s_mid", GetMIDMana.inst.GetMIDStr());

		dict.Add("s_PlayTime", Math.Floor(pto15(4) + pto15(5)) + "");
		dict.Add("s_RunTimes", pto15(6) + "");
		dict.Add("s_ResetTimes", pto15(7) + "");
		dict.Add("s_BestFloor", DataVIro81Wrapper.bestFloorOrBestFloorSum + "");
		dict.Add("s_UseCrystal", gei(4) + "");
		dict.Add("s_FreeCrystal", gei(5) + "");
		dict.Add("s_LeftCrystal", DataVIro81Wrapper.crystalBfo25 + "");
		dict.Add("s_BuyCrystal", StaticMana.inst.mainParaMana.getCrystalBuyTimes() + "");
		dict.Add("s_EnemyDead", gei(16) + "");
		dict.Add("s_EnamyMake", gei(18) + "");

		dict.Add("s_ItemTypeSum", times(DataVIro73.inst.itemID) + "");
        dict.Add("s_ItemLVSum", sum(DataVIro73.inst.itemLV ) + "");
        dict.Add("s_Item", strArrayCh2(DataVIro73.inst.itemLV ) + "");


		reWWW_PlayerDataAndPlayerItem.POST(Receive_PlayerDataAndPlayerItem, 2);
	}

	void Receive_PlayerDataAndPlayerItem(Dictionary<string, string> dict)
	{
		if (dict != null)
 		{
			SendTimes_PlayerDataAndPlayerItem += 1;

			// Clears the quick-report countdown, dropping any pending quick send.
			playerDataSendTimer = -1f;
		}
	}












//------------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------------
//チョット使いやすいように
	double pto15(int num)
	{
		return DataVIro81.inst.pto15[num];
	}
	double gei(int num)
	{
		return DataVIro81.inst.gei[num];
	}
	/// <summary>
	/// Counts entries of at least 1: [0,3,1,-1] gives 2.
	/// </summary>
	int times(int[] t)
	{
		int answer = 0;
		for(int i=0; i<t.Length; i++)
		{
			if (t[i] >= 1)
			answer += 1;
		}
		return answer;
	}
	/// <summary>
	/// Adds entries from index p on, skipping -1: [2,-1,5] gives 7.
	/// </summary>
	int sum(int[] t, int p = 0)
	{
		int answer = 0;
		for(int i=p; i<t.Length; i++)
		{
			if (t[i] != -1)
			answer += t[i];
		}
		return answer;
	}
	/// <summary>
	/// Lists values up to the last nonzero entry, dropping trailing zeros: [3,0,2,0,0] gives
	/// "[3,0,2]", all zeros gives "[]".
	/// </summary>
	string strArrayCh2(int[] t)
	{
		if (t == null)
			return "nullエラー";
		string answer = "[";
        int t_re = 0;
        for (int i = t.Length - 1; i >= 0; i--)
        {
            if (t[i] != 0)
            {
                t_re = i + 1;
                break;
            }
        }
        for (int i = 0; i < t_re; i++)
        {
            answer = answer + t[i];
            if (t_re > i + 1)
                answer += ",";
        }
        answer += "]";
		return answer;
	}
}
