using System.Collections;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares two values with a comparer.
/// </summary>
internal static class SingletonHolder0156
{
    public static int cxli(IComparer comparer, object x, object y) => comparer.Compare(x, y);
}
