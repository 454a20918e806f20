/*
 * Static helpers sharing one System.Random: list shuffling, bounded random ints, Unix seconds and
 * mm:ss formatting.
 */
using System;
using System.Collections.Generic;

public class Utils
{
    private static Random rng = new Random();
    private static DateTime startTime = new DateTime(1970, 1, 1);

    public static void Shuffle<T>(ref List<T> list)
    {
        int remaining = list.Count;
        // Fisher–Yates: each pass swaps a random index in 0..remaining into the last unshuffled
        // slot; lists of 0 or 1 items stay unchanged.
        while (remaining > 1)
        {
            remaining--;
            int pick = rng.Next(remaining + 1);
            T swap = list[pick];
            list[pick] = list[remaining];
            list[remaining] = swap;
        }
    }

    public static int GetRandomInt(int max)
    {
        return rng.Next(max);
    }

    public static int GetUnixTime()
    {
        return (int)(DateTime.UtcNow - startTime).TotalSeconds;
    }

    public static string FormatTime(int time)
    {
        int minutes = time / 60;
        int seconds = time % 60;
        // Minutes are not wrapped at 60, e.g. 3725 gives 62:05.
        return string.Format("{0:D2}:{1:D2}", minutes, seconds);
    }
}
