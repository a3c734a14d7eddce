/*
 * Shared helpers: short number text, delayed actions, a once-a-day check, offline time kept in
 * PlayerPrefs, and parsing a list of integers.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public static class EasyCode
{
    private static readonly string[] units = { "K", "M", "B", "T" };

    public static string LongString(long number)
    {
        if (number > -1000 && number < 1000)
        {
            return number.ToString();
        }
        decimal value = number;
        int unit = -1;
        while (Math.Abs(value) >= 1000 && unit < units.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        // 1234567 becomes 1.234567 with unit M, then is truncated to "1.23M". Past T the value
        // stays in T, so 5e15 prints "5000T", and -1500 prints "-1.5K".
        value = Math.Truncate(value * 100) / 100;
        return value.ToString("0.##", CultureInfo.InvariantCulture) + units[unit];
    }

    public static IEnumerator DelayInvoke(Action action, float seconds)
    {
        // WaitForSeconds uses scaled time, so lowering Time.timeScale delays the action.
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// Returns true on the first call of each local calendar day, recording that day; later calls
    /// on the same day return false.
    /// </summary>
    public static bool LoginSpacing()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        if (PlayerPrefs.GetString("LoginDay", string.Empty) == today)
        {
            return false;
        }
        PlayerPrefs.SetString("LoginDay", today);
        return true;
    }

    public static void OfflineTime()
    {
        PlayerPrefs.SetString("OfflineTime", DateTime.UtcNow.Ticks.ToString());
    }

    public static double GetOfflineSecond()
    {
        long ticks;
        if (!long.TryParse(PlayerPrefs.GetString("OfflineTime", string.Empty), out ticks))
        {
            return 0;
        }
        // Seconds since the last OfflineTime call, measured in UTC; 0 if nothing was stored.
        return (DateTime.UtcNow.Ticks - ticks) / (double)TimeSpan.TicksPerSecond;
    }

    public static int[] GetInts(this string str, char separator)
    {
        string[] parts = str.Split(separator);
        int[] ints = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            // Any part that is not an integer, an empty one included, throws FormatException.
            ints[i] = int.Parse(parts[i]);
        }
        return ints;
    }
}
