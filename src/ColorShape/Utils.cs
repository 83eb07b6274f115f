/*
 * Static helpers for picking random values through UnityEngine.Random, looking up a culture by its
 * English name and reading Unix time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ColorShape
{
    public static class Utils
    {
        public static T GetRandomEnum<T>()
        {
            Array values = Enum.GetValues(typeof(T));
            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to Length-1.
            return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
        }

        public static T GetRandomElement<T>(this List<T> list) {
            // An empty list returns default(T) instead of throwing.
            if (list.Count > 0) {
                return list[UnityEngine.Random.Range(0, list.Count)];
            }
            return default(T);
        }

        public static CultureInfo GetCultureInfoFromSystemLanguageName(string language) {
            // Matches EnglishName exactly and case-sensitively. The first match in enumeration
            // order wins, and the method returns null if nothing matches.
            return CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(x => x.EnglishName == language);
        }

        public static double GetUnixTimestamp()
        {
            // Returns seconds, with a fractional part, since the Unix epoch taken in UTC.
            return DateTime.UtcNow.Subtract (new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
