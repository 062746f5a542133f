using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1815
{
    public static AssemblyName cntt(Assembly assembly) => assembly.GetName();
}
