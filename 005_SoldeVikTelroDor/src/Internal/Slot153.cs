using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot153
{
    public static string cotu(string first, string second) => Path.Combine(first, second);

    public static string Combine(string first, string second) => Path.Combine(first, second);
}
