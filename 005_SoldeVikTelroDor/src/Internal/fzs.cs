using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The items without the ones equal to the item before them.
/// </summary>
internal static class fzs
{
    public static IEnumerable<T> ckpf<T>(IEnumerable<T> items, Func<T, T, bool> equals)
    {
        bool first = true;
        T previous = default;
        foreach (T item in items)
        {
            if (first || !equals(previous, item))
                yield return item;
            previous = item;
            first = false;
        }
    }
}
