/*
 * Turns a signed byte count into a short text with a power-of-1024 unit.
 */
using System;
namespace SoldeVik.TelroDor.Internal;

internal static class ByteFormatter
{
    public static string FormatBytes(long i, int decimals = 0)
    {
        if (i == 0)
            return "0 Bytes";
        // Get absolute value
        long absolute_i = Math.Abs(i);
        // Determine the suffix and readable value
        int suffix = (int)Math.Floor(Math.Log(absolute_i, 1024));
        // The unit index is the floor of the base-1024 logarithm, so 1536 gives index 1 and, with
        // one decimal, 1.5, shown as "1.5 KB".
        double readable = Math.Round(absolute_i / Math.Pow(1024, suffix), decimals);
        // The rounding works on the absolute value, and the original sign is put back here.
        return $"{Math.Sign(i) * readable} {suffixes[suffix]}";
    }

    private static readonly string[] suffixes =
                new string[] { "Bytes", "KB", "MB", "GB", "TB", "PB", "EB" };
}
