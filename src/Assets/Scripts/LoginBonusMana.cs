/*
 * Decides when daily login rewards are due and shows the reward popups. Day indices come from
 * dividing a time in seconds by 86400. They are compared with slot 14 of DataVIro81Wrapper's
 * getPto15 data, which UpdateLastDay never lowers. Slot 15 is a counter that UpdateLastDay bumps,
 * and getRoguinBounasNum turns it into the daily crystal amount. LoguinBonusOpenCheckStart asks
 * GetTIME for a time and RoguinBounasGetCheck routes the result to the window manager, while UPD
 * polls every 30 minutes to light a button. PlusLoginBonusWinStart keeps a separate streak in
 * Sin50 slot 0.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System;


public class LoginBonusMana : MonoBehaviour
{

    public MainGame mainC;
    public LoguinBonusPlusWindow loguinBonusPlusWindow;

    /// <summary>
    /// Starts 4 s short of the 1800 s period, so the first check runs about 4 s after UPD is first
    /// called, then every 30 minutes.
    /// </summary>
    float rouginBounasTime = 1796f;

    /// <summary>
    /// Must be called once per frame by the owner; the timer resets to 0 after each check, so any
    /// time past 1800 is dropped.
    /// </summary>
    public void UPD()
    {
        rouginBounasTime += Time.deltaTime;
        if (rouginBounasTime > 1800f)
        {
            roguinBounasCheck();
            rouginBounasTime = 0f;
        }

    }

    void roguinBounasCheck()
    {
        double oyaTime = GALBETIATime.getNowTime();
        // Whole-day index: seconds divided by 60*60*24 and truncated, so 172800.5 s gives day 2.
        int oyaTimeDayK = (int)(oyaTime / 60 / 60 / 24);
        int game0Day = (int)DataVIro81Wrapper.inst.getPto15(14);

        // Only a strictly later day lights the green box; an equal or earlier day leaves it as it
        // is, and nothing here turns it off.
        if (oyaTimeDayK > game0Day)
        {
            mainC.mainGameUIC.leftTopButtonUIMana.BoxGreen_ON();
        }
    }
    /// <summary>
    /// True when parameter 57 of kakeraParaMana is at least 1.
    /// </summary>
    public bool IsPlusBonus()
    {
        float plusbonusPara;
        plusbonusPara = this.mainC.mainParaMana.kakeraParaMana.getPara(57, 0);
        if (plusbonusPara >= 1f)
        {
            return true;
        }
        return false;
    }

    public void PlusLoginBonusWinStart(int currentNetDay)
    {
        int game0Day = (int)DataVIro81Wrapper.inst.getPto15(14);
        // Sin50 slot 0 holds the extra streak; -1 means there is none yet, so both the previous
        // and the next count start at 0.
        int parentRenzoku = (int)DataVIro81Wrapper.inst.GetSin50(0);
        int renzoku;
        if (parentRenzoku == -1)
        {
            parentRenzoku = 0;
            renzoku = 0;
        }
        else
        {
            renzoku = parentRenzoku + 1;
        }

        // On the same day as the stored one, nothing is opened, granted or stored.
        if (game0Day == currentNetDay)
        {
            //同日の場合
            return;
        }
        else if (game0Day == currentNetDay - 1)
        {
            //1日ログインを新しくやってない場合
            ItemParame plusbonusitemPara;

            // Exactly one day after the stored day the streak continues, e.g. previous 3 gives
            // renzoku 4, shown with item 57's level.
            plusbonusitemPara = this.mainC.mainParaMana.kakeraParaMana.GetDataFromIID(57);
            loguinBonusPlusWindow.Open(parentRenzoku, renzoku, plusbonusitemPara.lv);
        }
        else
        {
            //2日よりやってない場合
            ItemParame plusbonusitemPara;
            // Every other gap lands here, including a stored day later than currentNetDay. With
            // item 57 at level 2 or less the streak drops to 0 (previous 3 shows 3 → 0); above 2
            // it continues as if no day was missed.
            plusbonusitemPara = this.mainC.mainParaMana.kakeraParaMana.GetDataFromIID(57);
            //中止
            if(plusbonusitemPara.lv <= 2)
            {
                renzoku = 0;
            }
            loguinBonusPlusWindow.Open(parentRenzoku, renzoku, plusbonusitemPara.lv);
        }

        // Rewards are read from the panel chosen during Open, so Open must run first. Each reward
        // is granted only when its count is at least 1, and gold boxes are granted with one call
        // per unit.
        LoguinBonusPlusDayPanalOne dto = this.loguinBonusPlusWindow.GetCurrentPanel();
        if(dto.getCry>=1)
        {
            this.mainC.mainParaMana.addCrP(dto.getCry, -1, string.Empty);

        }
        if(dto.getRed>=1)
        {
            this.mainC.mainParaMana.GetBoxRed_SiteiTimes(dto.getRed);
        }
        if (dto.GetGold >= 1)
        {
            for (int i = 0;i<dto.GetGold;i++)
            {
                this.mainC.mainParaMana.GetBoxGoldLV2();
            }
        }

        // The new streak is written with the NotSave setter before UpdateLastDay, whose
        // setPto15Save call comes last.
        parentRenzoku = renzoku;
        DataVIro81Wrapper.inst.SetSin50_NotSave(0, parentRenzoku);
        UpdateLastDay(currentNetDay);
    }
    public void LoguinBonusOpenCheckStart()
    {
        // Passes RoguinBounasGetCheck as the callback; the result arrives later as (mode, time).
        GetTIME.inst.StartFunc(RoguinBounasGetCheck);
    }

    //Func1
    void RoguinBounasGetCheck(int mode, double time)
    {
        WindowUIMana wmana = this.mainC.windowUIMana;

        // Mode 1 means a time was obtained. A later day opens the reward window with that day
        // index, and an equal or earlier day opens it with (0, true, false). Any other mode opens
        // it with (0, false, true).
        if (mode == 1)
        {
            int game0Day = (int)DataVIro81Wrapper.inst.getPto15(14);
            int oyaTimeDayK = (int)(time / 60 / 60 / 24);
            if(oyaTimeDayK>game0Day)
            {
                //ここで新規プレゼント
                wmana.roguinBounasuKakutokuWindowStart(oyaTimeDayK);
            }
            else
            {
                wmana.roguinBounasuKakutokuWindowStart(0, true,false);
            }

        }
        else
        {
            wmana.roguinBounasuKakutokuWindowStart(0,false,true);
        }

    }

    /// <summary>
    /// Daily crystal amount for counter c: base 8; c = 1 adds 2; multiples of 30 add 12, other
    /// multiples of 10 add 7, other multiples of 5 add 2. E.g. 0→8, 1→10, 5→10, 7→8, 10→15, 30→20.
    /// </summary>
    int getRoguinBounasNum(int c)
    {
        int iRet = 8;
        if (c == 0)
        {
            return iRet;
        }
        if (c == 1)
        {
            iRet +=2 ;
        }

        if (c % 10 == 0 && c % 30 != 0)
        {
            iRet += 7;
        }
        else if (c % 30 == 0)
        {
            iRet += 12;
        }
        else if (c % 5 == 0)
        {
            iRet += 2;
        }

        return iRet;
    }

    int getRoguinBounasKyou()
    {
        // A counter of -1 is treated as 0.
        int iLoginBonasuSyuutokusu = (int)DataVIro81Wrapper.inst.getPto15(15);
        if (iLoginBonasuSyuutokusu == -1)
        {
            iLoginBonasuSyuutokusu = 0;
        }
       return getRoguinBounasNum(iLoginBonasuSyuutokusu);

    }

    int getRoguinBounasAsita()
    {
        int iLoginBonasuSyuutokusu = (int)DataVIro81Wrapper.inst.getPto15(15);
        if (iLoginBonasuSyuutokusu == -1)
        {
            iLoginBonasuSyuutokusu = 0;
        }
        // Tomorrow's amount is the one for the counter value after today's.
        iLoginBonasuSyuutokusu++;
        return getRoguinBounasNum(iLoginBonasuSyuutokusu);

    }
    /// <summary>
    /// Slot 14 is only raised, never lowered. Slot 15 is incremented on every call, even on the
    /// same day, after a negative value is clamped to 0, so -1 becomes 1.
    /// </summary>
    void UpdateLastDay(int currentNetDay)
    {
        int game0Day = (int)DataVIro81Wrapper.inst.getPto15(14);
        if(currentNetDay>game0Day)
        {
            game0Day = currentNetDay;

            DataVIro81Wrapper.inst.setPto15notSave(14, game0Day);

        }
        int i= Math.Max(0, (int)DataVIro81Wrapper.inst.getPto15(15));
        i++;
        DataVIro81Wrapper.inst.setPto15Save(15, i);

    }

    public void NormalRoguinBonusGetWinStart(int day, UnityAction closeFunc)
    {
        // Midnight UTC plus the device's UTC offset gives the local clock time at which the UTC
        // day changes; an offset of +9 h shows 09:00:00. That line is added only when the offset
        // is not zero.
        System.DateTime resetAdTime = new System.DateTime(2000, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        TimeSpan curentTZ = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

        string message;

        string t1 = L.g("デイリーボーナス");
        string t2 = L.gTMP("閉じる");
        int igetNum =this.getRoguinBounasKyou();
        int igetNumAsita = this.getRoguinBounasAsita();


        // Amounts of 50 or more return before anything is granted or the day is updated.
        if (igetNum >=50)
        {
            return;
        }


        // Crystals are added before the popup is built, and UpdateLastDay runs after it opens.
        // Both today's and tomorrow's amounts are therefore read from the counter before this
        // claim bumps it.
        this.mainC.mainParaMana.addCrP(igetNum, -1, string.Empty);



        message = L.g("[0]を獲得しました！");
        message = message.Replace("[0]", "  <sprite=\"GALBETIAEmoji\" index=4>x" +igetNum+" ");
        message = message + "\n\n" + L.g("明日のデイリーボーナス") + string.Empty;
        if (curentTZ.TotalSeconds != 0)
        {
            message = message + "<size=19> (" + L.g("更新時間") + " "
                + resetAdTime.Add(curentTZ).ToString("HH:mm:ss") + ")</size>";
        }

        message = message + "\n  <sprite=\"GALBETIAEmoji\" index=4>x" + igetNumAsita;
        if (L.getContry() == 0)
        {
            message += ("\n\n");
            message = message + "<size=75%>" + L.gTMP("ログインボーナスはアイテム取得報酬強化").Replace
            ("[0]", L.gTMP("予言の書"));
        }





        CommonPopWindow comWin = OverloadWindowMana.inst.ComMesageButton1(t1, message, t2, closeFunc);

        // The taller height goes with the extra paragraph appended under the same getContry() == 0
        // condition.
        if (L.getContry() == 0)
        {
            comWin.SetWH(620 + L.LZ(0, 0, 0, 0, 0,30, -30), 410);
            
        }
        else
        {
            comWin.SetWH(620 + L.LZ(0, 0, 0, 0, 0, 30, -30), 380);
        }
        comWin.SetTextSize(26);







        UpdateLastDay(day);
    }

    /// <summary>
    /// Shows the popup without granting anything or updating the day. Because the counter is not
    /// bumped, today's counter value is the amount promised for tomorrow.
    /// </summary>
    public void NormalRoguinBonusNoGetWinStart(UnityAction closeFunc)
    {


        System.DateTime resetAdTime = new System.DateTime(2000, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        TimeSpan curentTZ = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

        string message;
        string t1 = L.g("デイリーボーナス");
        string t2 = L.gTMP("閉じる");
        int igetNum = this.getRoguinBounasKyou();

        message = L.g("今日のデイリーボーナスは");

        message = message + "\n\n\n" + L.g("明日のデイリーボーナス") + string.Empty;
        if (curentTZ.TotalSeconds != 0)
        {
            message = message + "<size=19> (" + L.g("更新時間") + " "
                + resetAdTime.Add(curentTZ).ToString("HH:mm:ss") + ")</size>";
        }

        message = message + "\n  <sprite=\"GALBETIAEmoji\" index=4>x" + igetNum;
        if (L.getContry() == 0)
        {
            message += ("\n\n");
            message = message + "<size=75%>" + L.gTMP("ログインボーナスはアイテム取得報酬強化").Replace
            ("[0]", L.gTMP("予言の書"));
        }
        


        CommonPopWindow comWin = OverloadWindowMana.inst.ComMesageButton1(t1, message, t2, closeFunc);

        if (L.getContry() == 0)
        {
            comWin.SetWH(620 + L.LZ(0, 0, 0, 0, 0, 30, -30), 450);
        }
        else
        {

            comWin.SetWH(620 + L.LZ(0, 0, 0, 0, 0, 30, -30), 420);
        }
    }
    public void NormalRoguinBonusNoNetWinStart()
    {
        string t1 = L.g("デイリーボーナス");
        string t2 = L.gTMP("閉じる");

        string message = L.g("デイリーボーナスはインターネットに");
        message += ("\n\n");
        message += L.g("ネットに接続している場合、正しい時間では");

        // Fixed popup with no close callback.
        CommonPopWindow comWin = OverloadWindowMana.inst.ComMesageButton1(t1, message, t2, null);
        comWin.SetTextAutoMax(24f);
        comWin.SetWH(560, 500);
    }

}
