using System.Reflection;
using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds a resource manager over the named resources of an assembly.
/// </summary>
internal static class SingletonHolder3615
{
    public static ResourceManager cohq(string baseName, Assembly assembly) => new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(baseName, assembly);

    public static ResourceManager CreateResourceManager(string baseName, Assembly assembly) => cohq(baseName, assembly);
}
