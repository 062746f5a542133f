using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends KML features to a list.
/// </summary>
internal static class InstanceHolder4832
{
    public static void eero(List<KmlFeature> features, IEnumerable<GroundOverlay> overlays) => features.AddRange(overlays);
}
