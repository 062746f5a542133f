using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the registry table of the service locator.
/// </summary>
internal static class SelfInstanceHolder076
{
    public static Dictionary<Type, RegistryBase> fbsk() => new Dictionary<Type, RegistryBase>();
}
