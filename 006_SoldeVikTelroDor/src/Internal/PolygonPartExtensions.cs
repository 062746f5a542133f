using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    // A polygon taken apart: one polygon per outer ring (clockwise), with the holes that follow it.
    internal static class PolygonPartExtensions
    {
        public static IEnumerable<Polygon> ToPartPolygons(this Polygon polygon, SpatialReference spatialReference)
        {
            PolygonBuilderEx builder = null;
            foreach (ReadOnlySegmentCollection ring in polygon.Parts)
            {
                if (builder != null && ring.GetRingDirection() == GeometryExtensions3.RingDirection.Forward)
                {
                    yield return builder.ToGeometry();
                    builder = null;
                }
                builder ??= new PolygonBuilderEx(spatialReference) { HasZ = polygon.HasZ, HasM = polygon.HasM };
                builder.AddPart(ring);
            }
            if (builder != null)
                yield return builder.ToGeometry();
        }
    }
}
