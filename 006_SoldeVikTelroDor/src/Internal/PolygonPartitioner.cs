/*
 * Splits a polygon into its parts and yields, for each non-empty part, a lazy sequence of tuples
 * holding a map point, a part index and a distance. The constructor creates the feature source
 * that vertex enumeration reads. SetSpatialContext should run before enumeration, because until
 * then the points are created with a null spatial reference. Dispose releases the feature source
 * once.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonPartitioner : IDisposable
    {
        private readonly FeatureSource _featureSource;
        private SpatialReference _spatialReference;
        private bool _disposed;

        public PolygonPartitioner(ProgressNotifier progressNotifier)
        {
            _featureSource = SingletonHolder4384.CreateFeatureSource(progressNotifier);
        }

        public void SetSpatialContext(SpatialContext spatialContext)
        {
            _spatialReference = SingletonHolder2904.xfg(spatialContext);
        }

        public IEnumerable<IEnumerable<Tuple<MapPoint, int, double>>> EnumeratePartitions(Polygon polygon)
        {
            // Null or empty input yields no partitions at all, not an empty one.
            if (polygon is null || GeometryChecks.IsEmpty(polygon))
                yield break;

            // When the provider reports a count of 1, the polygon is enumerated whole and the
            // split is skipped.
            if (PointCountProvider.GetCount(polygon) == 1)
            {
                yield return EnumerateVertices(polygon);
                yield break;
            }

            foreach (var part in SingletonHolder3214.xhq(polygon, null))
            {
                // Empty parts are skipped, so callers never receive an empty vertex sequence from
                // here.
                if (GeometryChecks.IsEmpty(part))
                    continue;
                yield return EnumerateVertices(part);
            }
        }

        /// <summary>
        /// Runs lazily, so the feature source and spatial reference are read only when the caller
        /// iterates.
        /// </summary>
        private IEnumerable<Tuple<MapPoint, int, double>> EnumerateVertices(Polygon polygon)
        {
            var vertices = SingletonHolder4474.EnumerateVertices(_featureSource, SingletonHolder1994.wyg(polygon));
            foreach (var vertex in vertices)
            {
                var mapPoint = SingletonHolder0734.CreateMapPoint(SingletonHolder2324.ToCoordinate(vertex.Value), _spatialReference);
                yield return Tuple.Create<MapPoint, int, double>(mapPoint, (int)SingletonHolder4484.GetIndex(vertex), SingletonHolder4494.GetTag(vertex));
            }
        }

        private void Dispose(bool disposing)
        {
            // Calls after the first return at once, so the feature source is released at most
            // once.
            if (_disposed)
                return;
            if (disposing)
                SingletonHolder2994.xfy(_featureSource);
            _disposed = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }
    }

    internal sealed class SpatialContext : SpatialReferenceBase
    {
        public SpatialContext()
        {
        }
    }
}
