/*
 * Collects point geometries and turns them into one polygon. Add skips anything that is not a
 * MapPoint and, when a positive tolerance was given, any point the comparer matches to one already
 * stored; ApplyFilter later closes the ring and builds one polygon from the stored points in
 * insertion order.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A class for collecting vertices to create a polygon.
    /// </summary>
    internal class PointCollector : GeometryCollectionBase<MapPoint>
    {
        private readonly MapPointComparerBase _mapPointComparer;
        public ICancelTracker CancelTracker { get; set; }

        public PointCollector(double tolerance)
        {
            // With zero or a negative tolerance no comparer exists, so Add keeps every point,
            // exact repeats included.
            if (tolerance > 0.0)
                _mapPointComparer = new PointDistanceComparer(tolerance);
        }

        protected override GeometryType GeometryType => GeometryType.Polygon;

        #region Overrides
        public override void Add(Geometry geometry)
        {
            if (geometry is not MapPoint mapPoint)
                return;
            // Contains scans the whole list with the comparer, so each Add costs time linear in
            // the points stored so far.
            if (_mapPointComparer != null &&
                geometries.Contains(mapPoint, _mapPointComparer))
                return;
            geometries.Add(mapPoint);
        }

        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> input)
        {
            var vertices = input.OfType<MapPoint>().ToList();
            // No points yields an empty polygon with no spatial reference.
            if (vertices.Count == 0)
                return [PolygonBuilderEx.CreatePolygon((SpatialReference)null)];

            // close the ring
            var first = vertices[0];
            // Only three or more points get closed: A, B, C becomes A, B, C, A; one or two points
            // go to the builder unchanged.
            if (vertices.Count > 2)
                vertices.Add(first);

            var pb = new PolygonBuilderEx { SpatialReference = first.SpatialReference, HasZ = first.HasZ, HasM = first.HasM };
            pb.AddPart(vertices);

            return [pb.ToGeometry()];
        }
        #endregion
    }
}
