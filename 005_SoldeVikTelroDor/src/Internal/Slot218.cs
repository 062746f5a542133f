using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot218
{
    public static string Escape(AssemblyName name) => Uri.EscapeDataString(name.Version.ToString());
}
