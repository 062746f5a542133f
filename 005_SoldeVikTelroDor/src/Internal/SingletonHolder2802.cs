using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2802
{
    public static System.DateTime eloj(string path) => File.GetLastAccessTime(path);
}
