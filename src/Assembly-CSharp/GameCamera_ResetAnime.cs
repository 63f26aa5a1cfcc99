/*
 * Runs the timed overlays after a reset and the lamp item reward, all advanced by UPD, which
 * GameCamera calls each frame. StartResetAnime raises an overlay, and girudoBousi_startAnime
 * decides whether a quest hat sequence plays before the overlay fades. When the fade ends,
 * seC.gameResetEnd and ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer are called.
 * mahouRanpu_startAnime sets up a lamp that rises from below the view, grants items once, spawns
 * pickup effects one at a time and then sinks away. The lamp only advances while no reset
 * animation is running.
 */
using UnityEngine;

public class GameCamera_ResetAnime : MonoBehaviour {

    public Camera gameCamera;

    public MainGameUI mainUIC;
    RectTransform mainUIRT;
    MyManager myManaC;
    MainParameMana mainParaManaC;
    KuesutoMana kuestMana;
    public ScreenTranslationOverRideWall screenOverRideWall;

    Transform TF;
    bool resetAnimeOn;
    /// <summary>
    /// Seconds since StartResetAnime, advanced by deltaTime capped at 0.04.
    /// </summary>
    float resetAnimeTime;
    public GuildHat girudoBousiObj;
    /// <summary>
    /// Set only by girudoBousi_startAnime; in UPD it picks between the plain fade and the hat
    /// sequence.
    /// </summary>
    bool resetAnimeKuesutoOn;
    //まほーのらんぷ
    int mahouRanpu_getItemTimes;
    int mahouRanpu_bestFloor;
    bool mahouRanpuAnimeOn;
    bool mahouRanpuItemKakutokuzumi;
    float mahouRanpuTime;
    int mahouRanpuMode;//0スプライト出す 1アイテム取得 2アイテム演出 3-4スプライト消す 5終了

    public GameObject mahouRanpuObj;
    public SpriteRenderer mahouRanpuSR;
    
    void Start()
    {
        TF = transform;
        mainUIRT = mainUIC.transform as RectTransform;
        mainParaManaC = mainUIC.mainParaMana;
        kuestMana = mainParaManaC.mainC.kuestMana;
        myManaC = mainParaManaC.mainC.myMana;
    }
    public void StartResetAnime()
    {
        resetAnimeOn = true;
        resetAnimeTime = 0f;
        screenOverRideWall.sr.color = GALBETIAColor.c1111;
        screenOverRideWall.ON(true);
    }
    public void girudoBousi_startAnime() {
        resetAnimeKuesutoOn = kuestMana.kuesutoStartHantei();
        if (resetAnimeKuesutoOn)
        {
            // The hat is placed at an offset of half the camera's pixel height plus 150, which the
            // UPD sequence later shrinks to 0; when no quest starts the hat stays hidden.
            girudoBousiObj.SetPosFromCameraPos(TF.position,
                gameCamera.pixelHeight * 0.5f + 150f);
            girudoBousiObj.gameObject.SetActive(true);
            girudoBousiObj.sr.color = GALBETIAColor.c1111;
            girudoBousiObj.Anime0(kuestMana.IsRekisenKuesuto());
        }
        else
        {
            girudoBousiObj.gameObject.SetActive(false);
        }
    }

    public void mahouRanpu_startAnime()
    {
        if(mainUIC.mainParaMana.kakeraParaMana.GetDataFromIID(44).lv == 0) {//まほーのらんぷlvの確認
            return;
        }
        int bestFloor = mahouRanpu_bestFloor = DataVIro81Wrapper.bestFloor;

        // bestFloor * 0.01 must reach 1, so a best floor below 100 gets no lamp.
        float aga1 = bestFloor * 0.01f;
        if (aga1 < 1f) return;//1以下なら処理しない
        float aga2 = mainUIC.mainParaMana.kakeraParaMana.getPara(44) * 0.01f;

        // The count is parameter 44 / 100 times a random value in [1 + aga1 / 10, 0.9 * aga1]:
        // bestFloor 500 with a parameter of 100 gives 1.5 to 4.5, which truncates to 1..4. Above
        // bestFloor 200 the count is at least 2, and it is always clamped to 1..9.
        float aga3 = aga2 * UnityEngine.Random.Range(1f + aga1 * 0.1f, aga1 * 0.9f);
        if(aga1 > 2f && aga3 < 2f)
        {
            aga3 = 2f;
        }

        int itemMax = (int)aga3;
        if (itemMax <= 0)
        {
            itemMax = 1;
        }
        if(itemMax > 9)
        {
            itemMax = 9;
        }
        mahouRanpuAnimeOn = true;
        mahouRanpuItemKakutokuzumi = false;
        mahouRanpu_getItemTimes = itemMax;
        mahouRanpuMode = 0;
        mahouRanpuTime = 0f;

        // The lamp starts at a slightly random x, just below the view, and fully transparent.
        Vector3 v = TF.position;
        v.x = UnityEngine.Random.Range(-185f, -170f);
        v.y = item_mahounoRanpu_y1();
        v.z = 0f;
        mahouRanpuObj.transform.position = v;
        Color c = mahouRanpuSR.color;
        c.a = 0f;
        mahouRanpuSR.color = c;
        mahouRanpuSR.gameObject.SetActive(true);
    }

    float item_mahounoRanpu_y1()
    {
        // Both heights are offsets from the view's bottom edge scaled by 1260 / UI height: at a UI
        // height of 1260, y1 is 5 units below that edge and y2 is 58 above it.
        float ykx;
        {
            float ijl = 5f * 1260f;
            Vector2 vv = mainUIRT.sizeDelta;
            ykx = ijl / vv.y;
            ykx *= -1f;
        }
        float by = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        return ykx + by;
    }
    float item_mahounoRanpu_y2()
    {
        float ykx;
        {
            float ijl = 58f * 1260f;
            Vector2 vv = mainUIRT.sizeDelta;
            ykx = ijl / vv.y;
        }
        float by = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
        return ykx + by;
    }
    public void UPD()
    {
        //リセットアニメ
        if (resetAnimeOn)
        {
            float x = Time.deltaTime;
            // Capping the step keeps one slow frame from jumping the timeline ahead; the alpha
            // fades below still use raw deltaTime.
            if (x > 0.0400f)
            {
                x = 0.0400f;//low-fps
            }
            resetAnimeTime += x;
            if (!resetAnimeKuesutoOn)
            {
                if (resetAnimeTime > 0.600f)
                {
                    Color c = screenOverRideWall.sr.color;
                    // The fade speeds up as time passes and ends once alpha falls to 0.05.
                    c.a -= Time.deltaTime * 0.02f + resetAnimeTime * 0.00225f;
                    screenOverRideWall.sr.color = c;
                    if (c.a <= 0.05f)
                    {
                        resetAnimeOn = false;
                        screenOverRideWall.OFF();

                        mainParaManaC.mainC.enemyFloorMana.seC.gameResetEnd();//アニメ停止
                        ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer();
                    }
                }
            }
            else
            {
                if (resetAnimeTime > 0.60f)
                {
                    float ftime = resetAnimeTime - 0.60f;
                    if (ftime < 5f)
                    {
                        // Over 5 s the hat drops toward the camera with offset ((pixelHeight / 2)
                        // + 150 * sc) * sc²; at ftime 2.5, sc is 0.5 and the offset is a quarter
                        // of (half the height plus 75).
                        float sc = 1f - ftime / 5f;
                        if (sc < 0f) sc = 0f;
                        girudoBousiObj.SetPosFromCameraPos(TF.position,
                            ((gameCamera.pixelHeight * 0.5f) + 150f * sc) * sc * sc);
                        girudoBousiObj.Anime1(1f - sc);
                    }
                    else if (ftime < 6f)
                    {
                        // For the next second the hat holds at offset 0.
                        girudoBousiObj.SetPosFromCameraPos(TF.position, 0f);
                        girudoBousiObj.Anime2();
                    }
                    else
                    {
                        Color c = screenOverRideWall.sr.color;
                        c.a -= Time.deltaTime * 0.05f + resetAnimeTime * 0.00400f;
                        screenOverRideWall.sr.color = c;

                        Color c2 = girudoBousiObj.sr.color;
                        // The hat's alpha is a²/2 + a/2 of the overlay's alpha a, for example
                        // 0.375 at 0.5, so it never exceeds the overlay within 0..1.
                        c2.a = c.a * c.a * 0.5f + c.a * 0.5f;//colorがノット等価だから
                        girudoBousiObj.sr.color = c2;
                        if (c.a <= 0.05f)
                        {
                            resetAnimeOn = false;
                            girudoBousiObj.gameObject.SetActive(false);
                            screenOverRideWall.OFF();

                            // The quest window opens only at the end of the hat sequence.
                            kuestMana.OpenStartKuesutoWindow();
                            mainParaManaC.mainC.enemyFloorMana.seC.gameResetEnd();//アニメ停止
                            ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer();
                        }
                    }
                }
            }
        }
        //まほーのらんぷ
        if (mahouRanpuAnimeOn && !resetAnimeOn)
        {
            // Because of the !resetAnimeOn check, the lamp waits until the reset overlay has
            // finished.
            if (mahouRanpuMode == 0)
            {
                if (mahouRanpuTime <= 2f)
                {
                    Vector3 v = mahouRanpuObj.transform.position;
                    float wariai = mahouRanpuTime / 2f;
                    // The lamp rises from y1 to y2 over 2 s, and its alpha of 1.6 * ratio makes it
                    // fully opaque after 1.25 s.
                    v.y = item_mahounoRanpu_y2() * (wariai) + item_mahounoRanpu_y1() * (1f - wariai);
                    mahouRanpuObj.transform.position = v;

                    Color c = mahouRanpuSR.color;
                    c.a = wariai * 1.600f;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    mahouRanpuSR.color = c;
                }
                else
                {
                    Vector3 v = mahouRanpuObj.transform.position;
                    v.y = item_mahounoRanpu_y2();
                    mahouRanpuObj.transform.position = v;
                    mahouRanpuSR.color = Color.white;
                    // Setting the timer to 10 makes the first pickup effect spawn on the next
                    // call, since mode 2 fires at 0.2 s.
                    mahouRanpuTime = 10f;
                    mahouRanpuMode = 1;
                }
            }
            else if (mahouRanpuMode == 1 || mahouRanpuMode == 2)
            {
                if (mahouRanpuMode == 1)
                {
                    if (!mahouRanpuItemKakutokuzumi)
                    {
                        int max = mahouRanpu_getItemTimes;
                        int[] itemIDA = new int[max];
                        for (int n = 0; n < max; n++)
                        {
                            // Each item ID is a random floor in [100, bestFloor), rounded down to
                            // a multiple of 10, minus 1; for example 347 becomes 339.
                            int aga1 = UnityEngine.Random.Range(100, mahouRanpu_bestFloor);
                            aga1 -= aga1 % 10;
                            if (aga1 < 100)
                            {
                                aga1 = 100;
                            }
                            itemIDA[n] = aga1 - 1;
                        }
                        mainUIC.mainParaMana.setNotGetItem(itemIDA, false, true);
                        // Items are granted once per lamp run; mahouRanpu_startAnime clears this
                        // flag.
                        mahouRanpuItemKakutokuzumi = true;
                    }
                    mahouRanpuMode = 2;
                }
                if (mahouRanpuTime >= 0.2f)
                {
                    // Effects spawn every 0.2 s around x -175, and the spread narrows as the count
                    // drops: ±11.38 with 9 left and ±6.9 with 1 left.
                    float aga1 = (mahouRanpu_getItemTimes * 0.4f + 0.6f) * 1.4f + 5.5f;
                    float s = UnityEngine.Random.Range(-175f - aga1, -175f + aga1);
                    float s2 = UnityEngine.Random.Range(-15, 10);
                    float y = item_mahounoRanpu_y2();
                    Vector3 v = TF.position;
                    v.x = s;
                    v.y = y + s2;
                    v.z = 0;
                    myManaC.effectC.OnGetItem(v,1);
                    mahouRanpuTime = 0f;
                    mahouRanpu_getItemTimes--;
                    if (mahouRanpu_getItemTimes <= 0)
                    {
                        mahouRanpuTime = 0f;
                        mahouRanpuMode = 3;
                    }
                }
            }
            else if (mahouRanpuMode == 3 || mahouRanpuMode == 4)
            {
                if (mahouRanpuMode == 3)
                {
                    // Mode 3 lasts 0.8 s before becoming 4, and both modes share the sinking fade
                    // below.
                    if (mahouRanpuTime > 0.8f)
                    {
                        mahouRanpuMode = 4;
                    }
                }
                if (mahouRanpuTime <= 2f)
                {
                    Vector3 v = mahouRanpuObj.transform.position;
                    float wariai = mahouRanpuTime / 2f;
                    // The lamp sinks from y2 back to y1 over 2 s with alpha 1.2 * (1 - ratio),
                    // capped at 1.
                    v.y = item_mahounoRanpu_y1() * (wariai) + item_mahounoRanpu_y2() * (1f - wariai);
                    mahouRanpuObj.transform.position = v;

                    Color c = mahouRanpuSR.color;
                    c.a = (1f - wariai) * 1.200f;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    mahouRanpuSR.color = c;
                }
                else
                {
                    // After 2 s the lamp is hidden; mode 5 with mahouRanpuAnimeOn false ends the
                    // run.
                    mahouRanpuSR.gameObject.SetActive(false);
                    mahouRanpuMode = 5;
                    mahouRanpuAnimeOn = false;
                }
            }
            // The timer advances after each mode step, so times reset above count from the next
            // call.
            mahouRanpuTime += Time.deltaTime;
        }
    }
}
