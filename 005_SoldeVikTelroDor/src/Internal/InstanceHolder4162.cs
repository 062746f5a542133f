using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a list of KML features.
/// </summary>
internal static class InstanceHolder4162
{
    public static List<KmlFeature> eemk() => new List<KmlFeature>();
}
