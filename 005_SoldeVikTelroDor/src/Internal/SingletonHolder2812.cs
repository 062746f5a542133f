using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2812
{
    public static System.DateTime elol(string path) => File.GetLastWriteTime(path);
}
