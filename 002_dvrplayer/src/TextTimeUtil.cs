/*
 * Static text helpers that format millisecond durations as hh:mm:ss, reduce millisecond values to
 * whole seconds, and cut strings to a length with an ellipsis.
 */
using UnityEngine;

public class TextTimeUtil
{

    public static string TransTime(long time)
    {
        string ss = "00:00:00";
        if (time > 0)
        {
            float floatTime = (float)time;
            // Seconds are truncated. 3725000 ms is 3725 s, split into 62 min 5 s and then 1 h 2
            // min, printed as "01:02:05". Zero or negative input keeps "00:00:00".
            int secTime = (int)(floatTime / 1000);
            int hTime = 0;
            int mTime = 0;
            int dTime = 0;
            if (secTime >= 60)
            {
                mTime = secTime / 60;
                dTime = secTime % 60;
            }
            else
            {
                dTime = secTime;
            }
            if (mTime >= 60)
            {
                hTime = mTime / 60;
                mTime = mTime % 60;
            }
            ss = TimeToStr(hTime) + ":" + TimeToStr(mTime) + ":" + TimeToStr(dTime);
        }
        return ss;
    }

    private static string TimeToStr(int time)
    {
        // Pads 0 to 9 with a leading zero; larger values, such as hours past 99, print in full.
        if (time > 9)
            return time.ToString();
        else
            return "0" + time.ToString();

    }

    /// <summary>
    /// 返回单位为毫秒
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>

    public static long GetTime(long time)
    {
        long mTime = 0;
        if (time > 0)
        {
            float floatTime = (float)time;
            int secTime = (int)(floatTime / 1000);
            int hTime = 0;
            int mmTime = 0;
            int dTime = 0;
            if (secTime > 60)
            {
                mmTime = secTime / 60;
                dTime = secTime % 60;
            }
            else
            {
                dTime = secTime;
            }
            if (mmTime > 60)
            {
                hTime = mmTime / 60;
                mmTime = mmTime % 60;
            }
            // Splitting and recombining gives back the whole seconds times 1000, so the effect is
            // dropping the milliseconds: 61500 returns 61000.
            return ((hTime * 3600) + (mmTime * 60) + dTime) * 1000;
        }
        return 0L;
    }

    /// <summary>
    /// 截取字符串
    /// </summary>
    /// <param name="text">原始字符串</param>
    /// <param name="len">截取长度</param>
    /// <returns></returns>
    public static string CutString(string text, int len)
    {
        // text must be non-null. ("abcdef", 3) gives "abc...", and a len at or above the length
        // returns text unchanged.
        if (len < text.Length)
        {
            return text.Substring(0, len) + "...";
        }
        return text;
    }
}
