/*
 * Static helpers for the time ranking: day numbers from Unix seconds, a percentile from a rank,
 * and a delayed callback through DOTween.
 */
using System;
using UnityEngine.Events;
using DG.Tweening;

//時間ランキングの道具
public class TRankTool
{
    //DayID : UTCの0時で変わる日の番号 i <= unixTime / 86400 < i + 1
    public static int getDayID(double unixTime)
    {
        // Floor keeps negative times in the right day: 172800.5 gives 2, and -1 gives -1.
        return (int)Math.Floor(unixTime / 86400);
    }

    //サーバから来たtime
    public static int getDayID(string unixTime)
    {
        return getDayID(getUnixTime(unixTime));
    }

    public static double getUnixTime(string time)
    {
        return double.Parse(time);
    }

    //順位を上位何%か(1～100)にする
    public static int getZyuni(int rank, int sum)
    {
        // Uses integer math: rank 50 of 200 gives 49*100/200 + 1 = 25, and rank 200 of 200 gives
        // 100.
        int zyuni = (rank - 1) * 100 / sum + 1;
        if (zyuni < 1) zyuni = 1;
        if (zyuni > 100) zyuni = 100;
        return zyuni;
    }

    public static void delay(float time, UnityAction func)
    {
        DOVirtual.DelayedCall(time, func.Invoke);
    }
}
