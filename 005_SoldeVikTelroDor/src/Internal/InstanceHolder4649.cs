using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4649
{
    public static string dexh(string path) => Path.GetFileName(path);
}
