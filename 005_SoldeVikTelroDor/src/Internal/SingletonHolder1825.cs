using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1825
{
    public static Version cntv(AssemblyName name) => name.Version;
}
