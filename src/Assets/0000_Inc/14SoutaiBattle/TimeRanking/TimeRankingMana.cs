/*
 * Runs the daily time-limited battle. It loads its day markers and league in Start and saves them
 * under tag 98. Before the select window opens, it checks the connection, the device clock and a
 * blocked window around each UTC day boundary. Once the server accepts, it starts a 600 or 1200
 * second run. Update counts that time down, ends the run when it runs out, and voids the run if
 * the day ID changes mid-run. A finished run sets lastEndBattleDayID and resOkDayID, and isResOK
 * reads these to decide when TimeRankingResultMana may apply results.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

//時間ランキングの全パラメータ座管理

public class TimeRankingMana : MonoBehaviour {

    public TimeRankingNetworkMana timeRankingNetworkMana;
    public TimeRankingResultMana timeRankingResultMana;
    /// <summary>
    /// Indexed by myLeague, so myLeague must stay within 0..3; TimeRankingResultMana clamps it
    /// there.
    /// </summary>
    public string[] leagueStr = new string[] { "D", "C", "B", "A" };

    //最後にこのゲームで記録したバトルの最上階
    public int todayBestFloor;

    //最後にバトルを行った日のDayID
    public int startBattleDayID;

    //最後に行った日のDayID
    public int lastEndBattleDayID;

    //最後に結果を受け取った日のDayID
    public int resDayID;

    //結果を受け取ってOKな日付
    public int resOkDayID;

    //自分の現在のリーグ状態　0:D 1:C 2:B 3:A
    public int myLeague;

    /// <summary>
    /// Best rank value and its floor, with 0 meaning none; Start clears both when rankingStartVar
    /// is 0.
    /// </summary>
    public int best10Rank;
    public int best10Floor;

    //パラメータの変動を確認する・・・
    public int rankingStartVar;

    //1日2回以上の参加の時に動画が入っているかどうか
    public int nextMovieComp;

    /// <summary>
    /// Builds the label by replacing the "[0]" token with the letter for myLeague.
    /// </summary>
    public string getLeaguStr() {
        return L.g("[0]リーグ").Replace("[0]", leagueStr[myLeague]);
    }

    //DayIDを受け取れるかどうか
    public bool isResOK(int dayID) {
        // True only when a run has ended, dayID is after that run's day, results were not yet
        // taken for dayID, and resOkDayID has been reached. Example: a run ends on day 100 with
        // resOkDayID 101. On day 101 with resDayID 99 this is true; once resDayID becomes 101 it
        // is false for the rest of that day.
        return (lastEndBattleDayID != 0 && //1回もバトルしていない
            lastEndBattleDayID < dayID && //次の日じゃない
            resOkDayID != 0 && //1回もバトルしていない
            resDayID != dayID &&
            resOkDayID <= dayID);
    }

    /// <summary>
    /// Key names must match those read in Start, including resDayID stored under "notResDayID".
    /// </summary>
    public void save()
    {

        ES2VarIro.SaveTag(todayBestFloor, 98, "todayBestFloor");
        ES2VarIro.SaveTag(startBattleDayID, 98, "startBattleDayID");
        ES2VarIro.SaveTag(lastEndBattleDayID, 98, "lastEndBattleDayID");
        ES2VarIro.SaveTag(resDayID, 98, "notResDayID");
        ES2VarIro.SaveTag(resOkDayID, 98, "resOkDayID");
        ES2VarIro.SaveTag(myLeague, 98, "myLeague");
        ES2VarIro.SaveTag(best10Rank, 98, "best10Rank");
        ES2VarIro.SaveTag(best10Floor, 98, "best10Floor");
        ES2VarIro.SaveTag(nextMovieComp, 98, "nextMovieComp");
        ES2VarIro.SaveTag(rankingStartVar, 98, "rankingStartVar");
    }

    // Use this for initialization
    void Start () {
        todayBestFloor = ES2VarIro.LoadIntTag(0, 98, "todayBestFloor");
        startBattleDayID = ES2VarIro.LoadIntTag(0, 98, "startBattleDayID");
        lastEndBattleDayID = ES2VarIro.LoadIntTag(0, 98, "lastEndBattleDayID");
        resDayID = ES2VarIro.LoadIntTag(0, 98, "notResDayID");
        resOkDayID = ES2VarIro.LoadIntTag(0, 98, "resOkDayID");
        myLeague = ES2VarIro.LoadIntTag(0, 98, "myLeague");
        best10Rank = ES2VarIro.LoadIntTag(0, 98, "best10Rank");
        best10Floor = ES2VarIro.LoadIntTag(0, 98, "best10Floor");
        nextMovieComp = ES2VarIro.LoadIntTag(0, 98, "nextMovieComp");
        rankingStartVar = ES2VarIro.LoadIntTag(0, 98, "rankingStartVar");
        // Zero means no run has ever been started, so any loaded best rank and floor are dropped.
        if (rankingStartVar == 0) {
            best10Rank = 0;
            best10Floor = 0;
        }
    }

    public bool getPlayNowTimeRanking() {
        return timeRankingON;
    }

    //時間制限中かどうか
    bool timeRankingON;

    //現在の制限時間
    float playTime;

    //制限時間
    float playTimeMax;

    //時間制限の種類
    int type;

    public Text timeDisplayText;

    //最後に表示した時間(秒)
    int parentTimeDisuplayTextNum;

    void Update()
    {
        // Time advances only while the game has started, is not paused and is not waiting for a
        // quest to begin, so pauses do not use up the limit.
        if (timeRankingON) {
            if (!MainGame.inst.gameStartOn || MainGame.inst.pouse) {
                return;
            }
            if (MainGame.inst.kuestMana.kuestuStartMati) {
                return;
            }
            playTime += Time.deltaTime;
            float nokori = playTimeMax - playTime;
            if (nokori <= 0) {
                endTimeRanking();
            } else {
                // The cast truncates, so 9.7 s left shows 9. The text and the day check below run
                // only when this whole second changes.
                int nokoriSecond = (int)nokori;
                if (parentTimeDisuplayTextNum != nokoriSecond) {
                    timeDisplayText.text = nokoriSecond + "秒";
                    parentTimeDisuplayTextNum = nokoriSecond;
                    // If the current day ID no longer matches the day the run started, the run is
                    // voided and no floor is saved or sent.
                    int dateID = TRankTool.getDayID(GALBETIATime.getNowTime());
                    if(dateID != startBattleDayID)
                    {
                        mukouTimeRanking();
                    }
                }
            }
        }
    }

    //メンテナンス中、起動中にメンテというクソ仕様がったらこうだ。
    public void openMaintenanceWindow(int type)
    {
        // Any type other than 0, 1 or 2 leaves the message empty.
        string str = string.Empty;
        if (type == 0)
        {
            str = L.g("インターネットに接続して");
        }
        else if (type == 1)
        {
            str = L.g("メンテナンス中です。");
        }
        else if (type == 2)
        {
            str = L.g("端末の時刻が正しくない");
        }
        OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), str, L.gTMP("閉じる"), null);
        AllLoadingScreen.inst.off();
        // Closes both windows, then closeSelect runs and clears any pending close callback.
        selectWindow.gameObject.SetActive(false);
        housyuWindow.gameObject.SetActive(false);
        closeSelect();
    }

    public TimeRankingWindow_housyu housyuWindow;

    /// <summary>
    /// Waits 1.2–2.0 s with the loading screen up, then fetches the time.
    /// open_housyuList_rankUpdate then checks connection and clock and picks the rank request.
    /// </summary>
    public void BUTTON_housyuWindow() {
        AudioMana.ok();
        AllLoadingScreen.inst.on();
        housyuWindow.openWindow();
        //ネットワークを使って順位を取得する。
        TRankTool.delay(1.2f + UnityEngine.Random.value * 0.8f, () => {
            //順位取得をしてメンテ確認
            MainGame.inst.mainParaMana.getTIMEC.StartFunc(timeRankingResultMana.open_housyuList_rankUpdate);
        });
        MainGameUI.CloseBotMainListWindow();
    }

    public TimeRankingWindow_select selectWindow;

    UnityAction windowCloseFunc;

    public void BUTTON_selectWindow() {
        openRankingWindow_newDungeon(null);
    }

    /// <summary>
    /// The stored callback runs once when the flow ends without a run or when the select window
    /// closes.
    /// </summary>
    public void openRankingWindow_newDungeon(UnityAction windowCloseFunc) {
        this.windowCloseFunc = windowCloseFunc;
        //1日2回以上目での参加かどうか
        int dateDayID = TRankTool.getDayID(GALBETIATime.getNowTime());//今日のDayID i < unixTime + UTC + 12:00 < i + 1;
        // A second entry on the day a run last ended needs a rewarded video unless one was already
        // watched. A new run resets nextMovieComp to 0.
        if (dateDayID == lastEndBattleDayID && nextMovieComp == 0) {
            CommonPopWindow window = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("時間制限バトル"), L.g("1日に2回以上参加") + "\n" + L.g("動画広告を見ることで解除"), L.g("動画を見る"), L.gTMP("いいえ"), movieStart, notStart);
            window.SetWH(580, 420);
        } else {
            openRankingWindow_moveiEnd();
        }
    }

    void movieStart() {
        AllLoadingScreen.inst.on();
        MovieReward_GALBETIAMana.Show(null, null, movieStartEndCollBack, movieStartEndCollBack_NoComp);
    }

    /// <summary>
    /// Saving here keeps the unlock across a restart until the next run starts.
    /// </summary>
    void movieStartEndCollBack() {
        nextMovieComp = 1;
        save();
        AllLoadingScreen.inst.off();
        openRankingWindow_moveiEnd();
    }
    void movieStartEndCollBack_NoComp() {
        AllLoadingScreen.inst.off();
        notStart();
    }



    void openRankingWindow_moveiEnd() {
        AllLoadingScreen.inst.on();
        // Random wait of 0.6–1.4 s, cut to 0.06–0.14 s when a run already ended today.
        float wait = 0.6f + UnityEngine.Random.value * 0.8f;
        if (TRankTool.getDayID(GALBETIATime.getNowTime()) == lastEndBattleDayID) {
            wait *= 0.1f;
        }
        TRankTool.delay(wait, () => {
            //順位取得をしてメンテ確認
            MainGame.inst.mainParaMana.getTIMEC.StartFunc(receiveOpenRankingWindow_newDungeon);
        });
    }

    /// <summary>
    /// mode 0 counts as no connection and offers a retry that restarts the flow with the same
    /// callback. Otherwise time is the fetched Unix time, and a true result from CheckRightTime
    /// shows the clock warning.
    /// </summary>
    void receiveOpenRankingWindow_newDungeon(int mode, double time) {
        AllLoadingScreen.inst.off();
        if (mode == 0) {
            OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("時間制限バトル"), L.g("インターネットに接続して") + "\n" + L.g("時間制限バトルに参加しますか"), L.gTMP("はい"), L.gTMP("閉じる"), () => { openRankingWindow_newDungeon(windowCloseFunc); }, notStart);
        }
        else if (GALBETIATime.CheckRightTime(GALBETIATime.getNowTime(), time)) {
            OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), L.g("端末の時刻が正しくない"), L.gTMP("はい"), notStart);
        } else {

            // Starts of the UTC day containing time and of the next day, in seconds.
            double nowDayStartTime = time - (time % 86400);
            double nextDayStartTime = (time - (time % 86400)) + 86400;
            System.TimeSpan utcOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
            // Entry is blocked from 1800 s before to 300 s after a day boundary. Example: with
            // nextDayStartTime D, a time of D-600 falls between D-1800 and D+300, so that span is
            // shown in local time.
            double checkEnd = nextDayStartTime + 300;
            double checkStart = nextDayStartTime - 1800;

            if (checkEnd > time && time > checkStart) {
                System.DateTime dataeEnd = GALBETIATime.FromUnixTime(checkEnd).Add(utcOffset);
                System.DateTime dataeStart = GALBETIATime.FromUnixTime(checkStart).Add(utcOffset);
                OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), L.g("以下の時間は参加できません") + "\n" + dataeStart.ToString("HH:mm:ss") + " - " + dataeEnd.ToString("HH:mm:ss"), L.gTMP("はい"), notStart);
            } else {

                // The same window around the current day's start catches times just after
                // midnight, such as nowDayStartTime+100.
                checkEnd = nowDayStartTime + 300;
                checkStart = nowDayStartTime - 1800;

                if (checkEnd > time && time > checkStart) {
                    System.DateTime dataeEnd = GALBETIATime.FromUnixTime(checkEnd).Add(utcOffset);
                    System.DateTime dataeStart = GALBETIATime.FromUnixTime(checkStart).Add(utcOffset);
                    OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), L.g("以下の時間は参加できません") + "\n" + dataeStart.ToString("HH:mm:ss") + " - " + dataeEnd.ToString("HH:mm:ss"), L.gTMP("はい"), notStart);
                } else {

                    // open_selectWindow also requests results if they are due for this day.
                    selectWindow.Open();
                    timeRankingResultMana.open_selectWindow(time);
                }
            }
        }
    }

    /// <summary>
    /// type sets the limit in receiveStartPlay: 0 gives 600 s, 1 gives 1200 s.
    /// </summary>
    public void timeRankingStartPlay(int type) {
        this.type = type;
        AllLoadingScreen.inst.on();
        WWWMana.inst.tempDict.Clear();
        //APIキー
        WWWMana.inst.tempDict.Add("s_key", "YOUR_START_API_KEY");
        
        //送信処理開始の準備
        WWWMana.inst.POST(receiveStartPlay, TTKURL.url_aws+ TTKURL.url_TiRaCurrentData, WWWMana.inst.tempDict, 0);
    }

    void receiveStartPlay(Dictionary<string, string> dict)
    {
        AllLoadingScreen.inst.off();
        // A null reply is treated as no connection.
        if (dict == null)
        {
            Debug.Log("時間制限バトル:ネットに接続してください");
            openMaintenanceWindow(0);
        }
        else
        {
            // A reply containing "date" counts as accepted; the start day comes from its "time"
            // value.
            if (dict.ContainsKey("date"))
            {
                double tempNowTime = TRankTool.getUnixTime(dict["time"]);
                int tempNowDayID = TRankTool.getDayID(tempNowTime);
                Debug.Log("時間制限バトル開始:" + tempNowTime + ":" + tempNowDayID);
                nextMovieComp = 0;
                //セーブ項目ののセーブ
                startBattleDayID = tempNowDayID;
                rankingStartVar = MainParameMana.currentVarInt;
                // Results become collectable from the day after the start day, as isResOK checks.
                resOkDayID = tempNowDayID + 1;
                save();
                if (type == 0) {
                    playTimeMax = 600f;
                } else if (type == 1) {
                    playTimeMax = 1200f;
                }
                // The timer text stays blank until Update writes the first whole second.
                timeDisplayText.transform.parent.gameObject.SetActive(true);
                timeDisplayText.text = string.Empty;
                playTime = 0;
                timeRankingON = true;
                closeSelect();
            }
            else
            {
                Debug.Log("時間制限バトル:現在参加できません");
                openMaintenanceWindow(1);

            }
        }
    }





    /// <summary>
    /// 制限時間終了時のセーブ処理
    /// </summary>
    void endTimeRanking()
    {
        //制限時間セットは終了
        timeRankingON = false;
        timeDisplayText.text = "<size=25>"+L.g("終了")+ "</size>\n<size=22>" + DataVIro81Wrapper.bestFloor + "</size>";

        // Only a floor above today's best is sent and recorded. Only then do lastEndBattleDayID
        // and resOkDayID move to the start day and the day after.
        if (DataVIro81Wrapper.bestFloor > todayBestFloor) {
            todayBestFloor = DataVIro81Wrapper.bestFloor;
            //非同期でやる
            timeRankingNetworkMana.sendFloor_startWWW(todayBestFloor);
            lastEndBattleDayID = startBattleDayID;
            resOkDayID = startBattleDayID + 1;
            save();
        }
        Debug.Log("バトル終了時の最上階:" + DataVIro81Wrapper.bestFloor);
    }

    /// <summary>
    /// Stops the timer and shows the invalid label; nothing is saved or sent.
    /// </summary>
    void mukouTimeRanking() {
        //制限時間セットは終了
        timeRankingON = false;

        timeDisplayText.text = L.g("無効");
    }


    /// <summary>
    /// Runs the pending close callback at most once, then clears it.
    /// </summary>
    public void notStart()
    {
        if(windowCloseFunc != null)
        {
            windowCloseFunc.Invoke();
        }
        windowCloseFunc = null;
    }

    public void closeSelect() {
        if(windowCloseFunc != null) {
            windowCloseFunc.Invoke();
        }
        windowCloseFunc = null;
        selectWindow.gameObject.SetActive(false);
    }
}
