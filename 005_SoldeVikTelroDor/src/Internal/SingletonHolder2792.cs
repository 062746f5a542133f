using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2792
{
    public static System.DateTime eloh(string path) => File.GetCreationTime(path);
}
