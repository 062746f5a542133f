using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2822
{
    public static FileInfo elon(string path) => new FileInfo(path);
}
