using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A value as the text shown for it.
/// </summary>
internal static class SingletonHolder0086
{
    public static string cxku(object value) => Convert.ToString(value, StaticHolder140.cwii());
}
