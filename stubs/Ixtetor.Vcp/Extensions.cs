// Stand-in for the Ixtetor.Vcp extension methods on strings and collections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixtetor.Vcp;

public static class VcpExtensions
{
    public static bool IsNullOrWhiteSpace(this string? str) => string.IsNullOrWhiteSpace(str);

    public static bool AddIfNotContains<T>(this ICollection<T> source, T item)
    {
        if (source.Contains(item))
        {
            return false;
        }

        source.Add(item);
        return true;
    }

    public static void RemoveAll<T>(this ICollection<T> source, Func<T, bool> predicate)
    {
        foreach (var item in source.Where(predicate).ToList())
        {
            source.Remove(item);
        }
    }
}
