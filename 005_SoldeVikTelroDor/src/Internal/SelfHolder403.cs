using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder403
{
    public static string fjyn(string name) => TempFolder.CreateTempFolder(name);
}
