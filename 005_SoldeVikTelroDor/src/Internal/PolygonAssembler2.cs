/*
 * Turns a set of located, measured records into a polygon by driving one GeometryQueryOperation
 * that the object holds for its whole lifetime. LoadSpatialReference configures that operation
 * from the settings and stores the spatial reference that BuildPolygon later attaches to its
 * result, so it must run before BuildPolygon. AddRecords feeds features to the operation, and
 * BuildPolygon reads one polyline record back from it.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonAssembler2 : IDisposable
    {
        /// <summary>
        /// Created once when the object is built and released only through Dispose; every other
        /// method works on this same instance.
        /// </summary>
        private readonly GeometryQueryOperation _operation = SingletonHolder1844.feyw(null);
        private SpatialReference _spatialReference;
        private bool _disposed;

        public PolygonAssembler2()
        {
        }

        public void LoadSpatialReference(ExtentSettings settings)
        {
            this._spatialReference = SingletonHolder1724.fexy(settings);
            SingletonHolder1744.feyc(this._operation, SingletonHolder1734.feya(settings));
            Envelope3 extent = SingletonHolder91.fers(SingletonHolder1754.feye(settings));
            SingletonHolder1764.feyg(this._operation, extent);
        }

        public void AddRecords(IEnumerable<RecordEntry> records)
        {
            // The query is deferred, so records is enumerated only when the projected sequence is
            // consumed, not on this line.
            var features = from record in records
                           select SingletonHolder1894.fezg(SingletonHolder87.ferk(record.Location), record.Measure, record.Key);
            SingletonHolder1774.feyi(this._operation, features);
            SingletonHolder1784.feyk(this._operation);
        }

        public Polygon BuildPolygon()
        {
            GeometryRecord<Polyline2> record = SingletonHolder1794.feym(this._operation);
            // When no record comes back, the result is null rather than an empty polygon.
            if (record == null)
                return null;
            return SingletonHolder1814.feyq(SingletonHolder1804.feyo(record.Geometry), this._spatialReference);
        }

        private void Dispose(bool disposing)
        {
            // This guard makes every Dispose call after the first do nothing.
            if (this._disposed)
                return;
            if (disposing)
                SingletonHolder1824.feys(this._operation);
            this._disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
