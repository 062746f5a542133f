using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0529
{
    public static string crni(AssemblyName name) => name.Name;

    public static string crni(string path) => System.IO.Path.GetDirectoryName(path);
}
