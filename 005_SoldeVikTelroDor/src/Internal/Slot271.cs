using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot271
{
    public static string GetValue(string path) => Path.GetExtension(path);
}
