/*
 * Manages the game's pop-up windows and a shared backdrop object (wallBackObj) shown behind some
 * of them. A public opener usually closes the bottom main list and the quest window first. It then
 * either builds a CommonPopWindow through OverloadWindowMana or starts a dedicated window
 * component, and the close handlers grant rewards or lower the backdrop counter. Every
 * wallBackObjOn needs a matching wallBackObjClosePointRemove, and Update also hides the backdrop
 * every 1.5 seconds once no backdrop-using window is active. Each pop-up reference is stored with
 * its randID so later calls can tell whether that same pop-up is still showing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
public class WindowUIMana : MonoBehaviour
{
    public OptionMana optionMana;
    public MyManager myMana;
    public MainParameMana mainParaMana;
    public MainGameUI mainGaUIC;
    public AdsMana adsMana;
    public SnsFunc snsFuncC;

    /// <summary>
    /// Adds up frame time and is reset each time it reaches 1.5 seconds.
    /// </summary>
    private float wallBackCheckTime;
    public GameObject wallBackObj;
    /// <summary>
    /// Counts open requests for the backdrop; wallBackObjClosePointRemove never lets it stay below
    /// zero.
    /// </summary>
    int wallBackObjClosePoint;

    public ItemGetWindow takarabakoWindow;
    /// <summary>
    /// In-memory count of takarabakoWindow closes; it is never saved, so it starts at zero whenever
    /// this component is created.
    /// </summary>
    private int konoKidouDenoTakarabakoGetCloseTimes;
    public GoldItemGetWindow goldTakarabakoWindow;
    public DougaAdKakuninWindow dougaAdKakuninWindow;
    /// <summary>
    /// Makes Update run the pending video reward check on the first frame only.
    /// </summary>
    private bool firstRunCheckMovieReward = false;

    public BlueSuisyouAnime blueSuisyouAnime;

    private CommonPopWindow dougaGetWindow;
    private int dougaGetWindowID;
    private CommonPopWindow houtiCoinGetWindow;
    private int houtiCoinGetWindowID;
    /// <summary>
    /// Coin amount granted when the coin window closes; the field is readonly, so its value is
    /// changed with set.
    /// </summary>
    private readonly BigDoubleGALBETIA getHoutiCoinOnWindowClose = new BigDoubleGALBETIA(0d);
    private UnityAction onInterAdBeforFunc1;
    public notNetWarning_syousai_func tbFunc;
    string messageURL = string.Empty;
    /// <summary>
    /// Display count per message id, loaded lazily from the "neMeTimesL" key.
    /// </summary>
    Dictionary<int, int> neMeTimes;

    public MassageWindow massageWindowC;
    public AutoHuinOpWindow autoHuinOpWindowC;

    public void gameStart()
    {
        optionMana.GameStart();
        // アプリ更新の確認を開始
        UNM_AppUpd_AppNew_Mess.inst.CheckApdUPD_GameStart_FirstServer();
    }

    // Update is called once per frame
    void Update()
    {
        wallBackCheckTime += Time.deltaTime;

        // The three windows checked here are the same ones opened together with wallBackObjOn. The
        // backdrop is therefore hidden, and the counter zeroed, only after none of them is
        // visible, even if a close path never decremented the counter.
        if(1.5f <= wallBackCheckTime){
            if(wallBackObjClosePoint > 0 || wallBackObj.activeInHierarchy){
                if(massageWindowC.gameObject.activeInHierarchy == false
                    && autoHuinOpWindowC.gameObject.activeInHierarchy == false
                    && goldTakarabakoWindow.gameObject.activeInHierarchy == false){
                        wallBackObjClosePoint = 0;
                        wallBackObj.SetActive(false);
                    }
            }
            wallBackCheckTime = 0;
        }

        // 起動時に一度だけ、動画報酬の受け取り残しをチェックする
        if(!firstRunCheckMovieReward){
            // The flag is set before the call, so the check runs once even when
            // dougaGetWindowStart returns false.
            firstRunCheckMovieReward = true;
            dougaGetWindowStart(false);
        }

    }
    void wallBackObjOn(){
        wallBackObj.SetActive(true);
        wallBackObjClosePoint++;
    }
    void wallBackObjClosePointRemove(){
        // Clamped back to zero so an extra removal cannot leave a negative count that a later
        // wallBackObjOn would fail to raise above zero.
        wallBackObjClosePoint--;
        if(wallBackObjClosePoint <= 0){
            wallBackObj.SetActive(false);
            wallBackObjClosePoint = 0;
        }
    }
    public void onTakarabakoWindow(ItemParame item, Sprite ico)
    {
        // WithTakarabakoWindowClose is passed as the close callback, so every close is counted.
        takarabakoWindow.onTakarabakoWindow(item, ico, WithTakarabakoWindowClose);
}

    // 宝箱ウインドウを閉じたとき、条件を満たせばレビュー依頼を開く
    private void WithTakarabakoWindowClose(){
        konoKidouDenoTakarabakoGetCloseTimes += 1;
        // 閉じた回数が 9 + TypeSum*0.0015 に達したとき、または23の倍数のとき
        int targetNum = 9 + (int)(ItemFuncExtends.inst.getItemIDTypeSum() * 0.0015f);
        if(konoKidouDenoTakarabakoGetCloseTimes == targetNum || konoKidouDenoTakarabakoGetCloseTimes % 23 == 0){
            if(konoKidouDenoTakarabakoGetCloseTimes > 5 && takarabakoWindow.isReviewOpen_ItemGetWindowClose && DataVIro81Wrapper.resetTimes >= 3){
                optionMana.snsFuncC.rebyuOuenOpen();
            }
        }
    }

    public void onGoldTakarabakoWindow(int floor, int boxLV){
        // Other menus are closed and the backdrop is raised before the gold window starts, so it
        // opens on top.
        MainGameUI.CloseBotMainListWindow();
        wallBackObjOn();
        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();
        goldTakarabakoWindow.setStart(floor, boxLV);
    }

    /// <summary>
    /// A boxLV other than 1 or 2 only plays the sound and releases the backdrop.
    /// </summary>
    public void goldTakarabakoWindowClose(int boxLV){
        AudioMana.ok();
        if(boxLV == 1){
            mainGaUIC.leftTopButtonUIMana.BoxGoldLV1_ONOFFCheck();
        }else if(boxLV == 2){
            mainGaUIC.leftTopButtonUIMana.BoxGlodLV2Close_FromWindowUIMana();
            mainGaUIC.leftTopButtonUIMana.BoxGoldLV2_ONOFFCheck();
        }
        wallBackObjClosePointRemove();
    }

    public void dougaWindowStart(){
        dougaAdKakuninWindow.Open();
    }

    // 表示直前に 動画獲得待ちタイムの追加を行う
    public void ParentDougaGetWindowStart(bool save){
        // 動画待機時間スタート(すでに始まっていれば、始まったときのまま)
        if(DataVIro81Wrapper.dougaGetMati <= 0){
            // The time is made positive the same way dougaGetWindowStart does it, so the later
            // subtraction compares like values.
            int timeMinNow = (int)GALBETIATime.getNowTime();
            if(timeMinNow < 0){ timeMinNow *= -1; }
            DataVIro81Wrapper.dougaGetMati = timeMinNow;
        }
        // 保存を強制する場合
        if(save){
            // Without save, the start time only persists if something else saves later.
            DataVIro81.inst.SAVE();
        }
    }

    // 途中中断のとき、dougaGetMatiを削除する
    public void ParentDougaSippai(){
        // A zero value means "not waiting", so dougaGetWindowStart will return false and grant
        // nothing.
        DataVIro81Wrapper.dougaGetMati = 0;
        DataVIro81.inst.SAVE();
    }

    /// <summary>
    /// Returns true only when a reward window was shown. directSaiseiComp skips the 40-second wait.
    /// The pending time is cleared before the window opens, so each wait grants one reward.
    /// </summary>
    public bool dougaGetWindowStart(bool directSaiseiComp){

        // 動画獲得待ちタイム中ではない場合、処理終了
        if(DataVIro81Wrapper.dougaGetMati <= 0){
            return false;
        }

        // 報酬ウインドウが開いている場合を除く
        if(dougaGetWindow != null && dougaGetWindow.randID == dougaGetWindowID && dougaGetWindow.gameObject.activeInHierarchy){
            return false;
        }

        int nowTime = (int)GALBETIATime.getNowTime();
        // タイム戻しの対策
        if(nowTime < 0){ nowTime *= -1; }

        // 40秒に満たなければ 処理終了
        if(nowTime - DataVIro81Wrapper.dougaGetMati < 40 && directSaiseiComp == false){
            return false;
        }

        // 加速ガチャの取得値を元に、獲得数を決める
        float para55 = mainParaMana.kakeraParaMana.getPara(55, 0);
        // For example, para55 = 150 gives 0.5, and para55 = 100 gives 0.
        float para55Sa = para55 * 0.01f - 1;
        int getcry = 1; // 獲得クリスタル数
        int getitem = 0; // 獲得アイテム数
        // When para55 is below 1, the result stays at 1 crystal and 0 items.
        if(para55 >= 1f){
            // 獲得判定
            float haigou1 = para55Sa * UnityEngine.Random.value * 0.5f + 0.5f * UnityEngine.Random.value;
            float haigou2 = para55Sa * UnityEngine.Random.value * 0.8f + 0.2f * UnityEngine.Random.value;

            // クリスタルの獲得数を決定
            getcry = getcry + 1 + (haigou1 > 0.3f ? 1 : 0) + (haigou1 > 0.7f ? 1 : 0);
            if(getcry > 2 && UnityEngine.Random.value < 0.25f){ getcry = 2; } // 1/4 の確率で2に抑える
            if(getcry > 3 && UnityEngine.Random.value < 0.20f){ getcry = 3; } // 1/5 の確率で3に抑える
            if(getcry > 4){ getcry = 4; } // 最大 4

            // Adds up to three single items from a 5% roll and two haigou2 thresholds; the caps
            // below then keep the total between 0 and 3.
            getitem = getitem + (UnityEngine.Random.value < 0.05f ? 1 : 0) + (haigou2 > 0.5f ? 1 : 0) + (haigou2 > 0.95f ? 1 : 0);
            if(getitem > 1 && UnityEngine.Random.value < 0.25f){ getitem = 1; } // 1/4 の確率で1に抑える
            if(getitem > 2 && UnityEngine.Random.value < 0.50f){ getitem = 2; } // 1/2 の確率で2に抑える
            if(getitem > 3){ getitem = 3; } // 最大 3
        }

        // Cleared before the reward is added, so an early return cannot happen after the grant.
        DataVIro81Wrapper.dougaGetMati = 0;

        MainGameUI.CloseBotMainListWindow();
        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();

        string s1 = L.g("クリスタル獲得！");
        string s2 = string.Empty;
        // getcry is at least 2 exactly when para55 >= 1, so this branch matches the boosted path
        // above.
        if(getcry >= 2){
            s2 = L.gTMP("以下を獲得しました");
            string sItem = string.Empty;
            sItem += " <sprite=\"GALBETIAEmoji\" index=4> x " + getcry;
            if(getitem != 0){
                sItem += "\n <sprite=\"GALBETIAEmoji\" index=6> x " + getitem;
            }
            s2 = s2 + "\n" + sItem;

            // 内部データを加える
            mainParaMana.addCrP(getcry, -1, string.Empty);
            if(getitem >= 1)
                mainParaMana.GetBoxRed_SiteiTimes(getitem);
        }else{
            s2 = L.g("クリスタルを獲得しました！");
            // 内部データを加える
            mainParaMana.addCrP(1, -1, string.Empty);
        }
        string s3 = L.gTMP("閉じる");

        CommonPopWindow window = OverloadWindowMana.inst.ComMesageButton1(
            s1, s2, s3,
            () =>
                {
                    // The animation runs from the close button's callback, only for boosted
                    // rewards.
                    if(getcry >= 2){
                        blueSuisyouAnime.AnimeOn(getcry, getitem);
                    }
                }
        );

        window.SetWH(
            540f, 360f
        );
        window.SetIco(44f, 44f, IcoGraMana.inst.icoDougaGetWindow);
        window.SetLineSpacing(0f);

        // The window and its randID are kept for the duplicate check at the top of this method.
        this.dougaGetWindow = window;
        this.dougaGetWindowID = window.randID;

        return true;
    }

    /// <summary>
    /// A non-empty errorStr is appended to the body text, changes the button label, and adds 40 to
    /// the window height.
    /// </summary>
    public void houtiCoinKakutokuWindow(BigDoubleGALBETIA getCoin, string errorStr = ""){

        // タイムランキングのプレイ中は何もしない
        if(mainParaMana.timeRankingMana.getPlayNowTimeRanking()) return;

        if(this.houtiCoinGetWindow != null
            && this.houtiCoinGetWindow.randID == this.houtiCoinGetWindowID
            && this.houtiCoinGetWindow.gameObject.activeInHierarchy){
            // A coin window that is still showing is closed before the new amount is stored.
            this.houtiCoinGetWindow.ForceClose();
        }

        this.getHoutiCoinOnWindowClose.set(getCoin);

        MainGameUI.CloseBotMainListWindow();
        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();

        string s1 = L.g("コイン獲得！");
        string s2 = L.g("[0]コインを獲得しました！").Replace("[0]", L.Tani(getCoin)) + errorStr;

        string s3 = L.gTMP("獲得");
        if(errorStr != string.Empty){
            s3 = L.gTMP("閉じる");
        }

        CommonPopWindow window = OverloadWindowMana.inst.ComMesageButton1(
            s1, s2, s3, this.houtiCoinWindowClose
        );

        window.SetWH(
            540f, 320f + (errorStr != string.Empty ? 40 : 0)
        );

        window.SetTextSize(26);

        window.SetIco(56f, 56f, IcoGraMana.inst.icoHoutiCoinWindow);

        this.houtiCoinGetWindow = window;
        this.houtiCoinGetWindowID = window.randID;
    }

    public void houtiCoinWindowKyouseiClose(){
        // The amount is cleared before closing, so houtiCoinWindowClose adds no coins if it runs.
        this.getHoutiCoinOnWindowClose.set(0d);
        if(this.houtiCoinGetWindow != null
            && this.houtiCoinGetWindow.randID == this.houtiCoinGetWindowID
            && this.houtiCoinGetWindow.gameObject.activeInHierarchy){
            this.houtiCoinGetWindow.ForceClose();
        }
    }

    private void houtiCoinWindowClose(){
        // Coins are granted only when positive; the reference and amount are then reset so a
        // second call adds nothing.
        if(this.getHoutiCoinOnWindowClose > 0d){
            mainParaMana.addCoinP(this.getHoutiCoinOnWindowClose);
        }
        this.houtiCoinGetWindow = null;
        this.getHoutiCoinOnWindowClose.set(0d);
    }


    /// <summary>
    /// noNet takes priority; otherwise an unclaimed bonus opens either the plus or the normal
    /// window, and a claimed one opens the no-get window. Only the normal-get and no-get windows
    /// receive roguinBounasuKakutokuWindowClose.
    /// </summary>
    public void roguinBounasuKakutokuWindowStart(int day, bool uketorizumi = false, bool noNet=false){
        if(noNet){
            mainParaMana.loginBonusMana.NormalRoguinBonusNoNetWinStart();
        }else{
            if(!uketorizumi){
                if(mainParaMana.loginBonusMana.IsPlusBonus()){
                    mainParaMana.loginBonusMana.PlusLoginBonusWinStart(day);
                }else{
                    mainParaMana.loginBonusMana.NormalRoguinBonusGetWinStart(day, roguinBounasuKakutokuWindowClose);
                }
            }else{
                mainParaMana.loginBonusMana.NormalRoguinBonusNoGetWinStart(roguinBounasuKakutokuWindowClose);
            }
        }

        MainGameUI.CloseBotMainListWindow();
    }

    void roguinBounasuKakutokuWindowClose(){
        adsMana.nativeAdManaC.adStartOn();
    }

    public void onInterAdBeforeWinStart(UnityAction func1){

        string s1 = L.g("広告を再生しま");
        string b1 = L.gTMP("はい");
        // Stored so the "yes" button can call it later through onInterAdBeforeWinB1.
        this.onInterAdBeforFunc1 = func1;

        CommonPopWindow window = OverloadWindowMana.inst.ComMesageButton1(
            string.Empty, s1, b1,
            () => { this.onInterAdBeforeWinB1(); }
        );

        window.SetIco(56f, 56f, IcoGraMana.inst.icoOnInterAdBeforWindow);
        window.SetWH(540f, 380f);

        AndroidEscapeFunc.SetFuncNull(window.gameObject);

        MainGameUI.CloseBotMainListWindow();
    }

    public void onInterAdBeforeWinB1() {
        this.onInterAdBeforFunc1.Invoke();
    }

    /// <summary>
    /// Returns true and shows the error window when offNet is set or the device reports no
    /// reachability. syousaiNet only logs a message.
    /// </summary>
    public bool notNetWarning(bool offNet, bool syousaiNet){

        if(syousaiNet){
            Debug.Log("notNetWarning_syousaiを使え");
        }

        if(offNet || Application.internetReachability == NetworkReachability.NotReachable){
            OpenNotNetWarningWindow();
            return true;
        }

        return false;
    }
    /// <summary>
    /// The callback receives 1 when the network is usable and 0 when it is not.
    /// </summary>
    public delegate void notNetWarning_syousai_func(int mode);
    public void notNetWarning_syousai(notNetWarning_syousai_func b){
        // Stored because the Android path answers later through the getTIMEC callback; each reply
        // clears it after use.
        this.tbFunc = b;

        if(Application.internetReachability == NetworkReachability.NotReachable){

            // Androidのときのみ、時間を貰いに行く
            if(Application.platform == RuntimePlatform.Android){
                // コールバック先を指定する
                this.mainParaMana.getTIMEC.StartFunc(this.notNetWarning_syousai_OnNetTime);
            }else{
                // Passing mode 0 means that on non-Android platforms with no reachability, the
                // warning always shows.
                this.notNetWarning_syousai_OnNetTime(0, 0);
            }

        }else{
            this.tbFunc(1);
            this.tbFunc = null;
        }
    }

    private void notNetWarning_syousai_OnNetTime(int mode, double time){
        // Mode 0 shows the warning before reporting 0; any other mode reports 1.
        if(mode == 0){
            OpenNotNetWarningWindow();
            this.tbFunc(0);
            this.tbFunc = null;
        }else{
            this.tbFunc(1);
            this.tbFunc = null;
        }
    }

    void OpenNotNetWarningWindow(){

        string s1 = L.g("エラー");
        string s2 = L.g("インターネットに接続して");
        string s3 = L.gTMP("閉じる");

        // No close callback is passed, so closing this warning triggers nothing further.
        CommonPopWindow commonWindow = OverloadWindowMana.inst.ComMesageButton1(
            s1, s2, s3,
            null
        );

        commonWindow.SetWH(
            600f, 380f
        );
    }

    /// <summary>
    /// メッセージウィンドウ
    /// idごとの表示回数がhyouziTimesに満たない場合のみ表示する
    /// 
    /// yesStr : "0"は『はい』, "1"は『閉じる』, その他:指定したテキスト
    /// noStr : "0"はボタンなし, "1"は『閉じる』, その他:指定したテキスト
    /// url : 空でなければ、決定ボタンでURLを開く
    /// </summary>
    public void onMessegeWindow(
        int id, int hyouziTimes, string setimeiStr, string yesStr, string noStr, string url = ""
    )
    {
        if(this.neMeTimes == null){
            this.neMeTimes = ES2Load.LoadDictInt("neMeTimesL");
        }

        // For example, with hyouziTimes 2, the first two calls for an id show the window and store
        // a count of 2, and later calls are skipped. An unseen id shows even when hyouziTimes is 0
        // or less.
        if(!this.neMeTimes.ContainsKey(id) || this.neMeTimes[id] < hyouziTimes){

            if(yesStr == "0"){
                yesStr = L.g("はい");
            }else if(yesStr == "1"){
                yesStr = L.g("閉じる");
            }

            if(noStr == "1"){
                noStr = L.g("閉じる");
            }

            if(this.neMeTimes.ContainsKey(id)){
                this.neMeTimes[id] = this.neMeTimes[id] + 1;
            }else{
                this.neMeTimes.Add(id, 1);
            }
            // The count is saved before the window opens, so the display counts even if the app
            // stops while it is open.
            ES2Load.Save(this.neMeTimes, "neMeTimesL");
            this.messageURL = url;

            if(this.messageURL != string.Empty){
                // noStr "0" uses the overload without a second button.
                if(noStr == "0"){
                    massageWindowC.setStart(setimeiStr, yesStr, this.onMessageURL);
                }else{
                    massageWindowC.setStart(setimeiStr, yesStr, noStr, this.onMessageURL);
                }
            }else{
                if(noStr == "0"){
                    massageWindowC.setStart(setimeiStr, yesStr, (MassageWindow.yesFunc)null);
                }else{
                    massageWindowC.setStart(setimeiStr, yesStr, noStr, (MassageWindow.yesFunc)null);
                }
            }

            MainGameUI.CloseBotMainListWindow();
            // Released in onMessageURL, or in messegeWindowClose or messegeWindowNo when those
            // report true.
            wallBackObjOn();
        }
    }

    public void onMessageURL(){
        // The URL is unescaped before the empty check, and the window is closed whether or not a
        // URL opened.
        messageURL = WWW.UnEscapeURL(messageURL);
        if(messageURL != string.Empty){
            Application.OpenURL(messageURL);
        }
        massageWindowC.gameObject.SetActive(false);
        wallBackObjClosePointRemove();
    }

    public void onMessegeWindow(string setimeiStr, string yesStr)
    {
        // Unlike the counted overload, this one does not raise the backdrop or update neMeTimes.
        massageWindowC.setStart(setimeiStr, yesStr, (MassageWindow.yesFunc)null);
        MainGameUI.CloseBotMainListWindow();
    }

    public void messegeWindowClose(){
        AudioMana.ok();
        // The backdrop is released only when the window's yes handler returns true.
        if(massageWindowC.onYesFunc()){
            wallBackObjClosePointRemove();
        }
    }
    public void messegeWindowNo(){
        AudioMana.ok();
        if(massageWindowC.onNoFunc()){
            wallBackObjClosePointRemove();
        }
    }

    public void onZitouHuinOption()
    {
        MainGameUI.CloseBotMainListWindow();
        wallBackObjOn();
        // The matching release is autoHuinOptionClose.
        autoHuinOpWindowC.Open();
    }

    public void autoHuinOptionClose()
    {
        wallBackObjClosePointRemove();
    }

    // 終了しますか
    public void quitgame() {
        Application.Quit();
    }

}
