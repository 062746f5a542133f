using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4717
{
    public static bool cuhq(string path) => Directory.Exists(path);
}
