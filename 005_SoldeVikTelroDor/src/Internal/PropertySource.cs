using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The spatial references a spatial reference parameter offers: its own.
/// </summary>
internal static class PropertySource
{
    public static IEnumerable<ISpatialReference> evdp(ISpatialReference spatialReference) => new[] { spatialReference };
}
