/*
 * Collects point inputs tagged with object ids, hands them to a FeatureSerializer, builds polygons
 * against a shell with optional holes, and returns the resulting polygons with their ids in the
 * query's spatial reference. Points gathered by AddGeometry reach the serializer only when Flush
 * is called. BuildPolygons sets the envelope and writes the shell, and GetResult converts what the
 * serializer yields. SetSpatialReference should be called before GetResult is enumerated, since
 * the stored reference is read at that point.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonBuilder3 : IDisposable
    {
        private readonly FeatureSerializer _soap;
        private SpatialReference _queryCrs;
        /// <summary>
        /// Grows with every AddGeometry call and is never cleared, so each Flush hands over all
        /// points added so far.
        /// </summary>
        private readonly List<GeometryRecord<MapPoint2>> _inputPointsWithOid = [];
        private bool _disposedValue;

        public PolygonBuilder3(ProgressCallback progressCallback)
        {
            // The callback is wrapped in a lambda, so a null progressCallback only fails when the
            // serializer invokes it.
            _soap = new FeatureSerializer(new ProgressCallbackOptional(i => progressCallback(i)));
        }

        public void SetSpatialReference(SpatialReferenceSource3 source)
        {
            _queryCrs = source.SpatialReference;
        }

        /// <summary>
        /// Adds the input points.
        /// </summary>
        /// <param name="oid">The oid.</param>
        /// <param name="geometry">The geometry.</param>
        public void AddGeometry(long oid, Geometry geometry)
        {
            // A multipoint contributes one record per point, all sharing the same oid; a MapPoint
            // adds one record, and any other geometry type is ignored.
            if (geometry is Multipoint multiPoints)
            {
                int numPoints = multiPoints.PointCount;
                for (int i = 0; i < numPoints; ++i)
                {
                    var pt = multiPoints.Points[i];

                    _inputPointsWithOid.Add(new GeometryRecord<MapPoint2>(GeometryConversions.ToPoint2D(pt), oid));
                }

                return;
            }

            if (geometry is MapPoint point)
            {
                _inputPointsWithOid.Add(new GeometryRecord<MapPoint2>(GeometryConversions.ToPoint2D(point), oid));
            }
        }

        /// <summary>
        /// Commits the collected input points.
        /// </summary>
        public void Flush()
        {
            _soap.SetFeatures(_inputPointsWithOid);
        }

        /// <summary>
        /// Adds the input polygon.
        /// </summary>
        /// <param name="envelope">The envelope</param>
        /// <param name="polygon">The polygon.</param>
        /// <param name="holes">The holes.</param>
        /// <returns></returns>
        public int BuildPolygons(Envelope envelope, Segment[] polygon, IEnumerable<Segment[]> holes)
        {
            _soap.SetParameters(GeometryConversions.ToEnvelopeData2D(envelope));
            // The outer ring becomes the first part of a Polyline2 and each hole array is appended
            // as a further part; a null holes sequence leaves a one-part shell.
            var shell = new Polyline2(polygon.Select(GeometryConversions.ToSegment2D).ToArray());

            if (holes != null)
            {
                foreach (var hole in holes)
                {
                    shell.AddPart(hole.Select(GeometryConversions.ToSegment2D).ToArray());
                }
            }

            return _soap.WriteFeature(shell);
        }

        /// <summary>
        /// Gets the resulting polygons with their object ids.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<(Polygon polygon, long oid)> GetResult()
        {
            // Iterator body: nothing runs until the caller enumerates, and _queryCrs is read at
            // that time rather than when GetResult is called.
            foreach (var (shell, oid) in _soap.GetResult())
            {
                var polygon = GeometryConversions.ToPolygon(shell);
                yield return (PolygonBuilderEx.CreatePolygon(polygon, _queryCrs), oid);
            }
        }

        private void Dispose(bool disposing)
        {
            if (_disposedValue)
            {
                return;
            }

            if (disposing)
            {
                _soap.Dispose();
            }

            _disposedValue = true;
        }

        /// <summary>
        /// Releases all resources used by this <see cref="PolygonBuilder3" /> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
