/*
 * Controls sound-effect volume and the volume of two background music tracks, and stores each
 * level in DataVIro13.inst.volumeA as a step of 0, 2, 4 or 6. Awake stores the instance in the
 * static inst, so the static helpers can play one-shot effects on the shared sound source. Each
 * music track's volume is the product of a base level, a per-track blend weight from bgmHeni, the
 * saved step and a world fade factor set by FeadVolume0 and FeadVolume1. Update runs the reset
 * fade-out, the restart fade-in and the world fade on every frame. Before any level is applied,
 * dataLoad_dataRefactoring converts older saved keys into volumeA, and initVolume calls it first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AudioMana : MonoBehaviour
{
    public AudioSource sound;

    private bool initOK;

    private bool isUpdFeadVolume1;
    private UnityAction funcFeadVolume1;
    public static AudioMana inst;

    private bool isUpdFeadVolume0;
    private UnityAction funcFeadVolume0;
    public AudioClip seSyoukan;
    public AudioClip seOk;
    private bool thisFrameOneShot;
    public AudioClip seBuy;
    public AudioClip seTouZouka;
    public AudioClip seresetOnSE;
    public AudioClip ac_FBuyOnSE;

    private float worldVolume = 1;
    private float changeTime = 0.25f;

    private float BGMVol = 0.365f;
    private float SEVol = 0.56f;


    public AudioSource bgm1;
    public AudioSource bgm2;

    private float bgm1HeniW = 1f;
    private float bgm2HeniW = 1f;

    private int resetOn;
    private float tempBgmHeniW;
    private int gameResetOn = 0;
    private int startOn = 0;
    private float bgmTime;

    /// <summary>
    /// The body runs once per instance because of initOK. A last volumeA slot of 0 means the old
    /// keys have not been converted yet.
    /// </summary>
    public void dataLoad_dataRefactoring()
    {
        if (initOK == false)
        {
            initOK = true;

            #region データ先頭

            if (DataVIro13.inst.volumeA[DataVIro13.inst.volumeA.Length - 1] == 0)
            {


                // The old two-value array key is read first. Without it, each old boolean maps
                // true to step 6 and false to step 0.
                if (ES2VarIro.fileCheck("bsv2a"))
                {
                    int[] ary = ES2VarIro.LoadIntArray(2, "bsv2a");

                    DataVIro13.inst.volumeA[0] = ary[0];
                    DataVIro13.inst.volumeA[1] = ary[1];

                    ES2VarIro.Delete("bsv2a");
                }
                else
                {
                    bool bgm = ES2VarIro.LoadBool(true, "bgmBool");
                    bool se = ES2VarIro.LoadBool(true, "seBool");
                    ES2VarIro.Delete("bgmBool");
                    ES2VarIro.Delete("seBool");

                    if (bgm)
                    {
                        DataVIro13.inst.volumeA[0] = 6;
                    }
                    else
                    {
                        DataVIro13.inst.volumeA[0] = 0;
                    }
                    if (se)
                    {
                        DataVIro13.inst.volumeA[1] = 6;
                    }
                    else
                    {
                        DataVIro13.inst.volumeA[1] = 0;
                    }
                }

                // This -1 marker stops the conversion from running again on later loads.
                DataVIro13.inst.volumeA[DataVIro13.inst.volumeA.Length - 1] = -1;
                DataVIro13.inst.DelaySAVE();
            }


            #endregion

            // With SE step 4 the volume is 0.56 * 0.45 = 0.252. A step of 0 gives 0, and the
            // source is then disabled instead of playing silently.
            sound.volume = SEVol * getSEVl();
            if(sound.volume <= 0.0001f)
            {
                sound.enabled = false;
            }
            else
            {
                sound.enabled = true;
            }
        }
    }



    /// <summary>
    /// Each bar's horizontal scale is step / 6, so step 4 draws at about 0.667 of full width.
    /// </summary>
    public void initVolume(Image bgmBar,Image seBar)
    {
        dataLoad_dataRefactoring();

        Vector3 scv = bgmBar.rectTransform.localScale;
        scv.x = (float)DataVIro13.inst.volumeA[0] / 6f;
        bgmBar.rectTransform.localScale = scv;
        Vector3 scv2 = seBar.rectTransform.localScale;
        scv2.x = (float)DataVIro13.inst.volumeA[1] / 6f;
        seBar.rectTransform.localScale = scv2;

        setVolumeBGM();

        sound.volume = SEVol * getSEVl();
        if (sound.volume <= 0.0001f)
        {
            sound.enabled = false;
        }
        else
        {
            sound.enabled = true;
        }
    }

    /// <summary>
    /// Each call moves the step through the cycle 0, 2, 4, 6, 0, because 6 + 2 = 8 reaches the
    /// limit of 7 and wraps to 0. The new value is saved and returned, and the bar scale is tweened
    /// over 0.15 seconds.
    /// </summary>
    public int bgmChVoluem(Image bar)
    {
        DataVIro13.inst.volumeA[0] += 2;
        if(DataVIro13.inst.volumeA[0] >= 7)
        {
            DataVIro13.inst.volumeA[0] = 0;
        }
        DataVIro13.inst.DelaySAVE();

        bar.transform.DOScaleX((float)DataVIro13.inst.volumeA[0] / 6f, 0.15f).SetEase(Ease.InOutExpo);

        setVolumeBGM();

        return DataVIro13.inst.volumeA[0];
    }

    /// <summary>
    /// This is the same cycle for the SE slot. The new value goes straight to the sound source
    /// because SE volume does not use worldVolume.
    /// </summary>
    public int seChVoluem(Image bar)
    {
        DataVIro13.inst.volumeA[1] += 2;
        if (DataVIro13.inst.volumeA[1] >= 7)
        {
            DataVIro13.inst.volumeA[1] = 0;
        }
        DataVIro13.inst.DelaySAVE();

        bar.transform.DOScaleX((float)DataVIro13.inst.volumeA[1] / 6f, 0.15f).SetEase(Ease.InOutExpo);

        sound.volume = SEVol * getSEVl();
        if (sound.volume <= 0.0001f)
        {
            sound.enabled = false;
        }
        else
        {
            sound.enabled = true;
        }

        return DataVIro13.inst.volumeA[1];
    }

    /// <summary>
    /// Steps 0, 2, 4 and 6 map to 0, 0.18, 0.45 and 1. Any other value gives 0.
    /// </summary>
    public float getSEVl()
    {
        int sv = DataVIro13.inst.volumeA[1];
        if (sv == 0) { return 0; }
        if (sv == 2) { return 0.18f; }
        if (sv == 4) { return 0.45f; }
        if (sv == 6) { return 1; }
        return 0;
    }


    /// <summary>
    /// This fades worldVolume up to 1 and calls compFunc once when the fade finishes. A second call
    /// during the fade replaces the callback.
    /// </summary>
    public void FeadVolume1(UnityAction compFunc)
    {
        if(isUpdFeadVolume1)
        {
            //	上書き注意
        }

        isUpdFeadVolume1 = true;
        funcFeadVolume1 = compFunc;
    }

    /// <summary>
    /// This fades worldVolume down to 0, with the same rule for the callback.
    /// </summary>
    public void FeadVolume0(UnityAction compFunc)
    {
        if (isUpdFeadVolume0)
        {
            //	上書き注意
        }

        isUpdFeadVolume0 = true;
        funcFeadVolume0 = compFunc;
    }


    /// <summary>
    /// The fade-in is checked first, so if both flags are set the fade-out waits for it to finish.
    /// A full fade takes changeTime, 0.25 seconds, which at 60 fps is about 0.067 per frame. The
    /// callback runs before setVolumeBGM, so the clamped level is still applied on that frame.
    /// </summary>
    private void Upd_WorldFead()
    {
        if (isUpdFeadVolume1)
        {
            worldVolume += Time.deltaTime / changeTime;
            if (worldVolume >= 1)
            {
                worldVolume = 1;
                isUpdFeadVolume1 = false;

                if (funcFeadVolume1 != null)
                {
                    funcFeadVolume1();
                }
            }

            setVolumeBGM();
        }
        else if (isUpdFeadVolume0)
        {
            worldVolume -= Time.deltaTime / changeTime;
            if (worldVolume <= 0)
            {
                worldVolume = 0;
                isUpdFeadVolume0 = false;

                if (funcFeadVolume0 != null)
                {
                    funcFeadVolume0();
                }
            }

            setVolumeBGM();
        }

    }

    /// <summary>
    /// A null array gives 0. Step 4 with worldVolume 0.5 gives 0.6 * 0.5 = 0.3.
    /// </summary>
    private float getBGMVl()
    {
        if(DataVIro13.inst.volumeA == null)
        {
            return 0;
        }
        int sv = DataVIro13.inst.volumeA[0];
        if (sv == 0) { return 0 * worldVolume; }
        if (sv == 2) { return 0.30f * worldVolume; }
        if (sv == 4) { return 0.60f * worldVolume; }
        if (sv == 6) { return 1 * worldVolume; }
        return 0;
    }
    /// <summary>
    /// This is the music level without a per-track weight, 0.365 times getBGMVl.
    /// </summary>
    public float getOPBGMVl()
    {
        return BGMVol * getBGMVl();
    }

    

    /// <summary>
    /// With step 6, worldVolume 1 and bgm1HeniW 0.25, bgm1 gets 0.365 * 0.25 = 0.09125.
    /// </summary>
    private void setVolumeBGM()
    {
        bgm1.volume = BGMVol * bgm1HeniW * getBGMVl();
        bgm2.volume = BGMVol * bgm2HeniW * getBGMVl();
    }

    private void Awake()
    {
        // The static methods ok, buy and FBuyOnSE use inst, so they need Awake to have run first.
        inst = this;
    }

    public void syoukan()
    {
        sound.PlayOneShot(seSyoukan);
    }


    /// <summary>
    /// thisFrameOneShot lets this sound play at most once per frame. Update clears the flag at the
    /// start of each frame.
    /// </summary>
    public static void ok()
    {
        if(inst.thisFrameOneShot)
        {
            return;
        }

        inst.thisFrameOneShot = true;
        inst.sound.PlayOneShot(inst.seOk);
    }
    public static void buy()
    {
        inst.sound.PlayOneShot(inst.seBuy);
    }

    public void touZouka()
    {
        sound.PlayOneShot(seTouZouka);
    }

    public void resetOnSE()
    {
        sound.PlayOneShot(seresetOnSE);
    }

    public static void FBuyOnSE()
    {
        inst.sound.PlayOneShot(inst.ac_FBuyOnSE);
    }

    /// <summary>
    /// A negative w is clamped to 0 and then eased as 0.2w + 0.8w². For w = 0.5 the eased value is
    /// 0.1 + 0.2 = 0.3, so bgm1 gets 0.7² = 0.49 and bgm2 gets 0.3. An eased value above 1 silences
    /// bgm1 and sets bgm2 to full.
    /// </summary>
    public void bgmHeni(float w)
    {
        if (w < 0) { w = 0; }
        w = w * 0.2f + (w * w) * 0.8f;
        if (w < 0)
        {
            bgm1HeniW = 1;
            bgm2HeniW = 0;
        }
        else if (w > 1)
        {
            bgm1HeniW = 0;
            bgm2HeniW = 1;
        }
        else
        {
            bgm1HeniW = 1 - w;
            bgm1HeniW = bgm1HeniW * bgm1HeniW;
            bgm2HeniW = w;
        }

        // Volumes are reapplied only when the eased value changes and no reset is in progress,
        // because the reset fade in Update sets the volumes during that time.
        if(tempBgmHeniW != w)
        {
            tempBgmHeniW = w;
            if (gameResetOn == 0)
            {
                setVolumeBGM();
            }
        }
    }

    /// <summary>
    /// Setting resetOn to 1 and clearing bgmTime makes Update fade both tracks out over 0.8
    /// seconds.
    /// </summary>
    public void gameReset()
    {
        MainGame.inst.mainParaMana.errorCheckStr169 += "n";

        gameResetOn = 1;
        resetOn = 1;
        bgmTime = 0;

        setVolumeBGM();

        MainGame.inst.mainParaMana.errorCheckStr169 += "n";
    }

    /// <summary>
    /// Clearing gameResetOn lets bgmHeni apply volumes again. The weights are forced to bgm1 only,
    /// and both tracks start at 60% of their level. startOn then makes Update raise bgm1 to full.
    /// </summary>
    public void gameResetEnd()
    {
        gameResetOn = 0;

        bgm1HeniW = 1f;
        bgm2HeniW = 0;

        bgm1.enabled = false;
        bgm1.volume = BGMVol * 0.6f * bgm1HeniW * getBGMVl();
        bgm1.enabled = true;
        bgm2.enabled = false;
        bgm2.volume = BGMVol * 0.6f * bgm2HeniW * getBGMVl();
        bgm2.enabled = true;

        bgmTime = 0;
        startOn = 1;
    }

    private void Update()
    {
        thisFrameOneShot = false;

        //	ゲーム再起動
        if (resetOn >= 1 && resetOn <= 2)
        {
            bgmTime += Time.deltaTime;

            // volW falls from 1 to 0 over 0.8 seconds. It first reaches 0.975 after about 0.02
            // seconds, where the stage moves to 2 so the reset sound plays only once. Reaching 0
            // ends the fade.
            float t = bgmTime / 0.8f;
            float volW = 1 - t;
            bgm1.volume = volW * BGMVol * bgm1HeniW * getBGMVl();
            bgm2.volume = volW * BGMVol * bgm2HeniW * getBGMVl();
            if (volW <= 0.975f && resetOn == 1)
            {
                resetOn = 2;
                resetOnSE();
            }
            if (volW <= 0)
            {
                resetOn = 0;
            }
        }

        //	ゲーム再起動・終
        if (startOn == 1)
        {
            bgmTime += Time.deltaTime;

            // volW rises from 0.6 to 1 over 0.25 seconds, so at 0.125 seconds it is 0.8. Only bgm1
            // is raised because gameResetEnd sets bgm2's weight to 0.
            float t = bgmTime / 0.25f;
            float volW = t * 0.40f + 0.60f;     //	0.60~1
            if(volW >= 1)
            {
                startOn = 0;
                bgm1.volume = BGMVol * bgm1HeniW * getBGMVl();
            }
            else
            {
                bgm1.volume = volW * BGMVol * bgm1HeniW * getBGMVl();
            }
        }

        // The world fade runs last, so while a fade is active its setVolumeBGM replaces the
        // volumes written earlier in the same frame.
        Upd_WorldFead();
    }
}
