/*
 * Keeps the player's coin, crystal, play-time and pending-item counts, and pushes every change to
 * the DataVIro save singletons and to the UI. firstInit loads and migrates saved values, Start
 * repairs the coin total and fills the display, and Update advances play time every frame. Item
 * grants queue floors, then open the treasure window. A move to a new dungeon runs SkillReset, a
 * confirmation, an optional ranking window, then start2GameReset, which resets each subsystem,
 * records progress markers in errorCheckStr169 and may post a report.
 */
using System.Collections.Generic;
using DG.Tweening;
using SA.Analytics.Google;
using UnityEngine;
using UnityEngine.Events;

public class MainParameMana : MonoBehaviour
{
    public static readonly string currentVar = "1.8.8";
    /// <summary>
    /// Written into DataVIro81Wrapper.gameResetVarInt on a fresh game and on each dungeon reset,
    /// and included in error reports.
    /// </summary>
    public static readonly int currentVarInt = 188;

    public static readonly int rebyuMinVarInt = 181;

    public MainGame mainC;
    public MainGameUI mainGaUIC;
    public WindowUIMana windowUIMana;
    public KakeraParameMane kakeraParaMana;
    public ParameMane parameMane;
    public SkillTounokakeraGraMan skillTounokakeraGraMane;
    public Save2Mana save2Mana;
    public ShopParameMane shopParameMane;
    public GetTIME getTIMEC;
    public LoginBonusMana loginBonusMana;
    private int crystalBuyTimes;
    private int[] snsTimes;
    private bool tyutoriaruEnd;

    [HideInInspector] public bool parentTimeUpdateOK;
    public TimeRankingMana timeRankingMana;
    public string errorCheckStr169;
    public string errorCheckStr174;
    /// <summary>
    /// Loaded from disk on first use in start2GameReset. Each distinct marker string is reported
    /// only once because of this dictionary.
    /// </summary>
    public Dictionary<string, int> errorCheckCount;
    public bool errorBugHoukokuON;

    public int getCrystalBuyTimes()
    {
        return crystalBuyTimes;
    }

    public int getCurrentVarInt()
    {
        return currentVarInt;
    }

    public void tyutoriaruEndFunc()
    {
        tyutoriaruEnd = true;
    }

    public void firstInit()
    {
        // Each block moves an older standalone save key into its DataVIro7 value and deletes that
        // key. It runs only while the current value is exactly 0, so existing progress is never
        // overwritten.
        if (DataVIro7.inst.coinRuikeiExp.getMonitorData() == 0d)
            if (ES2Sousa.fileCheck("coinRuikei"))
            {
                var tyotonyu = ES2VarIro.LoadDouble(0, "coinRuikei");
                DataVIro7.inst.coinRuikeiExp.set(tyotonyu);
                ES2Sousa.Delete("coinRuikei");
            }
        if (DataVIro7.inst.coinRuikeiSumExp.getMonitorData() == 0d)
            if (ES2Sousa.fileCheck("coinRuikeiSum"))
            {
                var tyotonyu = ES2VarIro.LoadDouble(0, "coinRuikeiSum");
                DataVIro7.inst.coinRuikeiSumExp.set(tyotonyu);
                ES2Sousa.Delete("coinRuikeiSum");
            }
        if (DataVIro7.inst.coinExp.getMonitorData() == 0d)
            if (ES2Sousa.fileCheck("coin"))
            {
                var tyotonyu = ES2VarIro.LoadDouble(0, "coin", true, -999999d);
                DataVIro7.inst.coinExp.set(tyotonyu);
                ES2Sousa.Delete("coin");
            }

        // dataSyori needs shopParameMane, and snsTimes must be loaded before setSNS is called.
        kakeraParaMana.setCrystalValue(DataVIro81Wrapper.crystalBfo25);
        dataSyori();
        // Loaded with 4 elements, which means setSNS accepts sns values 1 to 4.
        snsTimes = ES2Load.LoadIntArray(4, "snsTimes");

        var npf = (int) DataVIro81Wrapper.inst.getPto15(6);

        // A player with a best floor of 1 or less and fewer than 2 coins in total is treated as
        // new, so the reset version is stamped now.
        if (npf <= 1 && DataVIro7.inst.coinRuikeiExp + DataVIro7.inst.coinRuikeiSumExp < 2)
            DataVIro81Wrapper.gameResetVarInt = currentVarInt;
        
        DataVIro81.inst.DelaySAVE();

        var _ = GetMIDMana.inst.GetMID();
    }

    public void dataSyori()
    {
        crystalBuyTimes = 0;
        // Sums the count of each purchase ID times the crystals for that ID. For example, counts
        // [2, 1] with getCrystalTimes returning 10 and 50 give 2*10 + 1*50 = 70.
        for (var i = 0; i < DataVIro13.inst.crystalBuyIDTimes.Length; i++)
            crystalBuyTimes += shopParameMane.getCrystalTimes(i) * DataVIro13.inst.crystalBuyIDTimes[i];
    }

    // Use this for initialization
    private void Start()
    {
        // A coin total at or below the -99999 marker is replaced with five times the coin value of
        // the best floor.
        if (DataVIro7.inst.coinExp.isMyBig(-99999) <= 0)
            DataVIro7.inst.coinExp.set(
                mainC.enemyFloorMana.getCoin(DataVIro81Wrapper.bestFloor, 0, false) * 5d);

        mainGaUIC.setCoin(DataVIro7.inst.coinExp);
        mainGaUIC.setCrystalValue(DataVIro81Wrapper.crystalBfo25);
    }

    private void Update()
    {
        DataVIro81Wrapper.playTime += Time.deltaTime;

        // The login bonus runs only after tyutoriaruEndFunc has been called, but play time counts
        // from the first frame.
        if (!tyutoriaruEnd) return;
        loginBonusMana.UPD();
    }

    /// <summary>
    /// Returns the time elapsed since the last stored launch time, then stores the current time in
    /// slot 9 for the next launch. For example, a saved 1000 and a current 4600 give 3600.
    /// </summary>
    public double getParentTimeSa(double netStartTime)
    {
        var saveTime = DataVIro81Wrapper.inst.getPto15(9);

        parentTimeUpdateOK = true; //起動してすぐに落ちた時用に最終起動時間を保存する為のフラグ


        // -1 in slot 9 means no value has been stored there yet, so the older "saveTime" key is
        // read once and then deleted.
        if (saveTime == -1)
        {
            saveTime = ES2Load.LoadDouble(0, "saveTime");
            ES2Load.Delete("saveTime");
        }

        var nowTime = GetTIME.inst.GetMaxNowTime_NetOrDvice();
        var sa = nowTime - saveTime;
        // A saved time of 0 means nothing has been recorded, so no elapsed time is credited.
        if (saveTime == 0) sa = 0;


        if (netStartTime > 0)
        {
            var netSa = nowTime - netStartTime;
            // If the current time differs from netStartTime by 9000 or more in either direction,
            // the two clocks disagree and the elapsed time is set to 0.
            if (netSa <= -9000 || netSa >= 9000)
                sa = 0;
        }


        DataVIro81Wrapper.inst.setPto15Save(9, nowTime);
        return sa;
    }

    public int getKidouTimes()
    {
        return DataVIro81Wrapper.kidouTimes;
    }

    public void addCoinP(double t)
    {
        // Positive infinity is capped at double.MaxValue, and negative infinity is ignored, so the
        // coin total never becomes infinite.
        if (double.IsInfinity(t))
        {
            if (double.IsPositiveInfinity(t))
                t = double.MaxValue;
            else
                return;
        }

        DataVIro7.inst.coinExp.plu(t);

        // Only gains add to the lifetime total, so negative amounts lower the current coins alone.
        if (t > 0)
            DataVIro7.inst.coinRuikeiExp.plu(t);


        mainGaUIC.setCoin(DataVIro7.inst.coinExp);
    }

    public void addCoinP(BigDoubleGALBETIA t)
    {
        DataVIro7.inst.coinExp.plu(t);


        if (t > 0)
            DataVIro7.inst.coinRuikeiExp.plu(t);

        mainGaUIC.setCoin(DataVIro7.inst.coinExp);
    }

    public void reduceCoinP(BigDoubleGALBETIA t)
    {
        DataVIro7.inst.coinExp.mainasu(t);
        mainGaUIC.setCoin(DataVIro7.inst.coinExp);
    }

    public bool coinIsUP(double t)
    {
        return DataVIro7.inst.coinExp.isMyBig(t) >= 0;
    }

    public bool coinIsUP(BigDoubleGALBETIA t)
    {
        return DataVIro7.inst.coinExp.isMyBig(t) >= 0;
    }

    //ブロンズボックス
    public void setNotGetGlodItem()
    {
        mainGaUIC.leftTopButtonUIMana.BoxGoldLV1_ONOFFCheck();
    }

    /// <summary>
    /// Each floor is queued as an unclaimed item. When kuest_mahouRanpu is false, floors that were
    /// accepted also update the best drop floor. The stored count is then synced and a save is
    /// scheduled 0.3 seconds later.
    /// </summary>
    public void setNotGetItem(int[] floor, bool kuest_mahouRanpu, bool bfoSaveOn)
    {
        var len = floor.Length;
        for (var i = 0; i < len; i++)
        {
            var t = floor[i];
            var isSet = ItemFuncExtends.inst.setFloor_NotGetItem(t);
            //宝箱
            if (isSet && kuest_mahouRanpu == false)
                mainC.enemyFloorMana.setBestDropGetFloor(t);
        }


        DataVIro81Wrapper.notGetItemTimes = ItemFuncExtends.inst.getNotGetItemTimes();

        DataVIro81.inst.DelaySAVE(0.3f);
        mainGaUIC.leftTopButtonUIMana.BoxRed_ONOFFCheck();
    }

    public ItemParame getOnGetItem()
    {
        if (ItemFuncExtends.inst.getNotGetItemTimes() == 0)
            return null;


        // Takes one queued floor and clears it. -1 means no floor was available, so the count is
        // still synced and saved but null is returned.
        var floor = ItemFuncExtends.inst.getFloor_And_Set0_NotGetItem();
        ItemParame t = null;
        if (floor != -1)
        {
            var item = kakeraParaMana.LVUPITEM_GetItemFromFloorLevel(floor, true);
            if (item == null) return null;

            t = item;
            windowUIMana.onTakarabakoWindow(item, skillTounokakeraGraMane.item[item.itemID]);
        }

        DataVIro81Wrapper.notGetItemTimes = ItemFuncExtends.inst.getNotGetItemTimes();


        DataVIro81.inst.DelaySAVE(0.3f);

        return t;
    }

    public void getGoldItem(int itemID, int getTimes)
    {
        ItemParame item = null;

        // getTimes - 1 items are granted without a window, then one more with the window. For
        // example, 3 gives two silent grants and one shown. A value of 0 or 1 still grants exactly
        // one.
        for (var i = 0; i < getTimes - 1; i++)
            kakeraParaMana.LVUPITEM_GetItemFromItemID(itemID, false, true);

        item = kakeraParaMana.LVUPITEM_GetItemFromItemID(itemID, true);

        if (item != null) windowUIMana.onTakarabakoWindow(item, skillTounokakeraGraMane.item[item.itemID]);
    }

    public void getItem46FromShop(int itemTimes)
    {
        ItemParame item = null;

        for (var i = 0; i < itemTimes - 1; i++)
            kakeraParaMana.LVUPITEM_GetItemFromItemID(46, false, true);

        item = kakeraParaMana.LVUPITEM_GetItemFromItemID(46, true);

        if (item != null)
        {
            var itemLvMax = (int) DataVIro81Wrapper.inst.getPto15(11);
            // Slot 11 keeps the highest level of item 46 reached, and is saved straight away on
            // this path.
            if (item.lv > itemLvMax)
                DataVIro81Wrapper.inst.setPto15Save(11, item.lv);

            windowUIMana.onTakarabakoWindow(item, skillTounokakeraGraMane.item[item.itemID]);
        }
    }

    public void getItem46FromStore_Success(int itemTimes, UnityAction lastIAPFunc)
    {
        ItemParame item = null;

        for (var i = 0; i < itemTimes - 1; i++)
            kakeraParaMana.LVUPITEM_GetItemFromItemID(46, false, true);

        item = kakeraParaMana.LVUPITEM_GetItemFromItemID(46, true);

        if (item != null)
        {
            var itemLvMax = (int) DataVIro81Wrapper.inst.getPto15(11);
            // Slot 11 is updated without a save of its own. Slot 12, which holds the running count
            // of item 46 bought, is then written through setPto15Save, and a negative stored count
            // is first treated as 0.
            if (item.lv > itemLvMax)
                DataVIro81Wrapper.inst.setPto15notSave(11, item.lv);


            var itemTimesMono = (int) DataVIro81Wrapper.inst.getPto15(12);
            if (itemTimesMono < 0) itemTimesMono = 0;
            itemTimesMono += itemTimes;
            DataVIro81Wrapper.inst.setPto15Save(12, itemTimesMono);


            // The purchase callback runs first, and the treasure window and sound follow 0.1
            // seconds later.
            lastIAPFunc();
            DOVirtual.DelayedCall(0.1f, () =>
            {
                windowUIMana.onTakarabakoWindow(item, skillTounokakeraGraMane.item[item.itemID]);
                AudioMana.FBuyOnSE();
            });
        }
    }

    public void GetBoxRed_SiteiTimes(int times)
    {
        if (times <= 0) return;

        var bosuFloors = new int[times];
        for (var i = 0; i < bosuFloors.Length; i++)
        {
            // Picks a floor below the best floor minus 50, rounds it down to a multiple of 5,
            // clamps it to 110..990, then subtracts 1. For example, 237 becomes 235 and then 234,
            // so each result falls between 109 and 989.
            var target = Random.Range(110, DataVIro81Wrapper.bestFloorOrBestFloorSum - 50);
            target = target - target % 5;
            if (target < 110) target = 110;
            if (target > 990) target = 990;
            target--;
            bosuFloors[i] = target;
        }

        // Passing kuest_mahouRanpu as true keeps these random floors from changing the best drop
        // floor.
        setNotGetItem(bosuFloors, true, true);
    }

    //黄金ボックス
    public void GetBoxGoldLV2()
    {
        // Packs the floor and a random 0..998 into one number. For example, floor 250 with 42
        // gives 250042.
        var bosu = DataVIro81Wrapper.bestFloorOrBestFloorSum * 1000 + Random.Range(0, 999);
        DataVIro73.inst.boxGoldLV2Stack.Add(bosu);
        DataVIro73.inst.SAVEFAST_boxGoldLV2Stack();

        mainC.mainGameUIC.leftTopButtonUIMana.BoxGoldLV2_ONOFFCheck();
    }

    public void addCrP(int t, int storeID = -1, string orderID_iosReceipt = "")
    {
        DataVIro81Wrapper.crystalBfo25 += t;

        // Spending outside a store purchase (storeID -1) adds the spent amount to useCrystal and
        // sends player data. For example, t = -30 adds 30 to useCrystal.
        if (t < 0)
            if (storeID == -1)
            {
                DataVIro81Wrapper.useCrystal -= t;
                ServerPlayer181.SendPlayerData_OnTimer();
            }

        mainGaUIC.setCrystalValue(DataVIro81Wrapper.crystalBfo25);

        save2Mana.dddStartFunc();

        if (storeID == -1)
        {
            // Every non-store change is counted here, spending included, so t = -30 also lowers
            // notBuyGetCrystal by 30.
            DataVIro81Wrapper.notBuyGetCrystal += t;
        }

        DataVIro81.inst.SAVE();
    }

    public bool isCrUP(int t)
    {
        return DataVIro81Wrapper.crystalBfo25 >= t;
    }

    public string getInfoTitle()
    {
        var result = string.Empty;
        result += L.g("現在") + "\n";
        result += "　" + L.g("コイン") + "\n";
        result += "　" + L.g("プレイ時間") + "\n";
        result += "　" + L.g("最上階") + "\n";
        result += "　" + "+" + L.g("攻撃力") + "\n";
        result += "\n";
        result += L.g("累積") + "\n";
        result += "　" + L.g("コイン") + "\n";
        result += "　" + L.g("プレイ時間") + "\n";
        result += "　" + L.g("勇者召喚数") + "\n";
        result += "　" + L.g("最上階") + "\n";
        result += "　" + L.g("獲得アイテム") + "\n";
        result += "　" + L.g("別世界") + "\n";
        return result;
    }

    public string getInfoData()
    {
        var super = kakeraParaMana.GetDataFromIID(002);
        var snh = kakeraParaMana.GetDataFromIID(030);
        var maoh = kakeraParaMana.GetDataFromIID(032);
        var rank = kakeraParaMana.GetDataFromIID(046);
        var hpt = kakeraParaMana.getPara48_49_50_tubo(48);
        // The bonuses from items 2, 30, 32 and 46 are added together, then multiplied by the
        // item-48 bonus. For example, 10% from item 2 with a value of 20 for item 48 gives 1.1 *
        // 1.2 * 100 - 100 = 32%.
        var per = (1 + super.para * 0.01f + snh.para * 0.01f + maoh.para * 0.01f + rank.para2 * 0.01f) *
                  (1 + hpt * 0.01f) * 100 - 100;
        var pers = L.Tani(per);

        var npf = DataVIro81Wrapper.bestFloor;

        var result = string.Empty;
        // This blank line sits opposite the first header in getInfoTitle. The two blank lines
        // further down match the empty line and the second header.
        result += "\n";

        result += L.Tani(DataVIro7.inst.coinExp) + "\n";
        result += GALBETIATime.timeStringFromSec((int) DataVIro81Wrapper.playTime) + "\n";
        result += npf + "\n";
        result += pers + "%\n";
        result += "\n";
        result += "\n";
        result += L.Tani(DataVIro7.inst.coinRuikeiExp + DataVIro7.inst.coinRuikeiSumExp) + "\n";
        result += GALBETIATime.timeStringFromSec((int) (DataVIro81Wrapper.playTime + DataVIro81Wrapper.playTimeSum)) +
                  "\n";

        result += L.Tani(DataVIro81Wrapper.heroMakeSum) + "\n";
        // Shows whichever is higher: the current best floor or the summed best floor.
        result += (npf <= DataVIro81Wrapper.bestFloorSum ? DataVIro81Wrapper.bestFloorSum : npf) + "\n";
        result += ItemFuncExtends.inst.getItemIDTypeSum() + "\n";

        result += DataVIro81Wrapper.resetTimes + "\n";

        return result;
    }

    public void setSNS(int sns)
    {
        // Callers pass a 1-based index, and it is shifted here to index the array.
        sns--;
        snsTimes[sns]++;
        ES2Load.Save(snsTimes, "snsTimes");
    }

    public int getPlayTime()
    {
        return (int) (DataVIro81Wrapper.playTime + DataVIro81Wrapper.playTimeSum);
    }

    private void gameReset()
    {
        // The reset coin amount comes from parameter 36, rounded down. Lifetime coins and play
        // time are moved into their summed totals before the current counters are zeroed.
        DataVIro7.inst.coinExp.set(System.Math.Floor(kakeraParaMana.getPara(36, 0)));
        mainGaUIC.setCoin(DataVIro7.inst.coinExp);

        //coinRuikeiの合算作業
        DataVIro7.inst.coinRuikeiSumExp.plu(DataVIro7.inst.coinRuikeiExp);
        DataVIro7.inst.coinRuikeiExp.set(0);


        DataVIro81Wrapper.playTimeSum += DataVIro81Wrapper.playTime;
        DataVIro81Wrapper.playTime = 0;
        DataVIro81Wrapper.resetTimes++;

        DataVIro81Wrapper.gameResetVarInt = currentVarInt;
    }

    public void SkillReset()
    {
        Debug.Log("skillReset");

        var appUPD = UNM_AppUpd_AppNew_Mess.inst.CheckAppUPD();
        // The confirmation is shown only when CheckAppUPD returns false.
        if (!appUPD)
        {
            var mess = L.g("装備アイテムとクリスタルを引き継ぎ");
            var window = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("新しいダンジョンに移動する"), mess,
                L.gTMP("はい"), L.gTMP("閉じる"), SkillResetOK, null);
            window.SetWH(570f, 430f);
            window.SetTextAutoMax(24f);
        }
    }

    private void SkillResetOK()
    {
        skill1Reset_Ranking();
    }

    private void skill1Reset_Ranking()
    {
        // When cheating is detected and the debug flag does not disable the check, only the
        // animation and coin reset run and the method returns early. With the flag set, it logs
        // and continues with the full reset.
        if (kakeraParaMana.GetCheckCheat())
        {
            if (DebugMana.inst.isDebugDisabledCheat == true)
            {
                GALBETIALog.red("チートしてる");
            }
            else
            {
                AudioMana.inst.gameReset();
                mainC.gameCameraC.resetAnime.StartResetAnime();
                DataVIro7.inst.coinExp.set(System.Math.Floor(kakeraParaMana.getPara(36, 0)));
                mainGaUIC.setCoin(DataVIro7.inst.coinExp);
                return;
            }
        }

        // The first reset goes straight to start2GameReset. Later resets offer the timed battle,
        // and both of its answers also end in start2GameReset.
        if (DataVIro81Wrapper.resetTimes == 0)
        {
            start2GameReset();
        }
        else
        {
            var bfo = DataVIro81Wrapper.bestFloorOrBestFloorSum;
            var window = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(
                L.g("新しいダンジョンに移動する"),
                L.g("時間制限バトルに参加しますか") + "\n" + L.g("170階以上必要です"),
                L.gTMP("はい"),
                L.gTMP("いいえ"),
                start2RankingSelect,
                start2GameReset);
            // Below floor 170 the yes button is disabled and dimmed, which leaves only the plain
            // reset.
            if (bfo < 170)
            {
                window.button1.interactable = false;
                window.button1.image.setColorA(0.3f);
            }
        }
    }

    private void start2RankingSelect()
    {
        Debug.Log("startRankingSelect");
        // The ranking window receives start2GameReset as its continuation.
        timeRankingMana.openRankingWindow_newDungeon(start2GameReset);
    }

    public void setErrorBugHoukokuServer(int t)
    {
        if (t == 1) errorBugHoukokuON = true;
    }

    private void start2GameReset()
    {
        Debug.Log("startGameReset");
        var result = false;

        // The thread pause is lifted after the try block whether or not the reset succeeds.
        ThreedSyori.inst.threadPause = true;
        windowUIMana.houtiCoinWindowKyouseiClose();
        mainC.gameCameraC.resetAnime.StartResetAnime();
        mainC.gameCameraC.resetAnime.girudoBousi_startAnime();
        mainC.gameCameraC.resetAnime.mahouRanpu_startAnime();
        // gameReset runs before the subsystem resets so that the summed coin and time totals are
        // saved along with them.
        gameReset();

        // A marker is appended after each stage, so the string shows how far the reset got before
        // any exception. It is compared below with two fixed sequences.
        errorCheckStr169 = "Y";
        try
        {
            parameMane.gameReset();
            mainC.myMana.gameReset();
            mainC.enemyFloorMana.gameReset();
            mainC.zikkouSkillManeC.gameReset();
            mainC.gameReset();

            errorCheckStr169 += "X";

            parameMane.myLvUpItem25_47Senyou();
            mainC.mainGameUIC.gameReset();
            AudioMana.inst.gameReset();
            My.gameReset();

            errorCheckStr169 += "W";

            mainC.allSave();

            errorCheckStr169 += "V";

            DataVIro13.inst.SAVE();

            errorCheckStr169 += "U";
            ItemListSave();
            errorCheckStr169 += "1";

            SA.Analytics.Google.Manager.Client.SendEventHit("GamePlay", "NewDungeon", string.Empty,
                DataVIro81Wrapper.resetTimes, false);
            errorCheckStr169 += "2";

            // result is true only when every step above completes. Any exception is swallowed,
            // which leaves it false.
            result = true;

            errorCheckStr169 += "T";
        }
        catch
        {
        }

        if (result)
        {
            // Backup copies are written only after a complete reset.
            DataVIro7.inst.BackUpSAVE();
            DataVIro73.inst.BackUpSAVE();
            DataVIro81.inst.BackUpSAVE();
        }

        ThreedSyori.inst.threadPause = false;

        // A report is sent only when the server enabled reporting through
        // setErrorBugHoukokuServer(1) and the markers match neither expected sequence.
        if (errorBugHoukokuON &&
            errorCheckStr169 != "Ye1234ef1fg1g2g3g412345abcdef678g5hhiiXJabciJl1lnnWk123kVU12T" &&
            errorCheckStr169 != "Ye1234ef1fg1g2g3g412345abcdef678g5hhiiXJabcdefghiJl1lnnWk123kVU12T"
        )
        {
            if (errorCheckCount == null)
                errorCheckCount = ES2Load.LoadDict<string, int>("irana/errorCheck169dict");
            if (errorCheckCount == null)
                errorCheckCount = new Dictionary<string, int>();

            // A string that is already recorded stops the method here, so each distinct sequence
            // is reported only once.
            if (errorCheckCount.ContainsKey(errorCheckStr169)) return;
            else errorCheckCount.Add(errorCheckStr169, 1);

            try
            {
                ES2Load.Save(errorCheckCount, "irana/errorCheck169dict");
            }
            catch
            {
            }


            var platformID = 0;
            // 0 means another platform, 1 iOS and 2 Android. The subject uses "A" for anything
            // other than 1.
            if (Application.platform == RuntimePlatform.IPhonePlayer) platformID = 1;
            else if (Application.platform == RuntimePlatform.Android) platformID = 2;

            var itemGetCount = 0;
            // Counts the item slots that hold an ID of 0 or more.
            for (var i = 0; i < DataVIro73.inst.itemID.Length; i++)
                if (DataVIro73.inst.itemID[i] >= 0)
                    itemGetCount++;

            // L.getContry() indexes this array, so it must return a value from 0 to 6.
            var countryStr = new[] {"ja", "en", "zh-CN", "zh-TW", "ko", "sp", "id"};

            var sub =
                $"勇者の塔リセットバグ,{errorCheckStr169.Length}:{(platformID == 1 ? "I" : "A")},{mainC.mainParaMana.getCurrentVarInt()},{countryStr[L.getContry()]},{itemGetCount}";

            var msg = string.Empty;

            msg += "ID : " + PlayerIDMana.GetID() + "\n";
            msg += "MID: " + GetMIDMana.inst.GetMID() + "\n";
            msg += "BID: " + Application.identifier + "\n";
            msg += "OS : " + platformID + "," + (platformID == 1 ? "iOS" : "Android") + "\n";
            msg += "L  : " + L.getContry() + "," + countryStr[L.getContry()] + "\n";
            msg += "RL : " + Application.systemLanguage + "\n";
            msg +=
                "V  : " + mainC.mainParaMana.getCurrentVarInt() + " First" + VerasionMana.inst.firstVarInt + " MAX" +
                VerasionMana.inst.maxVarInt + "\n";
            msg += "DM : [" + SystemInfo.deviceModel + "][" + SystemInfo.operatingSystem + "]\n";

            msg += "FK : " + DataVIro81Wrapper.inst.getPto15(12) + "\n";
            msg += "CBF: " + DataVIro81Wrapper.bestFloor + "\n";
            msg += "SBF: " + DataVIro81Wrapper.bestFloorSum + "\n";
            msg += "Ite: " + itemGetCount + "\n";
            if (platformID == 2)
            {
                msg += "API: " + SystemData.GetAndroidAPI() + "\n";
                msg += "FRE: " + SystemData.GetAkiryouryouMB() + "MB\n";
            }

            msg += "\n" + errorCheckStr169;
            msg += "\n" + errorCheckStr174;

            // Marks reports from a reset that threw an exception.
            if (!result)
                msg += "\nError";

            WWWMana.inst.tempDict.Clear();
            WWWMana.inst.tempDict.Add("s_key", "YOUR_SEND_KEY");
            WWWMana.inst.tempDict.Add("subject", sub);
            WWWMana.inst.tempDict.Add("message", msg);
            WWWMana.inst.tempDict.Add("mid", GetMIDMana.inst.GetMID() + string.Empty);
            WWWMana.inst.tempDict.Add("s_time", GALBETIATime.getNowTime() + string.Empty);
            WWWMana.inst.POST(null, TTKURL.url_SendMail, WWWMana.inst.tempDict);
        }
    }


    public void ItemListSave()
    {
        // Does nothing if the store object or the item list is missing.
        var iri = DataVIroIranai.Inst;
        if (iri == null) return;
        if (DataVIro73.inst.itemID == null) return;

        iri.ZukanItemIDList = DataVIro73.inst.itemID.DeepCopy();
        if (iri.ZukanResetTimes_ItemLV == null)
            iri.ZukanResetTimes_ItemLV = new Dictionary<int, string>();

        // Dictionary.Add throws on a duplicate key. gameReset increments resetTimes first, so each
        // reset uses a new key, and a repeated call for the same count would throw inside
        // start2GameReset's try block.
        iri.ZukanResetTimes_ItemLV.Add(DataVIro81Wrapper.resetTimes, DataVIro73.inst.itemLV.ChengeTA_String());
        iri.SAVE();
    }
}
