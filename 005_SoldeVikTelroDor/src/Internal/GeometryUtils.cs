using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class SpatialReferenceBase
    {
        protected SpatialReferenceBase()
        {
        }

        public SpatialReference SpatialReference { get; set; }
    }

    internal sealed class SpatialReferenceSource3 : SpatialReferenceBase
    {
    }

    internal sealed class GeometryQuery : SpatialReferenceBase
    {
        public Envelope Extent { get; set; }

        public GeometryType GeometryType { get; set; }

        public SeekOrigin Relation { get; set; } = SeekOrigin.End;

        public double Tolerance { get; set; } = 1.1;

        public bool ExcludeEmpty { get; set; }

        public bool ReturnZ { get; set; }
    }

    /// <summary>
    /// Class GeometryAccumulator2.
    /// </summary>
    internal sealed class GeometryAccumulator2 : IDisposable
    {
        private readonly GeometryExporter2 _geometryEngine;
        private SpatialReference _spatialReference;
        private bool _disposedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometryAccumulator2"/> class.
        /// </summary>
        public GeometryAccumulator2()
        {
            _geometryEngine = new GeometryExporter2(null);
        }

        /// <summary>
        /// Applies the query settings and extent.
        /// </summary>
        /// <param name="query">The query.</param>
        public void Open(GeometryQuery query)
        {
            _spatialReference = query.SpatialReference;

            var options = new ExportOptions5
            {
                Relation = query.Relation,
                Tolerance = query.Tolerance,
                ExcludeEmpty = query.ExcludeEmpty,
                ReturnZ = query.ReturnZ,
            };

            _geometryEngine.SetOptions(options);
            _geometryEngine.SetGeometryKind(GeometryConversions.ToGeometryKind(query.GeometryType));
            _geometryEngine.SetExtent(GeometryConversions.ToEnvelope2D(query.Extent));
        }

        /// <summary>
        /// Sets the extent.
        /// </summary>
        /// <param name="envelope">The envelope.</param>
        public void SetExtent(Envelope envelope)
        {
            var env = GeometryConversions.ToEnvelope2D(envelope);
            _geometryEngine.SetExtent(env);
        }

        /// <summary>
        /// Consolidates the specified input geometries.
        /// </summary>
        /// <param name="geometries">The input geometries.</param>
        /// <returns></returns>
        public bool Accumulate(IEnumerable<Geometry> geometries)
        {
            _geometryEngine.Consolidate(geometries.Select(GeometryConversions.ToCoreGeometry2D));

            return _geometryEngine.HasResult;
        }

        /// <summary>
        /// Gets the polygon.
        /// </summary>
        /// <returns></returns>
        public Polygon GetResultPolygon()
        {
            var shell = _geometryEngine.GetConsolidatedGeometry();
            return shell == null ? null : GeometryConversions.WithSpatialReference(GeometryConversions.ToPolygon(shell), _spatialReference);
        }

        private void Dispose(bool disposing)
        {
            if (_disposedValue)
            {
                return;
            }

            if (disposing)
            {
                _geometryEngine.Dispose();
            }

            _disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
