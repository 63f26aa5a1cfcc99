/*
 * Sends the floor reached in a time-limited battle to the ranking server, or asks for the rank of
 * the last battle day, and passes the returned rank data to the reward window and the result
 * manager. Both start methods fill the shared WWWMana.inst.tempDict and POST it with a callback.
 * The callbacks parse the reply into sendZumiFloor, sumPlayer, rank and getDayID. They then
 * schedule rankUpdate after a random 2–3.5 second delay. sendZumiFloor also acts as the "reply
 * received" guard: rankUpdate and reRankUpdate do nothing while it is 0 or below.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeRankingNetworkMana : MonoBehaviour {


    public TimeRankingMana mana;

    //参加人数
    int sumPlayer = -1;

    //順位
    int rank = -1;
    
    //送信ずみのフロア
    public int sendZumiFloor = -1;

    //データを取ってきた日
    int getDayID = -1;

    public bool sendTimeingNetField;

	//フロアデータ送信処理を開始
    public void sendFloor_startWWW(int floor) {
        // sendZumiFloor is set only from the server reply, so this check skips floors the server
        // has already confirmed.
        if(floor != sendZumiFloor){
        //新データを作成
	    Debug.Log("時間制限バトル終了 送信処理開始");
            // Without a member ID no request is built, and the maintenance window opens with code
            // 1.
            if(!GetMIDMana.inst.IsGet()) {
                mana.openMaintenanceWindow(1);
            } else {
                // The dictionary is shared, so it is cleared first; otherwise keys from an earlier
                // request would remain and Add would throw on a duplicate key.
                WWWMana.inst.tempDict.Clear();
                //APIキー
                WWWMana.inst.tempDict.Add("s_key", "YOUR_RANKING_API_KEY");
                WWWMana.inst.tempDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
                WWWMana.inst.tempDict.Add("s_floor", floor + string.Empty);
                WWWMana.inst.tempDict.Add("s_league", mana.myLeague + string.Empty);
                WWWMana.inst.tempDict.Add("s_playMode", 1 + string.Empty);


                //送信処理開始の準備
                WWWMana.inst.POST(receiveSendFloor, TTKURL.url_aws + TTKURL.url_TiRaSendFl, WWWMana.inst.tempDict, 0);

                //送信がないから期待ランキングの更新処理を入れてやらないと・・・
                mana.housyuWindow.rankUpdate_fast(floor);
            }
        }
    }

    //送信結果を受け取る
    void receiveSendFloor(Dictionary<string, string> data)
    {
        // The Count == 0 case is checked after the null case, so an empty reply is never treated
        // as a lost connection.
        if(data == null) {//ネット接続がない場合
            mana.openMaintenanceWindow(0);
            // Only the no-connection case sets this flag. The old-version and success cases clear
            // it, and a reply without sendFloor leaves it unchanged.
            sendTimeingNetField = true;
        } else if (data.Count == 0) {//アンドロイドバージョンが古い場合
            mana.openMaintenanceWindow(1);
            sendTimeingNetField = false;//2回も送らない
        } else if (data.ContainsKey("sendFloor")) {//sendFloorは必ずあってOK
            sendTimeingNetField = false;
            Debug.Log("時間制限バトル終了 データ受信");
            // Only sendFloor is checked for presence. A missing GetSum, GetRank or time key, or a
            // non-integer value, throws here.
            sendZumiFloor = int.Parse(data["sendFloor"]);
            sumPlayer = int.Parse(data["GetSum"]);
            rank = int.Parse(data["GetRank"]);
            getDayID = TRankTool.getDayID(data["time"]);
            // Killing the pending call means replies that arrive close together trigger a single
            // rankUpdate.
            if (dlayTween != null)
            {
                dlayTween.Kill();
            }
            dlayTween = DG.Tweening.DOVirtual.DelayedCall(UnityEngine.Random.Range(2f, 3.5f), rankUpdate);
            ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer();
        }

    }

    //順位を更新する処理をリザルトと共に行う
    public void rankUpdate()
    {
        //中止された時と送信結果が返ってこないと始まらない
        if (sendZumiFloor <= 0) return;
        Debug.Log("ランクアップデート");
        // The placing shown comes from TRankTool combining the raw rank with the player count.
        int zyuni = TRankTool.getZyuni(rank, sumPlayer);
        mana.housyuWindow.rankUpdate_fromNet(sendZumiFloor, zyuni);
        // Unlike reRankUpdate, this also passes the day ID and raw counts to the result manager.
        mana.timeRankingResultMana.rankUPDATE_GetResult(getDayID, sendZumiFloor, sumPlayer, rank);
    }

    /// <summary>
    /// Redraws only the reward window from the cached values; it makes no request and does not
    /// touch the result manager.
    /// </summary>
    public void reRankUpdate(){
        //中止された時と送信結果が返ってこないと始まらない
        if (sendZumiFloor <= 0) return;
        int zyuni = TRankTool.getZyuni(rank, sumPlayer);
        mana.housyuWindow.rankUpdate_fromNet(sendZumiFloor, zyuni);
    }

    //最後に行った日DayIDから順位を取得する
    public void getRank_LastDayID_startWWW() {
        Debug.Log("最後にバトルしたDayIDから順位だけ取得　送信処理開始:DayID:" + mana.lastEndBattleDayID);
        if(!GetMIDMana.inst.IsGet()) {
            mana.openMaintenanceWindow(1);
        } else {
            WWWMana.inst.tempDict.Clear();
            //APIキー
            WWWMana.inst.tempDict.Add("s_key", "YOUR_RANKING_API_KEY");
            WWWMana.inst.tempDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
            WWWMana.inst.tempDict.Add("s_dayID", mana.lastEndBattleDayID + string.Empty);
            WWWMana.inst.tempDict.Add("s_league", mana.myLeague + string.Empty);
            WWWMana.inst.tempDict.Add("s_playMode", 1 + string.Empty);

            //送信処理開始の準備
            WWWMana.inst.POST(receiveGetRank_LastDayID, TTKURL.url_aws +TTKURL.url_TiRaGetZyuni, WWWMana.inst.tempDict, 0);
            // Passes -1 because no floor is known until the reply arrives.
            mana.housyuWindow.rankUpdate_fast(-1);
        }
    }

    /// <summary>
    /// Holds the one pending delayed rankUpdate, shared by both reply handlers.
    /// </summary>
    public DG.Tweening.Tween dlayTween;

    void receiveGetRank_LastDayID(Dictionary<string, string> data)
    {
        if (data == null) {//ネット接続がない場合
            mana.openMaintenanceWindow(0);
        } else if (data.Count == 0) {//アンドロイドバージョンが古い場合
            mana.openMaintenanceWindow(1);
        } else if (data.ContainsKey("GetScore")) {
            Debug.Log("最後にバトルしたDayIDから順位だけ取得　データ受信");
            // Here the reply's score is stored as the floor, so rankUpdate's guard and display
            // treat it the same way.
            sendZumiFloor = int.Parse(data["GetScore"]);
            sumPlayer = int.Parse(data["GetSum"]);
            rank = int.Parse(data["GetRank"]);
            getDayID = TRankTool.getDayID(data["time"]);
            if (dlayTween != null) {
                dlayTween.Kill();
            }
            dlayTween = DG.Tweening.DOVirtual.DelayedCall(UnityEngine.Random.Range(2f, 3.5f), rankUpdate);
        } else {
            Debug.Log("getRank_LastDayIDデータなし");
            // The parameterless overload is called when the server returned data but no record for
            // that day.
            mana.timeRankingResultMana.rankUPDATE_GetResult();
            //結果的にデータはなかったというだけの通信を行ったら中止をしないと・・・
        }

    }

}
