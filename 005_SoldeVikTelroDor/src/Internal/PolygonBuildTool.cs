/*
 * Builds the polygon through a PolygonBuilder whose progress callback can end the build via
 * CancelTracker. ApplyFilter drops duplicate points, builds a ring, copies its segments into a
 * builder set up once with the constructor's spatial reference and Z/M flags, then empties that
 * builder for the next call.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A class used to build a polygon from a set of vertices,<br/>
    /// using a polygon builder which reports its progress.
    /// </summary>
    internal sealed class PolygonBuildTool : PointCollector
    {
        private readonly SpatialReference _spatialReference;
        private readonly PolygonBuilderEx _polygonBuilder;

        public PolygonBuildTool(SpatialReference spatialReference, double tolerance, bool hasZ, bool hasM) : base(tolerance)
        {
            _spatialReference = spatialReference;
            // This builder lives as long as the instance, so ApplyFilter must empty it after each
            // use.
            _polygonBuilder = new PolygonBuilderEx { SpatialReference = _spatialReference, HasZ = hasZ, HasM = hasM };
        }

        protected override GeometryType GeometryType => GeometryType.Polygon;

        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> input)
        {
            var vertices = input.OfType<MapPoint>().ToList();
            vertices.RemoveDuplicates();

            var options = new RingOptions { SpatialReference = _spatialReference };
            using var builder = new PolygonBuilder(new ProgressCallbackOptional(OnProgress));
            builder.BuildRing(options);
            builder.AddPoints(vertices);

            var ring = builder.ToPolygon();
            // A null ring counts as no segments, so the result is an empty polygon that still
            // carries the constructor's spatial reference.
            var segments = ring == null ? System.Array.Empty<Segment>() : ring.Parts.SelectMany(p => p).ToArray();
            if (segments.Length != 0)
                _polygonBuilder.AddSegments(segments);

            var polygon = _polygonBuilder.ToGeometry();
            // Without this reset the next call would add its segments to this polygon's.
            _polygonBuilder.SetEmpty();
            return [polygon];
        }

        /// <summary>
        /// Always returns true, so the builder is never told to stop here; stopping is left to
        /// ThrowIfCancellationRequested, and without a tracker the build runs to the end.
        /// </summary>
        private bool OnProgress(int progress)
        {
            var cancelTracker = CancelTracker;
            if (cancelTracker == null)
                return true;
            cancelTracker.ThrowIfCancellationRequested();
            return true;
        }
    }
}
