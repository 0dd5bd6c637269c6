/*
 * Static helpers for gameplay and UI code: spawning a pooled effect that unloads itself on a
 * timer, padding lists, shortening counts and price strings, counting days since a saved tick, and
 * reading a number from a purchase id. Apart from the low-memory flag they share no state, so they
 * can be called in any order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelviRio;
using UnityEngine.SceneManagement;
using Spine.Unity;

public class GameUtility
{
    public static bool isLowMemory = false;

    public const float IphoneXTopOffset = 100;
    /// <summary>
    /// Pads the list with defaultValue until index is valid: a list of 2 with index 4 gains 3
    /// entries, and a negative index adds nothing.
    /// </summary>
    public static void AutoExpandList<T>(List<T> list, int index, T defaultValue)
    {
        while (index >= list.Count)
        {
            list.Add(defaultValue);
        }
    }

    public const int ChristmasLevelOffset = 10000;

    /// <summary>
    /// Spawns the effect through GameMain. When timer is positive, the effect is unloaded after
    /// that many seconds and cb runs after that. When timer is zero or less, the effect stays and
    /// this method never calls cb. A failed load calls cb at once and returns null.
    /// </summary>
    public static GameObject PlayPooledAuto(string path, Transform parent, Vector3 worldPosition, Vector3 localScale, Quaternion localRot, Callback cb=null, float timer = 1.0f)
    {
        GameObject eff = GameMain.Instance.LoadObject(path, worldPosition);


        if (eff == null)
        {
            if (cb != null)
            {
                cb();
            }

            return null;
        }
        eff.transform.position = worldPosition;
        eff.transform.localScale = localScale;
        eff.transform.localRotation = localRot;
        eff.transform.SetParent(parent, true) ;
        eff.transform.localScale = localScale;
        if (timer > 0f)
        {
            SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(timer, ()=>
            {
                GameMain.UnloadObject(eff);
                if (cb != null)
                {
                    cb();
                }
            });
        }
        return eff;
    }

    /// <summary>
    /// Integer division truncates, so 123456 becomes 123K, while 99999 is returned unchanged.
    /// </summary>
    public static string TransformToShorterForm(int number)
    {
        if (number < 100000)
            return number.ToString();
        else
            return (number / 1000).ToString() + "K";
    }

    public static bool NeedUsingDefaultFont()
    {
        return false;
    }
    public static float GetFontScaleFactor()
    {
        return 1f;
    }


    /// <summary>
    /// Upper-cases the string, then drops its leading run of letters, so "usd4.99" becomes "4.99".
    /// If every character is a letter, i stays 0 and the whole string is returned.
    /// </summary>
    public static string ShortenPriceString(string origin)
    {
        origin = origin.ToUpper();

        char[] chars = origin.ToCharArray();
        if (chars.Length <= 0)
        {
            return origin;
        }

        int i = 0;
        for (int l = 0; l < chars.Length; l++)
        {
            if ((chars[l] >= 'A' && chars[l] <= 'Z'))
            {
                continue;
            }

            i = l;
            break;
        }

        return origin.Substring(i);
    }

    public static bool IsInThemeTime()
    {
        return false;
    }

    public static bool IsInEventTime()
    {
        return false;
    }


    /// <summary>
    /// Counts calendar days with the saved day as day 1. Saved at 10:00 and current at 15:00 the
    /// same day gives 0 + 1 = 1. Current at 09:00 the next day gives 1.375, truncated to 1, plus 1
    /// = 2.
    /// </summary>
    public static long CalculateTheDayAfterTick(long tick, DateTime current)
    {
        DateTime dtt = DateTime.MinValue.AddTicks(tick);

        DateTime savedDate = new DateTime(dtt.Year, dtt.Month, dtt.Day);

        return (long)(current - savedDate).TotalDays + 1;
    }

    /// <summary>
    /// Strips the fixed prefix wherever it appears and parses the rest; anything unparsable gives
    /// 0.
    /// </summary>
    public static int SwitchDiamondIdToInt(string id)
    {
        int num = 0;
        int.TryParse(id.Replace("com.example.puzzle.diamond", string.Empty), out num);
        return num;
    }
}
