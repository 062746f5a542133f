using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares strings as the file explorer orders names (written from its caller, ProjectLocationsViewModel):
/// runs of digits by their number, the rest by text, ignoring case.
/// </summary>
internal sealed class StringLogicalComparer : IComparer<string>
{
    public static readonly StringLogicalComparer Instance = new StringLogicalComparer();

    public int Compare(string x, string y)
    {
        if (x == null || y == null)
        {
            return x == null ? (y == null ? 0 : -1) : 1;
        }

        int i = 0, j = 0;
        while (i < x.Length && j < y.Length)
        {
            if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
            {
                int si = i, sj = j;
                while (i < x.Length && char.IsDigit(x[i])) i++;
                while (j < y.Length && char.IsDigit(y[j])) j++;
                string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                int result = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                if (result != 0) return result;
            }
            else
            {
                int result = string.Compare(x, i, y, j, 1, StringComparison.CurrentCultureIgnoreCase);
                if (result != 0) return result;
                i++;
                j++;
            }
        }

        return (x.Length - i).CompareTo(y.Length - j);
    }
}
