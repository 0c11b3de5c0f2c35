/*
 * Checks the small helpers: date and duration formatting in DateUtil, the name tables, slow
 * factor, bracket-array parser and scene cleanup in Common, skill cooldown scaling, point distance
 * with null points, and the Rotate component. Tests that change a shared static (SLOW_TIMES,
 * cdRatio) set it back to 1 in a finally block, so a failed assertion cannot leak the value into
 * later tests.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : TestScene
{
    // Seconds that DateUtil turns into the given local time (it adds them to the epoch taken as local time).
    private static int Secs(DateTime local)
    {
        // The offset is taken at the epoch instant, not at the target date. Subtracting it from
        // the naive difference gives seconds that land on the same wall-clock time once they are
        // added to the epoch shifted by that one offset, whatever daylight-saving state the date
        // itself is in.
        TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        return (int)((local - new DateTime(1970, 1, 1)) - offset).TotalSeconds;
    }

    [Fact]
    public void DateUtilFormats()
    {
        // Single-digit month, day, hour and minute show where each format pads with zeros (08:03)
        // and where it does not (3月7日8时, 3/7, 3.7).
        var t1 = new DateTime(2021, 3, 7, 8, 3, 0);
        var t2 = new DateTime(2021, 11, 25, 14, 35, 0);
        int s1 = Secs(t1), s2 = Secs(t2);
        Assert.Equal("2021年3月7日8时", DateUtil.GetTimeYMDMS(s1));
        Assert.Equal("2021年3月7日08:03", DateUtil.GetTimeYMD(s1));
        Assert.Equal("2021年11月25日14:35", DateUtil.GetTimeYMD(s2));
        Assert.Equal("3/7 08:03", DateUtil.GetTimeMDHM(s1));
        Assert.Equal("11/25 14:35", DateUtil.GetTimeMDHM(s2));
        Assert.Equal("3.7", DateUtil.GetTimeMD(s1));
        // Round trips: GetTime returns the naive local DateTime for s2, and ConvertDateTimeInt
        // gives s1 back, so both agree with Secs.
        Assert.Equal(t2, DateUtil.GetTime(s2));
        Assert.Equal(s1, DateUtil.ConvertDateTimeInt(t1));

        // 90061 s = 86400 (1 day) + 3600 (1 h) + 60 (1 min) + 1 s. Zero minutes are dropped but
        // zero seconds are kept: 3600 gives hours and 0秒, and 0 gives only 0秒.
        Assert.Equal("1天1时1分1秒", DateUtil.formatActivities(90061));
        Assert.Equal("1时0秒", DateUtil.formatActivities(3600));
        Assert.Equal("0秒", DateUtil.formatActivities(0));
        // formatOneCount keeps only the largest non-zero unit and truncates. 7199 s is 1 h 59 min
        // 59 s yet shows 1时, and 0 gives an empty string.
        Assert.Equal("1天", DateUtil.formatOneCount(90061));
        Assert.Equal("1时", DateUtil.formatOneCount(7199));
        Assert.Equal("1分", DateUtil.formatOneCount(61));
        Assert.Equal("59秒", DateUtil.formatOneCount(59));
        Assert.Equal("", DateUtil.formatOneCount(0));
        // Seconds are dropped here, so 59 s with no larger unit gives an empty string.
        Assert.Equal("1天1时1分", DateUtil.FormatThreeCount(90061));
        Assert.Equal("", DateUtil.FormatThreeCount(59));
        // Hours are shown only from one hour up and are not wrapped at a day: 90061 s becomes
        // 25:01:01.
        Assert.Equal("02:05", DateUtil.formatTime(125));
        Assert.Equal("01:02:05", DateUtil.formatTime(3725));
        Assert.Equal("25:01:01", DateUtil.formatTime(90061));
        // Whole days become a prefix, and the remainder follows formatTime's rule: 36010 s is
        // 10:00:10 and 59 s is 00:59.
        Assert.Equal("1天 01:01:01", DateUtil.formatDayTime(90061));
        Assert.Equal("10:00:10", DateUtil.formatDayTime(36010));
        Assert.Equal("00:59", DateUtil.formatDayTime(59));
    }

    [Fact]
    public void CommonNamesSlowTimesAndArrays()
    {
        // Byte 9 lies outside both tables. The job name falls back to an empty string, while the
        // pet job name falls back to the same text as 0.
        Assert.Equal(new[] { "全职业", "剑士", "拳手", "法师", "毁灭者", "" },
            Array.ConvertAll(new byte[] { 0, 1, 2, 3, 4, 9 }, Common.GetJobName));
        Assert.Equal(new[] { "全职业", "防御", "攻击", "突袭", "全职业" },
            Array.ConvertAll(new byte[] { 0, 1, 2, 3, 9 }, Common.GetPetJobName));
        try
        {
            // Setting zero reads back as 1.
            Common.SLOW_TIMES = 4;
            Assert.Equal(4, Common.SLOW_TIMES);
            Common.SLOW_TIMES = 0;
            Assert.Equal(1, Common.SLOW_TIMES);
        }
        finally { Common.SLOW_TIMES = 1; }
        // An empty slot reads as 0, and braces and brackets around single items are ignored,
        // leaving only the comma-separated numbers.
        Assert.Equal(new[] { 1, 0, 3 }, Common.GetIexArr("[1,,3]"));
        Assert.Equal(new[] { 4, 5 }, Common.GetIexArr("{[4],5}"));
    }

    [Fact]
    public void ClearSceneRemovesTheSceneWideObjects()
    {
        // boxUI appears twice to check that every match is removed, not just the first.
        string[] names = { "boxUI", "boxUI", "EventSystem", "HeartMan", "CanvasDebug", "UiCanvas", "Main Camera" };
        foreach (string n in names) new GameObject(n);
        new GameObject("keep");
        Common.ClearScene();
        // Both boxUI objects are already unfindable before any frame runs; the other names are
        // checked only after a frame, once deferred destruction is done.
        Assert.Null(GameObject.Find("boxUI"));
        PlayerLoop.RunFrame();
        Assert.All(names, n => Assert.Null(GameObject.Find(n)));
        // An object with an unlisted name survives, so the cleanup goes by name.
        Assert.NotNull(GameObject.Find("keep"));
    }

    [Fact]
    public void SkillCdRatioPointDistanceAndRotate()
    {
        try
        {
            // With ratio 0.5, skill key "a" gets half of its 10 s, while key "k" keeps the full 10
            // s.
            SkillCDInfo.cdRatio = 0.5f;
            Assert.Equal(5f, new SkillCDInfo(1, 10, "a").cdTime);
            Assert.Equal(10f, new SkillCDInfo(1, 10, "k").cdTime);
            SkillCDInfo.cdRatio = 0f;
            // A zero ratio still yields a 1-second cooldown, compared to four decimals.
            Assert.Equal(1f, new SkillCDInfo(1, 10, "a").cdTime, 4);
        }
        finally { SkillCDInfo.cdRatio = 1; }
        // A null point acts as the origin: (3,4) is 5 away from it either way round, and two nulls
        // are 0 apart.
        Assert.Equal(5f, Point.Distance(null, new Point(3, 4)));
        Assert.Equal(5f, Point.Distance(new Point(3f, 4f), null));
        Assert.Equal(0f, Point.Distance(null, null));

        var go = new GameObject("r");
        go.transform.eulerAngles = new Vector3(0, 10, 0);
        go.AddComponent<Rotate>();
        // Three 0.5 s frames turn y from 10 to 160, that is 100 degrees per second, and x stays 0.
        PlayerLoop.RunFrames(3, 0.5f);
        Assert.Equal(160f, go.transform.eulerAngles.y, 3);
        Assert.Equal(0f, go.transform.eulerAngles.x);
    }
}
