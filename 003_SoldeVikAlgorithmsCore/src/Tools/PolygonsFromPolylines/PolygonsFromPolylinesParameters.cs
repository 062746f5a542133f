/*
 * Values the polylines-to-polygons header writes in declared order: two tolerances, cell size, the
 * extent's four bounds, then segment count.
 */
namespace SoldeVik.Algorithms.Core.Tools.PolygonsFromPolylines
{
    using Geometry;

    public sealed class PolygonsFromPolylinesParameters
    {
        public double Tolerance { get; set; }

        public double DefaultTolerance { get; set; }

        public double CellSize { get; set; }

        public Envelope Extent { get; set; }

        public int SegmentCount { get; set; }
    }
}
