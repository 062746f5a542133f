/*
 * Base of the part's own plain geometries (MapPoint2, Multipoint2, Polygon2, Polyline2, Envelope3),
 * the geometries the add-in hands to the algorithms library's engine as bytes. The part's files
 * name it under the algorithms library's namespace, as the part's own copy of that library's base:
 * its members are typed with the part's geometry kinds and points.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.Algorithms.Core.Geometry
{
    internal abstract class Geometry
    {
        public abstract GeometryKind GeometryType { get; }

        public abstract int PointCount { get; }

        public abstract MapPoint2[] Points { get; }
    }
}
