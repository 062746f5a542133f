using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Splits a polyline into single-part polylines.
/// </summary>
internal static class InstanceHolder161
{
    public static IEnumerable<Geometry> eato(Polyline polyline) =>
        polyline == null ? Enumerable.Empty<Geometry>() : polyline.Parts.Select(part => (Geometry)PolylineBuilderEx.CreatePolyline(part, polyline.SpatialReference));
}
