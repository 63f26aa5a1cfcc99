/*
 * Drives the main game screen's UI: button handlers open and close one of four bottom lists (hero,
 * soldier, kakera, shop), setters forward counter values to the top info text, and Update animates
 * the crystal counter and a rising, fading warning text each frame. A stored aspect value shifts
 * the top info bar vertically. Awake caches references taken from other components, so mainC, the
 * list managers and _TopInfoUIMana must be assigned before it runs. Every list close, by toggle or
 * by the close handler, ends in onListClose, which saves, tells the native ad manager and may open
 * a review prompt.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class MainGameUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the static CloseBotMainListWindow can reach the live instance; it stays null
    /// until then.
    /// </summary>
    private static MainGameUI inst;

    public MainGame mainC;
    public MainParameMana mainParaMana;
    EnemyFloorManager enemyFloorMane;
    public KakeraParameMane kakeraParaMana;
    public ParameMane parameMane;
    public WindowUIMana windowUIMana;
    public BottomMainListWindowMana bottomMainListWindowMana;
    public LeftTopButtonUIMana leftTopButtonUIMana;
    TopInfoUITextMana topInfoUITextMana;
    public TopInfoUIMana _TopInfoUIMana;

    public GameObject mainList;
    public GameObject heroBikkuri; //ヒーロー達リストの「！」
    public GameObject soldierBikkuri;
    public ListHeroContentMane listHeroContentMane;
    public ListSoldierContentMane listSoldierContentMana;
    GameObject heroList;
    GameObject soldierList;
    public GameObject kakeraList;
    public GameObject shopList;
    public GameObject itemHatenaButtonObj;
    public TextMeshProUGUI keikokuText;
    public ShopCrystalBonusUIMana shopCrystalBonusUIMana;

    public Button bottomButton3;
    public Button bottomButton4;
    /// <summary>
    /// Vertical offset computed by chAdmobAspect; the top info bar is moved only when a new value
    /// differs from this one.
    /// </summary>
    public float tMBUIRTposZureY; //topMainButtonUIの縦位置のずれ

    public static float DownMenuZureY;
    [SerializeField]  // SerializeFieldを指定すると　scene保存時にも消えない
    private RectTransform downMenuRTF;
    [SerializeField]
    private RectTransform downListRTF;


    /// <summary>
    /// Tells Start whether chAdmobAspect already ran, so the stored ratio is not applied a second
    /// time.
    /// </summary>
    private bool initChAdmobAspect = false;
    float gameStartTime;
    float bikkuriUpadateTime;
    float coinUpdateTime;
    bool keikokuOn = false;
    float keikokuTime;
    private Vector3 keikokuBaseV3 = Vector3.zero;
    /// <summary>
    /// tCrystal is the target crystal count and tCrystalDispley the value shown; Update eases the
    /// second toward the first.
    /// </summary>
    int tCrystal;
    float tCrystalDispley;
    /// <summary>
    /// Counts every list close and drives the every-third and every-fifth review checks in
    /// onListClose.
    /// </summary>
    int listCloseTimes = 0;
    
    public UIScroll uiScrollC;
    public ShopParameMane shopParameMane;
    public ListShopContentMane listShopContentMane;

    void Awake()
    {
        inst = this;
        mainList.SetActive(false);
        // These references come from other components, so their owners must already have them
        // assigned when this Awake runs.
        enemyFloorMane = mainC.enemyFloorMana;
        heroList = listHeroContentMane.gameObject;
        soldierList = listSoldierContentMana.gameObject;
        topInfoUITextMana = _TopInfoUIMana.topInfoUITextMana;
    }

    // Use this for initialization
    void Start()
    {
        if (!initChAdmobAspect)
        {
            // Passing -1 makes chAdmobAspect read the saved ratio instead of storing a new one.
            chAdmobAspect(-1f);
        }
        mainList.SetActive(false);
        keikokuText.enabled = false;
    }

    public void gameStart2()
    {
        leftTopButtonUIMana.BoxRed_ONOFFCheck();
        leftTopButtonUIMana.BoxGoldLV1_ONOFFCheck();
        leftTopButtonUIMana.BoxGoldLV2_ONOFFCheck();
        if (DataVIro81Wrapper.resetTimes >= 1)
        {
            leftTopButtonUIMana.TimeLimitRanking_ON();
        }
    }

    public void gameReset()
    {
        // A character is appended at three points of the reset, so the string shows which steps
        // ran.
        mainParaMana.errorCheckStr169 += "l";
        mainList.SetActive(false);

        listHeroContentMane.uiScrollC.reset();
        listSoldierContentMana.uiScrollC.reset();
        listSoldierContentMana.seigen();

        mainParaMana.errorCheckStr169 += "1";
        setBestFloor(DataVIro81Wrapper.bestFloor);
        if (DataVIro81Wrapper.resetTimes >= 1)
        {
            leftTopButtonUIMana.TimeLimitRanking_ON();
        }
        mainParaMana.errorCheckStr169 += "l";
    }

    public void chNendAspect()
    {
        // Stores 6.4 as the new ratio, which maps to an offset of 21.2.
        chAdmobAspect(6.4f);
    }

    private float getDensityDpi()
    {
        float result;
        try
        {
            // currentActivity を取得
            AndroidJavaObject activity =
                new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                    .GetStatic<AndroidJavaObject>("currentActivity");

            // クラスの初期化
            AndroidJavaObject metrics =
                new AndroidJavaObject("android.util.DisplayMetrics");

            // 情報を取得
            activity.Call<AndroidJavaObject>("getWindowManager")
                .Call<AndroidJavaObject>("getDefaultDisplay")
                .Call("getMetrics", new object[] { metrics });

            // density
            result = metrics.Get<float>("density");
        }
        catch
        {
            // Any exception in the JNI calls, such as when the Android classes are unavailable,
            // falls back to a density of 1.
            result = 1.0f;
        }
        return result;
    }

    public void chAdmobAspect(float t = -1f)
    { //アスペクト比が6.4を超えるときは縮める
        initChAdmobAspect = true;

        // A positive t is saved as the new ratio; zero or negative reuses the saved one.
        if (t > 0f)
        {
            DataVIro13.inst.admobAspectRatio = t;
            DataVIro13.inst.DelaySAVE();
        }
        else
        {
            t = DataVIro13.inst.admobAspectRatio;
        }

        if (t > 6.4f)
        {
            // Values above 6.4 keep only a fifth of the excess, e.g. 7.4 becomes 6.6.
            t = 6.4f + (t - 6.4f) * 0.2f;
        }

        if (t > 6.8f)
        {
            // After this clamp t lies in 4..6.8.
            t = 6.8f;
        }
        if (t > 8f)
        {
            t = 8f;
        }

        if (t < 4f)
        {
            t = 4f;
        }

        // Maps the ratio linearly to an offset: 4 gives (4/4 - 0.2) * 106 = 84.8, 6.4 gives 21.2
        // and 6.8 gives 10.6.
        t = 8f - t;
        t /= 4f;
        t -= 0.2f;
        t *= 106f;
        if (t < 0)
        {
            t *= 0.75f;
        }

        if (tMBUIRTposZureY != t)
        {
            tMBUIRTposZureY = t;
            _TopInfoUIMana.ChangePosY(tMBUIRTposZureY);
        }
    }

    // Update is called once per frame
    void Update()
    {
        gameStartTime += Time.deltaTime;
        coinUpdateTime += Time.deltaTime;
        // Each step moves the shown value a quarter of the gap plus one toward the target, then
        // clamps so it never overshoots. Counting up from 0 to 100 gives 26, then 45.5, and so on.
        if (coinUpdateTime > 0.03f)
        {
            coinUpdateTime = 0f;
            if (tCrystalDispley < tCrystal)
            {
                tCrystalDispley -= (tCrystalDispley - tCrystal) * 0.25f;
                tCrystalDispley++;
                if (tCrystalDispley > tCrystal)
                {
                    tCrystalDispley = tCrystal;
                }
                // The text is rewritten only while the values differ, and Floor hides the fraction
                // left by the easing.
                shopCrystalBonusUIMana.crystalText.text = System.Math.Floor(tCrystalDispley) + "";
            }
            else if (tCrystalDispley > tCrystal)
            {
                tCrystalDispley -= (tCrystalDispley - tCrystal) * 0.25f;
                tCrystalDispley--;
                if (tCrystalDispley < tCrystal)
                {
                    tCrystalDispley = tCrystal;
                }
                shopCrystalBonusUIMana.crystalText.text = System.Math.Floor(tCrystalDispley) + "";
            }
        }

        bikkuriUpadateTime += Time.deltaTime;
        // The hero and soldier "!" markers are rechecked about once every 1.1 seconds, not every
        // frame.
        if (bikkuriUpadateTime >= 1.1f)
        {
            heroBikkuri.SetActive(parameMane.heroBikkuriyouKakunin());
            soldierBikkuri.SetActive(parameMane.soldierBikkuriyouKakunin());
            bikkuriUpadateTime = 0;
        }

        if (keikokuOn)
        {
            keikokuTime += Time.deltaTime;
            // The fade starts at 1 and drops faster over time because of the fifth-power term; at
            // 1 second it is 0.8, and it falls below 0.08 between 1.4 and 1.5 seconds.
            float fade = ((1f - keikokuTime * 0.15f - keikokuTime * keikokuTime * keikokuTime * keikokuTime * keikokuTime * 0.25f) * 0.5f + 0.5f);
            if (fade > 0.08f)
            {
                Vector3 v3 = keikokuBaseV3;
                // The text rises both with the fade and linearly with time; alpha starts to change
                // only once the fade drops below 0.9.
                v3.y += (1.0f - fade) * 50 + keikokuTime * 30;
                keikokuText.transform.localPosition = v3;
                if (fade < 0.9f)
                {
                    Color c = keikokuText.color;
                    c.a = fade;
                    keikokuText.color = c;
                }
            }
            else
            {
                // Once the fade is spent, the text is hidden and the animation stops until
                // setKeikoku runs again.
                keikokuText.enabled = false;
                keikokuOn = false;
            }
        }

    }

    public void setCoin(BigDoubleGALBETIA t)
    {
        topInfoUITextMana.SetCoin(t);
    }

    public void setHeroTimes(int times, int syoukan)
    {
        topInfoUITextMana.SetHeroTimes(times, syoukan);
    }

    public void setSoldierTimes(int times)
    {
        topInfoUITextMana.SetSoldierTimes(times);
    }

    public void setBestFloor(int times)
    {
        topInfoUITextMana.SetBestFloor(times);
    }
    public void setHuinTimes(int times)
    {
        topInfoUITextMana.SetHuinTimes(times);
    }

    public void setKeikoku(string str)
    {
        keikokuText.enabled = true;
        keikokuText.text = str;
        keikokuTime = 0f;
        keikokuOn = true;
        // The first call captures the text's resting position so that later calls restart from
        // there and not from a risen spot.
        if (keikokuBaseV3 == Vector3.zero)
        {
            keikokuBaseV3 = keikokuText.transform.localPosition;
        }
        keikokuText.transform.localPosition = keikokuBaseV3;
        Color c = keikokuText.color;
        c.a = 1;
        keikokuText.color = c;
    }

    public void setCrystalValue(int t)
    {
        // Sets only the target; Update animates the shown number toward it.
        tCrystal = t;
        kakeraParaMana.setCrystalValue(t);
        shopCrystalBonusUIMana.SetCrystalBounusValueText();

        enemyFloorMane.updateItem50_whenCrystalCh();
    }

    public void onClickHeroButton()
    {
        // Touches rejected by MainTuchCheck leave the lists unchanged.
        if (!MainTuchCheck.inst.IsMenuTouch())
        {
            return;
        }

        soldierList.SetActive(false);
        kakeraList.SetActive(false);
        shopList.SetActive(false);

        // Pressing the button of the list that is already open closes it together with the main
        // panel. The index 0 passed below identifies the hero list to the window manager and to
        // onListClose.
        bool open = !heroList.activeInHierarchy;  // メインパネル開く
        mainList.SetActive(open);
        heroList.SetActive(open);
        shopCrystalBonusUIMana.Close();
        itemHatenaButtonObj.SetActive(false);
        bottomMainListWindowMana.ListWindowOpen(0);
        if (!open)
        { onListClose(false, 0); }
        if (open)
        {
            // While the list is open, the escape handler maps back to onClickListClose.
            AndroidEscapeFunc.AddEscapeFunc(mainList, onClickListClose);
        }
        AudioMana.ok();
    }
    public void onClickSoldierButton()
    {
        if (!MainTuchCheck.inst.IsMenuTouch())
        {
            return;
        }

        heroList.SetActive(false);
        kakeraList.SetActive(false);
        shopList.SetActive(false);

        bool open = !soldierList.activeInHierarchy;
        mainList.SetActive(open);
        soldierList.SetActive(open);
        shopCrystalBonusUIMana.Close();
        itemHatenaButtonObj.SetActive(false);
        bottomMainListWindowMana.ListWindowOpen(1);
        if (!open)
        { onListClose(false, 1); }
        if (open)
        {
            AndroidEscapeFunc.AddEscapeFunc(mainList, onClickListClose);
        }
        AudioMana.ok();
    }
    public void onClickTounokakeraButton()
    {
        if (!MainTuchCheck.inst.IsMenuTouch())
        {
            return;
        }

        heroList.SetActive(false);
        soldierList.SetActive(false);
        shopList.SetActive(false);

        bool open = !kakeraList.activeInHierarchy;
        mainList.SetActive(open);
        kakeraList.SetActive(open);
        shopCrystalBonusUIMana.Close();
        // Only the kakera list shows the item "?" button.
        itemHatenaButtonObj.SetActive(true);
        bottomMainListWindowMana.ListWindowOpen(2);
        if (!open)
        { onListClose(false, 2); }
        if (open)
        {
            AndroidEscapeFunc.AddEscapeFunc(mainList, onClickListClose);
        }
        AudioMana.ok();
    }

    public void onClickShopButton()
    {
        if (!MainTuchCheck.inst.IsMenuTouch())
        {
            return;
        }

        heroList.SetActive(false);
        soldierList.SetActive(false);
        kakeraList.SetActive(false);

        bool open = !shopList.activeInHierarchy;
        mainList.SetActive(open);
        shopList.SetActive(open);
        // Only the shop shows the crystal bonus panel, and only its close passes true as fromShop.
        shopCrystalBonusUIMana.Open();
        itemHatenaButtonObj.SetActive(false);
        bottomMainListWindowMana.ListWindowOpen(3);
        if (!open)
        { onListClose(true, 3); }
        if (open)
        {
            AndroidEscapeFunc.AddEscapeFunc(mainList, onClickListClose);
        }
        AudioMana.ok();
    }

    public void onClickListClose()
    {
        // Which list was active must be read before everything is hidden. If several were active,
        // the later checks win: shop 3, kakera 2, soldier 1, otherwise hero 0.
        bool wasSoldier = soldierList.activeInHierarchy;
        bool wasKakera = kakeraList.activeInHierarchy;
        bool wasShop = shopList.activeInHierarchy;

        heroList.SetActive(false);
        soldierList.SetActive(false);
        kakeraList.SetActive(false);
        shopList.SetActive(false);
        mainList.SetActive(false);

        int un_Num = 0;
        if (wasSoldier)
        {
            un_Num = 1;
        }
        if (wasKakera)
        {
            un_Num = 2;
        }
        if (wasShop)
        {
            un_Num = 3;
        }

        onListClose(wasShop, un_Num);

        AudioMana.ok();
    }

    public void onListClose(bool fromShop, int listNum)
    { //メインリスト？をを閉じる
        // Every close saves through mainC and notifies the native ad manager, whichever list it
        // came from.
        listCloseTimes++;
        mainC.allSaveFromMenuCloseFunc();
        AdsMana.inst.nativeAdManaC.listClose();


        // A review prompt is considered only for the kakera list (2), when the treasure window
        // flag is set and no skill is active.
        if (listNum == 2 && windowUIMana.takarabakoWindow.isReviewOpen_OptionCloseOrItemList && !mainC.zikkouSkillManeC.isActiveSkill())
        {
            bool reviewOn = false;
            // For example, with resetTimes 12, bestFloor 8 and a close count of 6, the prompt
            // opens. resetTimes 0 passes the modulo test but fails the >= 1 check.
            if (listCloseTimes % 3 == 0)
            {
                if (DataVIro81Wrapper.resetTimes % 12 == 0 || DataVIro81Wrapper.resetTimes == 2)
                {
                    if (DataVIro81Wrapper.resetTimes >= 1 && DataVIro81Wrapper.bestFloor >= 5 && DataVIro81Wrapper.bestFloor <= 11)
                    {
                        reviewOn = true;
                    }
                }
            }
            // A second route works off Android only: a floor sum of at least 150 opens the prompt
            // on every fifth close.
            if (DataVIro81Wrapper.bestFloorSum >= 150)
            {
                if (listCloseTimes % 5 == 0)
                {
                    if (Application.platform != RuntimePlatform.Android) { reviewOn = true; }
                }
            }
            if (reviewOn)
            {
                windowUIMana.snsFuncC.rebyuOuenOpen();
            }
        }
    }

    public static void CloseBotMainListWindow()
    {
        if (inst != null)
        {
            inst.mainList.gameObject.SetActive(false);
        }
    }

    /* -----------------
    AdsFrom_AndroidからAdsのファンクションを動かしてる
    ------------------ */
    public void addCr(string num)
    {
        AdUtils.log("AdsMana addCr " + num);

        // int.Parse throws on text that isn't an integer; the parsed value gets one added, so "4"
        // adds 5 crystals.
        int crystal_i = int.Parse(num);

        crystal_i++;

        mainParaMana.addCrP(crystal_i);
    }

    public void adsSuccess(string succ)
    {
        // The argument is not read; the parent window opens before the inner one.
        mainC.windowUIMana.ParentDougaGetWindowStart(true);
        mainC.windowUIMana.dougaGetWindowStart(true);
    }

    public void adsError(string err)
    {
        // The argument is not read; the failure is logged and reported to the window manager.
        Debug.LogError("Ads is null");
        mainC.windowUIMana.ParentDougaSippai();
    }
}
