using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SharedHolder331
{
    public static string dcyd() => Path.GetTempPath();
}
