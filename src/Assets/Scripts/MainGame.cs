/*
 * Central game behaviour: Awake publishes the instance through the static inst. UPD is not a Unity
 * message and must be called each frame; it starts the managers once 0.2 s have passed, saves
 * periodically, turns taps into hero spawns and counts down to the blue box. Every save path
 * funnels through allSave, which is throttled by allSaveTimer and skipped after a long idle. The
 * idle-coin bonus uses two network-time callbacks. kidouBounus_skillTimeCheck computes coins from
 * time away and either pays them or stores them in DataVIro81.inst.kidouBonusCoin, and
 * KidouBounsFromButton pays the stored amount later.
 */
using UnityEngine;
using DG.Tweening;

public class MainGame : MonoBehaviour
{


    [HideInInspector]
    public bool gameStartOn = false;
    /// <summary>
    /// Accumulates frame time until gameStart fires.
    /// </summary>
    private float gameStartTime = 0;

    public static MainGame inst;
    public MyManager myMana;
    public EnemyFloorManager enemyFloorMana;
    public WindowUIMana windowUIMana;
    public ParameMane parameMane;
    public HeroGraMane heroGraMane;
    public EnemyGraMane enemyGraMane;
    public MainParameMana mainParaMana;
    public KuesutoMana kuestMana;

    public Save2Mana save2Mana;

    public Camera gameCamera;
    public GameCamera gameCameraC;
    public Effect effectC;

    public ZikkouSkillManager zikkouSkillManeC;
    public RectTransform mainUIRT;
    public MainGameUI mainGameUIC;

    public TopFloorLogo topFloorLogo;

    [HideInInspector]
    public bool pouse = false;

    [HideInInspector]
    public int item26HeroDouziSyoukan = 0;


    public KumoTakarabako kumoTakarabakoC;

    /// <summary>
    /// dougaBounus counts seconds toward the blue box; localDougaTimes counts boxes started this
    /// session and shapes the next interval.
    /// </summary>
    float dougaBounus = 0f;
    float dougaBounusMax;
    int localDougaTimes = 0;
    /// <summary>
    /// Saving is refused while this is above 0. UPD decrements it every frame, and allSave resets
    /// it to 1.8 s after each save.
    /// </summary>
    float allSaveTimer = 4; // 自動でセーブ用タイマー

    /// <summary>
    /// notTouchTime is seconds since the last tap; notTouchSaveTime is seconds since the last tap
    /// or periodic save.
    /// </summary>
    float notTouchTime = 0;
    float notTouchSaveTime = 0;

    [HideInInspector]
    public bool mouseDown;
    // Use this for initialization
    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        allSaveTimer = 5;

    }

    /// <summary>
    /// Runs once, from UPD. Kakera parameters start first, then the floor, hero and skill managers
    /// and the window UI. gameStartOn is set before the UI's gameStart2, and the idle bonus check
    /// and the 5 s save hold come last.
    /// </summary>
    void gameStart()
    {

        this.myMana.kakeraParaMana.gameStart();

        this.enemyFloorMana.gameStart();
        this.myMana.gameStart();
        this. zikkouSkillManeC.gameStart();

        this.windowUIMana.gameStart();

        this.gameStartOn=true;
        this.mainGameUIC.gameStart2();


        this.getDougaAdStartTime();
        this.kidouBounus_skillTimeCheck();
        this.allSaveTimer = 5;
    }

    public void updateItem()
    {

        // The level of parameter 26 becomes the number of extra heroes per tap.
        this.item26HeroDouziSyoukan = (int)this.parameMane.kakeraParaMana.getPara(26, 0);


    }
    public  void OnApplicationQuit()
    {

        // pouse stays true after quit, unlike the other save hooks, which reset it.
        this.pouse = true;
        allSave();

    }


    void OnApplicationPause(bool pauseStatus)
    {

        // Going to the background saves (subject to allSave's guards) and notifies GetTIME.
        // Returning re-runs the idle bonus check so that time spent away is counted.
        if (pauseStatus)
        {
            this.pouse = true;
            allSave();
            pouse = false;

            //アプリがバックグラウンドへ移行したとき
            if (GetTIME.inst != null)
            {
                GetTIME.inst.GetAppPause();
            }

        }
        else
        {
            //アプリがバックグラウンドから復帰したとき
            this.pouse = false;


            kidouBounus_skillTimeCheck();

        }

    }


    void OnApplicationFocus(bool focusStatus)
    {

        if (focusStatus)
        {
            this.pouse = false;
        }
        else
        {
            this.pouse = true;
            allSave();
            pouse = false;

        }

    }

    void OnDestroy()
    {

        this.pouse = true;
        allSave();
        pouse = false;
    }
    void OnDisable()
    {

        this.pouse = true;
        allSave();
        pouse = false;
    }
    void onPause()
    {

        this.pouse = true;
        allSave();
        pouse = false;
    }


    void kidouBounus_skillTimeCheck()
    {
        // The button stays hidden until the time callback decides whether it should show.
        mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
        this.mainParaMana.getTIMEC.StartFunc(kidouBounus_skillTimeCheck_OnNetTime);


    }

    public void kidouBounusSetFloor(int floor)
    {
        // Below floor 6 any stored idle coin is discarded and the button is hidden.
        if(floor<6)
        {
            DataVIro81.inst.kidouBonusCoin.set(0);
            mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
        }
    }
    //func1
    void kidouBounus_skillTimeCheck_OnNetTime(int mode, double realTime)
    {

        // timesa is divided by 3600 below, so it is read as seconds away; skill recovery receives
        // the same value first.
        var timesa = this.mainParaMana.getParentTimeSa(realTime);
        this.zikkouSkillManeC.kidouziParentTimeSkillKaihuku(timesa);

        var timesak = timesa / 60 / 60;
        // 0.033 h is about 2 minutes; shorter absences give no new coin.
        if (timesak > 0.033)
        {

            float mcoinup = 1 + this.parameMane.kakeraParaMana.getPara(24, 0) * 0.01f;//秘伝書

            // Hours past 10 count half, then a 16 h cap applies: 12 h → 11, 22 h → 16, 40 h → 16.
            if (timesak > 10)
            {
                timesak = timesak * 0.5f + 5f;
            }

            if (timesak > 16)
            {
                timesak = 16;
            }

            var mcoin = this.enemyFloorMana.getCoin(DataVIro81Wrapper.bestFloor, 0);
            mcoin.kakeru(0.99);

            mcoin.plu(1 + this.parameMane.omomitukiSumLV());

            // The time factor is 6*(0.08+hours): 2 h gives 12.48 and 16 h gives 96.48. The flat
            // bestFloor*10 amount is added last.
            mcoin.kakeru(6f * (0.08 + timesak));
            mcoin.kakeru(mcoinup);
            mcoin.plu(DataVIro81Wrapper.bestFloor * 10f);


            bool saveOn = false;
            // Mode 1 pays at once and clears the store. Otherwise the amount replaces the stored
            // one only if it is larger, with the current time written to GEI slot 21 and then
            // saved.
            if (mode == 1)
            {
                windowUIMana.houtiCoinKakutokuWindow(mcoin);
                DataVIro81.inst.kidouBonusCoin.set(0);
            }
            else
            {

                if (DataVIro81.inst.kidouBonusCoin < mcoin)
                {
                    DataVIro81.inst.kidouBonusCoin.set(mcoin);

                    double nowt = GALBETIATime.getNowTime();

                    DataVIro81Wrapper.inst.setGEI_NotSave(21, nowt);
                    saveOn = true;
                }
            }


            if (saveOn)
                DataVIro81.inst.SAVE();


        }



        // The button shows only with a positive stored amount, no time ranking in progress and
        // GetTIME.IsOKLastTime() true.
        if (DataVIro81.inst.kidouBonusCoin > 0 && this.mainParaMana.timeRankingMana.getPlayNowTimeRanking() == false && GetTIME.inst.IsOKLastTime())
        {
            mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_ON();

        }
        else
        {
            mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
        }

    }


    public void KidouBounsFromButton()
    {

        this.mainParaMana.getTIMEC.StartFunc(kidouBonusFromButton_OnNetTime);

    }
    //func1
    void kidouBonusFromButton_OnNetTime(int mode, double realTime)
    {

        if (mode == 1)
        {
            // Pays the stored coin only when slot 21's time is less than the fetched time plus 120
            // s and IsOKLastTime() holds. Otherwise it opens a zero-coin window with an extra
            // message. The stored coin is cleared in both cases.
            double savetime = DataVIro81Wrapper.inst.getGEI(21);
            if (savetime < realTime + 2 * 60 && GetTIME.inst.IsOKLastTime())
            {
                windowUIMana.houtiCoinKakutokuWindow(DataVIro81.inst.kidouBonusCoin);
            }
            else
            {
                windowUIMana.houtiCoinKakutokuWindow(new BigDoubleGALBETIA(0), "\n\n"+L.g("正しい時間"));
            }
            DataVIro81.inst.kidouBonusCoin.set(0);



        }
        else
        {
            // Without a time, the coin is kept and the button restored so the player can retry.
            windowUIMana.notNetWarning(true, false);

            mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_ON();
        }


    }

    public void gameReset()//DataVIroMana
    {

        // The "i" markers bracket the reset in errorCheckStr169, just as allSave's
        // "k","1","2","3","k" markers trace how far a save got.
        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169+"i";
        DataVIro81.inst.kidouBonusCoin.set(0);
        mainGameUIC.leftTopButtonUIMana.HoutiKidouBonus_OFF();
        // -1 lets the next allSave run at once, and UPD keeps decrementing it.
        allSaveTimer = -1;
        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169 + "i";

    }

    public void allSaveFromMenuCloseFunc()
    {
        // Below -10 means at least 11.8 s after a save (the 1.8 s hold plus 10 s), so closing
        // menus cannot save more often than that.
        if (allSaveTimer < -10)
        {
            this.allSave();
        }

    }
    public void allSave()
    {
        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169 + "k";
        // After 1320 s (22 minutes) without a tap, no save happens at all until the next tap.
        if (notTouchTime >= 60 * 22)
        {
            return;
        }

        // Throttle: at most one save per 1.8 s.
        if (allSaveTimer > 0)
        {
            return;
        }


        // Managers write their state before the two stores' SAVE calls, DataVIro7 first and then
        // DataVIro81.
        myMana.saveFromAllSaveFunc();
        zikkouSkillManeC.skillDataSyori();

        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169 + "1";
        this.gameCameraC.saveAllSaveFunc();

        this.kuestMana.saveAllSaveFunc();


        // Slot 9 is written only while parentTimeUpdateOK is set.
        if(this.mainParaMana.parentTimeUpdateOK)
            DataVIro81Wrapper.inst.setPto15notSave(9,GetTIME.inst.GetMaxNowTime_NetOrDvice());

        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169 + "2";

        DataVIro7.inst.SAVE();
        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169 + "3";
        DataVIro81.inst.SAVE();

        allSaveTimer = 1.8f;
        this.mainParaMana.errorCheckStr169 = this.mainParaMana.errorCheckStr169 + "k";
    }

    void getDougaAdStartTime()
    {
        // First interval of the session: 540–660 s if getKidouTimes() is 1 or less, otherwise
        // 120–180 s. It gains 36 s past a floor sum of 200 and another 18 s past 500.
        if (localDougaTimes == 0)
        {
            if (this.mainParaMana.getKidouTimes() <= 1)
            {
                dougaBounusMax = UnityEngine.Random.Range(60f * 9, 60f * 11);
            }
            else
            {
                dougaBounusMax = UnityEngine.Random.Range(60f * 2, 60f * 3);
            }

            if(DataVIro81Wrapper.bestFloorSum>200)
            {
                dougaBounusMax += 36f;
            }
            if (DataVIro81Wrapper.bestFloorSum >500)
            {
                dougaBounusMax += 18f;
            }

        }
        else
        {

            // Later intervals grow with n = localDougaTimes, ranging from (4.2+n)*60 to
            // (5.4+1.5n)*60+0.6n² seconds. Random extras are added past floor sums of 180 and 300,
            // then the value is scaled down for n from 1 to 5. E.g. n=1 gives 312–414.6 s, and
            // ×0.62 gives about 193–257 s.
            dougaBounusMax = UnityEngine.Random.Range
                ((4.2f + localDougaTimes * 1f) * 60f, (5.4f + localDougaTimes * 1.5f) * 60f
                + localDougaTimes * localDougaTimes * 0.6f);


            if (DataVIro81Wrapper.bestFloorSum > 180)
            {
                dougaBounusMax += UnityEngine.Random.Range(0f, 0.5f) * 60f;
            }
            if (DataVIro81Wrapper.bestFloorSum > 300)
            {
                dougaBounusMax += UnityEngine.Random.Range(0f, 1f) * 60f;
            }



            if (localDougaTimes == 1)
            {
                dougaBounusMax *= 0.62f;
            }else if (localDougaTimes == 2)
            {
                dougaBounusMax *= 0.74f;
            }
            else if (localDougaTimes == 3)
            {
                dougaBounusMax *= 0.7f;
            }
            else if (localDougaTimes == 4)
            {
                dougaBounusMax *= 0.84f;
            }
            else if (localDougaTimes == 5)
            {
                dougaBounusMax *= 0.92f;
            }

        }

        // Every interval is then scaled by 1.14 and gets 15–25 s more; the n=1 case above becomes
        // about 235–318 s before the floor extras.
        dougaBounusMax *= 1.14f;

        dougaBounusMax += 15 + UnityEngine.Random.Range(0f, 1f) * 10;

    }






    public void UPD()
    {

        float delta = Time.deltaTime;
        // Counts down even before the game starts, so part of the 5 s hold set in Start is already
        // used up.
        allSaveTimer -= delta;


        // The first 0.2 s only accumulate time; gameStart then fires once.
        if (gameStartOn == false)
        {
            this.gameStartTime += delta;
            if (this.gameStartTime > 0.2f)
            {
                this.gameStart();
            }

            return;
        }

        notTouchSaveTime += delta;

        // Saves once 60 s pass without a tap, then every 60 s while no tap comes, each time
        // subject to allSave's guards.
        if (notTouchSaveTime >= 60)
        {

            allSave();
            notTouchSaveTime = 0;
        }
        notTouchTime += delta;


        bool t = Input.GetMouseButtonDown(0); //画面とか押したとき

        if(t)
        {
            notTouchSaveTime = 0;
            notTouchTime = 0;
        }

        // With this debug flag, taps and the blue box timer are skipped, but saving and idle
        // tracking above still run.
        if (DebugMana.inst.isDebugDisabledSyutugen)
            return;

        Vector3 mPos = Input.mousePosition;



        // Taps count only inside the play band from bottomUIKyoukai and when MainTuchCheck reports
        // a game touch not on a skill button. A release anywhere clears mouseDown.
        if ((bottomUIKyoukai(mPos)) && MainTuchCheck.inst.IsGameTouch() && !MainTuchCheck.inst.IsSkillButtonTouch())
        {
            if (t)
            {
                mouseDown = true;
                // Depth 10 is used for the spawn point; only points with x between -170 and 170
                // and y above 0 spawn.
                mPos.z = 10.0f;

                mPos = gameCamera.ScreenToWorldPoint(mPos);


                if (mPos.x > -170 && mPos.x < 170 && mPos.y > 0)
                {

                    // One hero plus one more per level of item26HeroDouziSyoukan, up to 3; level 2
                    // gives 3 calls.
                    myMana.makeMy(mPos);
                    if (item26HeroDouziSyoukan >= 1)
                    {
                        myMana.makeMy(mPos);
                    }
                    if (item26HeroDouziSyoukan >= 2)
                    {
                        myMana.makeMy(mPos);
                    }

                    if (item26HeroDouziSyoukan >= 3)
                    {
                        myMana.makeMy(mPos);
                    }

                }
                // The box receives the converted point even when it lies outside the spawn area.
                if (kumoTakarabakoC.on)
                {
                    kumoTakarabakoC.setMpos(mPos);
                }



            }
            else
            if (Input.GetMouseButtonUp(0))
            {
                mouseDown = false;

            }

        }
        else
        if (Input.GetMouseButtonUp(0))
        {

            mouseDown = false;

        }






        ///動画ボーナス時間作り
        ///

        AdUtils.log("this.kumoTakarabakoC.on:" + this.kumoTakarabakoC.on.ToString());
        // The timer runs only while no box is on, so time with an open box does not count. The
        // threshold compared is the value read from AdUtils.getBonusIntenal() each frame.
        if (!kumoTakarabakoC.on)
        {


            dougaBounus +=delta;
            dougaBounusMax = AdUtils.getBonusIntenal();
            AdUtils.log("dougaBounus:"+ dougaBounus);
            AdUtils.log("dougaBounusMax:" + dougaBounusMax);
            if (dougaBounus>dougaBounusMax)
            {


                // After a box starts, the count restarts from 0 and the next interval is computed
                // with the raised localDougaTimes.
                dougaBounus = 0;
                localDougaTimes++;
                this.getDougaAdStartTime();

                kumoTakarabakoC.startBlueBox();



            }






        }



    }







    /// <summary>
    /// True when the tap is in the play area: false below a bottom margin, true above the list band
    /// or whenever the list is hidden. Bounds scale with 1260 divided by the UI height; at height
    /// 1260 the scale is 1, giving 21 and 361 world units above the bottom of the view.
    /// </summary>
    bool bottomUIKyoukai(Vector3 mPos)
    {
        mPos.z = 1.0f;
        mPos = gameCamera.ScreenToWorldPoint(mPos);

        float baseH = 1260f;
        float local = baseH / mainUIRT.sizeDelta.y;
        float btm = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        float size1 = 21f * (local * 3.524f - 2.524f) + btm;
        if (size1 > mPos.y)
        {
            return false;
        }
        float size2 = 361f * (local * 1.14f - (0.14f)) + btm;

        if (size2 < mPos.y || mainGameUIC.mainList.activeInHierarchy == false)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Covers the band itself: true between the bottom margin and the list top (inclusive), whether
    /// or not the list is shown.
    /// </summary>
    public bool bottomUIKyoukai_List(Vector3 mPos)
    {
        mPos.z = 1.0f;
        mPos = gameCamera.ScreenToWorldPoint(mPos);

        float baseH = 1260f;
        float local = baseH / mainUIRT.sizeDelta.y;
        float btm = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        float size1 = 21f * (local * 3.524f - 2.524f) + btm;
        if (size1 > mPos.y)
        {
            return false;
        }
        float size2 = 361f * (local * 1.14f - (0.14f)) + btm;

        if (size2 >= mPos.y)
        {
            return true;
        }

        return false;
    }





}
