/*
 * Turns server rank replies into league changes and chooses which rank request to make when the
 * reward list or select window opens. The reward list first checks connection and clock. It then
 * asks for last results if isResOK says they are due, or re-asks when the last-run day is current
 * and 180 s have passed. Otherwise it only refreshes ranks. The four-argument reply handler
 * applies a day's results once: it updates the best rank, lowers the league for skipped days,
 * moves it by rank, then saves and shows the result.
 */
using UnityEngine;

public class TimeRankingResultMana : MonoBehaviour {

    public TimeRankingMana mana;

    /// <summary>
    /// Set on every rank reply and used for the 180 s gap before re-requesting.
    /// </summary>
    double lastRankUPDATE;

    //ランキングリストを開く時に 既に通信している時は接続しない
    public void open_housyuList_rankUpdate(int mode, double unixTime) {
        if (mode == 0) {
            mana.openMaintenanceWindow(0);
        } else if (GALBETIATime.CheckRightTime(GALBETIATime.getNowTime(), unixTime)) {
            mana.openMaintenanceWindow(2);
        } else {

            int dayID = TRankTool.getDayID(unixTime);
            if (mana.isResOK(dayID)) {
                Debug.Log("open_housyuList_rankUpdate-getRank_LastDayID1");
                //DayIDが更新されたので通信を行います
                mana.timeRankingNetworkMana.getRank_LastDayID_startWWW();
            } else if (dayID == mana.lastEndBattleDayID && 180 <= GALBETIAMath.adsSa(GALBETIATime.getNowTime(), lastRankUPDATE)) {
                Debug.Log("open_housyuList_rankUpdate-getRank_LastDayID2");
                //既に前の日のDayIDで終了していたらもう一回リザルト系はもらわない
                mana.timeRankingNetworkMana.getRank_LastDayID_startWWW();
            } else {
                Debug.Log("open_housyuList_rankUpdate");
                mana.timeRankingNetworkMana.reRankUpdate();
                AllLoadingScreen.inst.off();
            }
        }
    }

    /// <summary>
    /// Sends a request only when results are due, and only then raises the loading screen.
    /// </summary>
    public void open_selectWindow(double unixTime) {
        int dayID = TRankTool.getDayID(unixTime);
        if (mana.isResOK(dayID)) {
            AllLoadingScreen.inst.on();
            //DayIDが更新されたので通信を行います
            mana.timeRankingNetworkMana.getRank_LastDayID_startWWW();
        }
    }

    //ネットワークから返ってくるものがない
    public void rankUPDATE_GetResult () {
        lastRankUPDATE = GALBETIATime.getNowTime();
        AllLoadingScreen.inst.off();
    }

    public void rankUPDATE_GetResult (int dayID, int sendZumiFloor, int sumPlayer, int rank ) {

        lastRankUPDATE = GALBETIATime.getNowTime();
        AllLoadingScreen.inst.off();
        // Applies a day once: after resDayID is set to dayID below, isResOK is false for that day.
        if (mana.isResOK(dayID)) {
            mana.timeRankingNetworkMana.sendZumiFloor = -1;

            //最初の順位がbestだったら…
            int zyuni = TRankTool.getZyuni(rank, sumPlayer);
            // A best of 0 means none; otherwise an equal or lower rank value replaces it, together
            // with its floor.
            if (mana.best10Rank == 0 || zyuni <= mana.best10Rank) {
                mana.best10Rank = zyuni;
                mana.best10Floor = sendZumiFloor;
            }

            int myLeagueFirst = mana.myLeague;

            //最後に何もしてない日数が2,3,4日以上だったらリーグをさげる
            string movestr = string.Empty;
            // Days since results were last taken. Example: resDayID 100 and dayID 103 give 3, so
            // league A (3) drops two steps to C (1). A gap of 2 drops one step, and 4 or more
            // drops three, clamped at D. A league already at D skips this.
            int movestrType = dayID - mana.resDayID;
            if (movestrType >= 2 && myLeagueFirst != 0) {
                if (movestrType == 2) {
                    myLeagueFirst--;
                } else if (movestrType == 3) {
                    myLeagueFirst -= 2;
                } else {
                    myLeagueFirst -= 3;
                }
                if (myLeagueFirst < 0) {
                    myLeagueFirst = 0;
                }
                movestr = " → " + mana.leagueStr[myLeagueFirst];
            }

            //自分に合わせてリーグの状態を変化させる

            int saveMae = myLeagueFirst;

            // A rank value of 30 or less moves up one, 70 or more moves down one, then the result
            // is clamped to 0..3. Continuing the example, a value of 20 takes C to B, and leag
            // reads A → C → B.
            if (zyuni <= 30) {
                myLeagueFirst++;
            } else if (zyuni >= 70) {
                myLeagueFirst--;
            }


            if (myLeagueFirst > 3) {
                myLeagueFirst = 3;
            } else if (myLeagueFirst < 0) {
                myLeagueFirst = 0;
            }


            //解説に表示する用のリーグアップストリング
            string leagueAU = string.Empty;
            // The second arrow is added when rank moved the league or when there was no decay, so
            // an unchanged league still reads like C → C.
            if (saveMae != myLeagueFirst || movestr == string.Empty) {
                leagueAU = " → " + mana.leagueStr[myLeagueFirst];
            }

            string leag = mana.leagueStr[mana.myLeague] + movestr + leagueAU;

            mana.myLeague = myLeagueFirst;

            // Recording the day closes isResOK for it, and today's best floor restarts from 0.
            mana.resDayID = dayID;
            mana.todayBestFloor = 0;
            mana.save();

            // The label always reads 10 minutes, whichever limit was played.
            string Stime = L.g("制限時間") + ":" + 10 + L.g("分");
            SelectOneWindow_HousyuKakutokuWindow.inst.openTimeRankingRes(Stime, sendZumiFloor, zyuni, leag);
            //襲撃ボタンのリーグアップマーク、選択ボタンのリーグアップマークの表示非表示を切り替える
            mana.housyuWindow.visiUPD();
            mana.selectWindow.visiUPD();
        }
    }
}
