/*
 * Wraps a caller-supplied point array as a multipoint, keeping the same reference, so PointCount
 * and Points reflect later changes to it and a null array makes PointCount throw.
 */
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Multipoint2 : Geometry
    {
        private MapPoint2[] points;

        public Multipoint2(MapPoint2[] points)
        {
            this.points = points;
        }

        public override GeometryKind GeometryType
        {
            get { return GeometryKind.Multipoint; }
        }

        public override int PointCount
        {
            get { return this.points.Length; }
        }

        public override MapPoint2[] Points
        {
            get { return this.points; }
        }
    }
}
