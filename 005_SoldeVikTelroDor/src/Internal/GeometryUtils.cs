/*
 * Wraps a GeometryExporter2 engine to turn ArcGIS geometries into a single result polygon. A
 * GeometryQuery carries the settings. Open copies the query's spatial reference and passes its
 * other values to the engine, after which SetExtent can replace the envelope alone. Accumulate
 * converts the inputs to 2D and runs the export. GetResultPolygon rebuilds the engine's single
 * result as an ArcGIS polygon in the spatial reference remembered by Open, so Open must come
 * first.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class SpatialReferenceBase
    {
        /// <summary>
        /// Protected, so only the derived types below can be created; each inherits the single
        /// SpatialReference property.
        /// </summary>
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

        /// <summary>
        /// Defaults to SeekOrigin.End, and Tolerance to 1.1, when a caller leaves them unset; Open
        /// passes both to the engine as Mode and Scale.
        /// </summary>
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
        /// <summary>
        /// Set only by Open and read by GetResultPolygon; it stays null if Open is never called, so
        /// the result polygon would then carry no spatial reference.
        /// </summary>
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

            // ExcludeEmpty and ReturnZ reach the engine as IsClosed and IsFilled.
            var options = new ExportOptions5
            {
                Mode = query.Relation,
                Scale = query.Tolerance,
                IsClosed = query.ExcludeEmpty,
                IsFilled = query.ReturnZ,
            };

            _geometryEngine.SetOptions(options);
            _geometryEngine.SetGeometryType(GeometryConversions.ToShapeKind(query.GeometryType));
            _geometryEngine.SetEnvelope(GeometryConversions.ToEnvelopeData2D(query.Extent));
        }

        /// <summary>
        /// Sets the extent.
        /// </summary>
        /// <param name="envelope">The envelope.</param>
        public void SetExtent(Envelope envelope)
        {
            var env = GeometryConversions.ToEnvelopeData2D(envelope);
            _geometryEngine.SetEnvelope(env);
        }

        /// <summary>
        /// Consolidates the specified input geometries.
        /// </summary>
        /// <param name="geometries">The input geometries.</param>
        /// <returns></returns>
        public bool Accumulate(IEnumerable<Geometry> geometries)
        {
            // Select is lazy, so each geometry is converted to 2D only as the engine enumerates
            // the sequence.
            _geometryEngine.SetGeometries(geometries.Select(GeometryConversions.ToCoreGeometry2D));

            return _geometryEngine.TryExport();
        }

        /// <summary>
        /// Gets the polygon.
        /// </summary>
        /// <returns></returns>
        public Polygon GetResultPolygon()
        {
            var shell = _geometryEngine.GetSingleResult();
            return shell == null ? null : PolygonBuilderEx.CreatePolygon(GeometryConversions.ToPolygon(shell), _spatialReference);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the engine is disposed only once.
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
