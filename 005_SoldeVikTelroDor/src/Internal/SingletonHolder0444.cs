using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder0444
{
    public static AssemblyName cnjf(Assembly assembly) => assembly.GetName();
}
