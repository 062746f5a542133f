using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2832
{
    public static long elop(FileInfo file) => file.Length;
}
