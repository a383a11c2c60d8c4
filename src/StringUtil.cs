/*
 * String helpers for left zero-padding, clock-style time text, and a length count in which
 * non-ASCII characters count as two.
 */
using UnityEngine;

public class StringUtil
{
    /// <summary>
    /// 自动补零
    /// </summary>
    /// <param name="str"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    public static string RenewZero(string str, int len)
    {
        // Pads on the left until len is reached; strings already that long are returned unchanged,
        // so ("7", 2) gives "07" and ("123", 2) gives "123".
        while (str.Length < len)
        {
            str = "0" + str;
        }
        return str;
    }

    /// <summary>
    /// 自动判断小时显示
    /// </summary>
    /// <param name="time"></param>
    /// <param name="showHour"></param>
    /// <returns></returns>
    public static string WatchFormat(float time, bool showHour = true)
    {
        string hour,minute, second;
        // Hours are total hours and are not wrapped, so 90000 seconds gives "25".
        hour = RenewZero(Mathf.Floor(time / 3600f).ToString(), 2);
        second = RenewZero((time % 60).ToString(), 2);
        if (showHour)
        {
            // With hours shown, minutes wrap at 60: 3725 seconds gives "01:02:05".
            minute = RenewZero((Mathf.Floor(time / 60f) % 60).ToString(), 2);
            return hour + ":" + minute + ":" + second;
        }
        else
        {
            // Without hours, minutes are not wrapped, so 3725 seconds gives "62:05".
            minute = RenewZero(Mathf.Floor(time / 60f).ToString(), 2);
            return minute + ":" + second;
        }
    }

    /// <summary>
    /// 获取文字的长度
    /// </summary>
    /// <param name="text">判断的文字</param>
    public static int GetTextLength(string text)
    {
        int num = 0;
        for (int i = 0; i < text.Length; i++)
        {
            // Each UTF-16 char above 127 adds 2, so "abc中" counts 5, and each half of a surrogate
            // pair adds 2 on its own.
            if ((int)text[i] > 127)//这个127是因为Encoding.UTF8文字的编码是从127开始//
            {
                num += 2;
            }
            else
            {
                num += 1;
            }
        }
        return num;
    }
}
