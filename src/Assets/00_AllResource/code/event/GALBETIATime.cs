/*
 * Converts between DateTime and whole Unix seconds, formats times and offsets as strings, and
 * counts failed checks that two timestamps are at least 180 apart.
 */
using System;

public class GALBETIATime {
    public static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public static int MissRightTimeCount = 0;

    public static double GetTimeZoneOffSetSec() {
        // The local offset from UTC in whole seconds; UTC+9 gives 32400.
        return Math.Floor(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds);
    }
    public static string getTimeZoneOffSet() {
        TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
        // Adds the absolute offset to the epoch to format it as HH:mm:ss and puts '-' in front for
        // negative offsets, so -5:30 becomes "-05:30:00".
        return (offset.Ticks < 0 ? "-" : "") + UnixEpoch.Add(offset.Duration()).ToString("HH:mm:ss");
    }

    static double toUnixTime(DateTime dateTime) {
        dateTime = dateTime.ToUniversalTime();
        // Converts to UTC first, then floors, so fractional seconds are dropped.
        return Math.Floor(dateTime.Subtract(UnixEpoch).TotalSeconds);
    }
    public static double getNowTime() {
        return toUnixTime(DateTime.Now);
    }
    public static DateTime FromUnixTime(double unixTime) {
        return UnixEpoch.AddSeconds(unixTime);
    }
    public static string getStrHMS(double unixTime) {
        // The "m:s" format has no padding and drops hours: 3725 seconds gives "2:5".
        return FromUnixTime(unixTime).ToString("m:s");
    }

    public static string strDataTime() {
        return strDataTime(DateTime.Now);
    }
    public static string strDataTime(DateTime t) {
        return t.Year + "/" + t.Month + "/" + t.Day + " " + t.Hour + ":" + t.Minute + ":" + t.Second;
    }
    public static string GetTimeFromtDataTime(DateTime t) {
        return t.Hour + ":" + t.Minute + ":" + t.Second;
    }
    public static string timeStringFromSec(int time) {
        // Example: 3725 gives hour 1, min 2, sec 5, so "1:2:5", without zero padding.
        int sec = time % 60;
        int min = time / 60 % 60;
        int hour = time / 3600;
        return hour + ":" + min + ":" + sec;
    }

    /// <summary>
    /// Returns true when the two times are at least 180 apart in either order; otherwise it adds
    /// one to MissRightTimeCount, which nothing here resets.
    /// </summary>
    public static bool CheckRightTime(double t1, double t2) {
        bool ok = GALBETIAMath.adsSa(t1, t2) >= 180;
        if (!ok) {
            MissRightTimeCount++;
        }
        return ok;
    }
}
