/*
 * Converts second or millisecond counts since the Unix epoch into local DateTime values and back,
 * and formats timestamps or durations as strings with Chinese unit characters. Every timestamp
 * conversion starts from the same epoch passed through the current time zone's ToLocalTime, so
 * GetDateTimeBySeconds and ConvertDateTimeInt undo each other to the whole second. The duration
 * formatters split a total of seconds into days, hours, minutes and seconds by integer division.
 * They differ only in which units they show and how they pad them.
 */
using System;  
using UnityEngine;
public class DateUtil
{
    /// <summary>
    /// 通过总秒数得到时间。传进来的是utc 时间。注意转化为东八区时间
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static System.DateTime GetDateTimeBySeconds(int seconds)
    {
        // The seconds are added after the epoch is localised, so the result carries the offset of
        // the zone the machine reports rather than a fixed one.
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(seconds);
    }


    /// <summary>
    /// 将毫秒转化为时间格式
    /// </summary>
    /// <param name="msec"></param>
    /// <returns></returns>
    public static System.DateTime GetDateTimeByMiliSeconds(double msec)
    {
        // Uses the same localised epoch as GetDateTimeBySeconds, but takes the count in
        // milliseconds as a double.
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(msec);
    }

    /// <summary>
    /// 将时间字符串(它的格式可以自己定制)转化为时间
    /// </summary>
    /// <param name="Str"></param>
    /// <returns></returns>
    public static System.DateTime GetDateTimeByStr(String Str)
    {
        // Formats the current time with the pattern Str and parses that text back. A pattern such
        // as yyyy-MM-dd yields today at midnight, and text that Parse cannot read throws
        // FormatException.
        return DateTime.Parse(System.DateTime.Now.ToString(Str));
    }




    /// <summary>
    /// 将C#服务器传的时间戳转成时间格式
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime GetTime(object timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by ten million, turning them into
        // 100-nanosecond ticks for TimeSpan; 5 becomes 50000000 ticks, which is 5 seconds. A null
        // timestamp concatenates to 0000000 and gives the epoch, and non-integer text makes
        // long.Parse throw.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    /// <summary>
    /// 获取时间 年月日 时，传进去的是秒
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string GetTimeYMDMS(int timeStamp)
    {
        DateTime date = DateUtil.GetDateTimeBySeconds(timeStamp);
        // No field is zero-padded, so hour 9 prints as 9时.
        string time = date.Year.ToString() + "年" + date.Month + "月" + date.Day + "日" + date.Hour + "时";
        return time;
    }

    /// <summary>
    /// 获取时间 年月日 时, 传进去的是秒
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string GetTimeYMD(int timeStamp)
    {
        DateTime date = DateUtil.GetDateTimeBySeconds(timeStamp);
        string time = date.Year.ToString() + "年" + date.Month + "月" + date.Day + "日";
        // Hour and minute are padded to two digits and appended right after 日 with no space; hour
        // 9 and minute 7 add 09:07.
        if (date.Hour < 10)
        {
            time += "0" + date.Hour;
        }
        else
        {
            time += date.Hour;
        }
        time += ":";
        if (date.Minute < 10)
        {
            time += "0" + date.Minute;
        }
        else
        {
            time += date.Minute;
        }
        return time;
    }

    /// <summary>
    /// 获取时间 年月日 时, 传进去的是秒
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string GetTimeMDHM(int timeStamp)
    {
        DateTime date = DateUtil.GetDateTimeBySeconds(timeStamp);
        // Month and day stay unpadded while hour and minute are padded, giving M/D HH:mm.
        string time = date.Month + "/" + date.Day + " ";
        if (date.Hour < 10)
        {
            time += "0" + date.Hour;
        }
        else
        {
            time += date.Hour;
        }
        time += ":";
        if (date.Minute < 10)
        {
            time += "0" + date.Minute;
        }
        else
        {
            time += date.Minute;
        }
        return time;
    }

    /// <summary>
    /// 挖宝用的时间
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string GetTimeMD(int timeStamp)
    {
        DateTime date = DateUtil.GetDateTimeBySeconds(timeStamp);
        // Month and day without padding, year or time of day.
        return date.Month + "." + date.Day;
    }

    /// <summary>
    /// 转成服务器时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int ConvertDateTimeInt(DateTime time)
    {
        DateTime st = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // This is the inverse of GetDateTimeBySeconds, and the cast to int drops any fractional
        // second.
        return (int)(time - st).TotalSeconds;
    }

    /// <summary>
    /// 格式化活动的时间：活动剩余的时间最大的单位为天，且时间为秒
    /// </summary>
    /// <param name="totalSeconds">秒时间数据</param>
    /// <returns></returns>
    public static string formatActivities(int totalSeconds)
    {
        // Example: 90061 seconds gives day 1, hour 1, minute 1 and second 1, and the method
        // returns 1天1时1分1秒. Whole days and hours are multiples of 60 seconds, so second always
        // equals totalSeconds % 60.
        int day = totalSeconds / 86400;
        //时
        int hour = (totalSeconds - day * 24 * 3600) / 3600;
        //分
        int minute = (totalSeconds - (day * 24 * 3600 + hour * 3600)) / 60;
        //秒
        int second = (totalSeconds - hour * 3600) % 60;
        string result = string.Empty;
        // Zero days, hours and minutes are skipped, but seconds always appear, so 3600 gives 1时0秒
        // and 0 gives 0秒.
        if (day > 0)
        {
            result = result + day + "天";
        }
        if (hour > 0)
        {
            result = result + hour + "时";
        }

        if (minute > 0)
        {
            result = result + minute + "分";
        }
        if (second == 0)
        {
            result += "0秒";
        }
        else
        {
            result = result + second + "秒";
        }
        return result;
    }

    /// <summary>
    /// 格式化只包含一位的时间:如果剩余时间比小于某个数量级的时间，则该时间取整，并且舍弃低位的时间。
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    public static string formatOneCount(int totalSeconds)
    {
        //天
        int day = totalSeconds / 86400;
        //时
        int hour = (totalSeconds - day * 24 * 3600) / 3600;
        //分
        int minute = (totalSeconds - (day * 24 * 3600 + hour * 3600)) / 60;
        //秒
        int second = (totalSeconds - hour * 3600) % 60;
        string result = string.Empty;
        // Only the largest non-zero unit is returned, truncated rather than rounded: 7199 seconds
        // gives 1时, 59 gives 59秒, and 0 gives an empty string.
        if (day > 0)
        {
            result = result + day + "天";
            return result;
        }
        if (hour > 0)
        {
            result = result + hour + "时";
            return result;
        }

        if (minute > 0)
        {
            result = result + minute + "分";
            return result;
        }
        if (second > 0)
        {
            result = result + second + "秒";
            return result;
        }
        return result;
    }

    /// <summary>
    /// 格式化包含3位为一段的时间：如果剩余时间比小于某个数量级的时间，则该时间取整，并且保留两位的时间数字
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    public static string FormatThreeCount(int totalSeconds)
    {
        //天
        int day = totalSeconds / 86400;
        //时
        int hour = (totalSeconds - day * 24 * 3600) / 3600;
        //分
        int minute = (totalSeconds - (day * 24 * 3600 + hour * 3600)) / 60;
        // Seconds are never shown, so any total under 60 returns an empty string, and 3661 gives
        // 1时1分.
        string result = string.Empty;
        if (day > 0)
        {
            result = result + day + "天";
        }
        if (hour > 0)
        {
            result = result + hour + "时";
        }

        if (minute > 0)
        {
            result = result + minute + "分";
        }
        return result;
    }

    /// <summary>
    /// 格式化成00：00：00的格式
    /// </summary>
    /// <param name="totalSeconds"></param>
    public static string formatTime(int totalSeconds)
    {
        //时
        int hour = totalSeconds / 3600;
        //分
        int minute = (totalSeconds - hour * 3600) / 60;
        //秒
        int second = (totalSeconds - hour * 3600) % 60;

        string result1 = string.Empty;
        // Hours are not folded into days and are left out when zero: 3725 gives 01:02:05, 65 gives
        // 01:05 and 360000 gives 100:00:00.
        if (hour > 0 && hour < 10)
        {
            result1 = result1 + "0" + hour + ":";
        }else if (hour >= 10)
        {
            result1 = result1 + hour + ":";
        }
        if (minute < 10)
        {
            result1 = result1 + "0" + minute;
        }else
        {
            result1 = result1 + minute;
        }
        if (second < 10)
        {
            result1 = result1 + ":0" + second;
        }else
        {
            result1 = result1 + ":" + second;
        }
        return result1;
    }
   

    /// <summary>
    /// 格式化成1天/5天 4:04：30的格式---装备副本
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    public static string formatDayTime(int totalSeconds)
    {
        // Unlike formatTime, whole days are taken off first and only the remainder feeds the
        // hours, so hours stay below 24 and 90061 gives 1天 01:01:01.
        int dayTotal = totalSeconds / 86400;
        totalSeconds = totalSeconds - 86400 * dayTotal;
        //时
        int hour = totalSeconds / 3600;
        totalSeconds = totalSeconds - 3600 * hour;
        //分
        int minute = totalSeconds / 60;
        //秒
        int second = totalSeconds % 60;

        string ret = string.Empty;
        if (dayTotal > 0) { ret += "" + string.Empty + dayTotal + "天 "; }
        if (hour > 0 && hour < 10)
        {
            ret = ret + "0" + hour + ":";
        }   else if (hour >= 10)        {
            ret = ret + hour + ":";
        }
        if (minute < 10)
        {
            ret = ret + "0" + minute;
        }
        else
        {
            ret = ret + minute;
        }
        if (second < 10)
        {
            ret = ret + ":0" + second;
        }
        else
        {
            ret = ret + ":" + second;
        }
        return ret;
    }
}
