/*
 * Adds an extension on IGeometryEngine that tests two geometries for one SpatialRelationship by
 * calling the matching engine test, keeping no state.
 */
using System;
using System.Linq;
using log4net;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Plugin
{
    public static class GeometryUtilities
    {
        public static bool HasRelationship(this IGeometryEngine engine, Geometry geometry1, Geometry geometry2, SpatialRelationship relationship)
        {
            switch (relationship)
            {
                case SpatialRelationship.Intersects: return engine.Intersects(geometry1, geometry2);
                // IndexIntersects runs the same exact test as Intersects, so both give the same
                // answer.
                case SpatialRelationship.IndexIntersects: return engine.Intersects(geometry1, geometry2);
                // Only the extents are compared, so overlapping boxes return true even when the
                // shapes never meet.
                case SpatialRelationship.EnvelopeIntersects: return engine.Intersects(geometry1.Extent, geometry2.Extent);
                // Argument order matters here and for Within.
                case SpatialRelationship.Contains: return engine.Contains(geometry1, geometry2);
                case SpatialRelationship.Crosses: return engine.Crosses(geometry1, geometry2);
                case SpatialRelationship.Overlaps: return engine.Overlaps(geometry1, geometry2);
                case SpatialRelationship.Touches: return engine.Touches(geometry1, geometry2);
                case SpatialRelationship.Within: return engine.Within(geometry1, geometry2);
                // Unlisted relations return false instead of throwing.
                default: return false;
            }
        }
    }
}
