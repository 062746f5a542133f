using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class actl
{
    public static string efmk() => Path.GetRandomFileName();
}
