using System;
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions
{
    /// <summary>
    /// The element with the smallest key, or the default when there is none.
    /// </summary>
    public static T MinByOrDefault<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector) =>
        source.OrderBy(selector).FirstOrDefault();

    public static T MaxOrDefault<T>(this IEnumerable<T> source) => source.DefaultIfEmpty().Max();

    /// <summary>
    /// A uniformly random element; throws when there is none.
    /// </summary>
    public static T Random<T>(this IEnumerable<T> source) => source.ElementAt(UnityEngine.Random.Range(0, source.Count()));

    public static T Random<T>(this IEnumerable<T> source, IRandomProvider random) => source.ElementAt(random.Range(0, source.Count()));

    /// <summary>
    /// A uniformly random element among those that match.
    /// </summary>
    public static T Random<T>(this IEnumerable<T> source, Func<T, bool> predicate) => source.Where(predicate).Random();

    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }

    /// <summary>
    /// Removes and returns the last element.
    /// </summary>
    public static T Pop<T>(this List<T> list)
    {
        var last = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        return last;
    }

    /// <summary>
    /// Indices past the end give the last element.
    /// </summary>
    /// <summary>
    /// Index of the last element that matches, or -1.
    /// </summary>
    public static int FindLastIndex<T>(this IReadOnlyList<T> list, Predicate<T> match)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (match(list[i]))
            {
                return i;
            }
        }

        return -1;
    }

    public static T ElementAtOrLast<T>(this IReadOnlyList<T> list, int index) => list[Math.Min(index, list.Count - 1)];
}
