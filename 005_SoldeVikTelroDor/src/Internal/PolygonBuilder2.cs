/*
 * Wraps a GeometryResultSerializer to turn ArcGIS geometries into one polygon. SetSource stores
 * the spatial reference taken from the LayerSource and passes GeometryKind.Polygon to the
 * serializer. ConvertGeometries feeds the converted geometries in and returns the serializer's
 * status. GetPolygon reads back a Polyline2 and rebuilds an ArcGIS polygon with the stored spatial
 * reference. Without an earlier SetSource, that reference is still null when it is passed along.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PolygonBuilder2 : IDisposable
{
    public void SetSource(LayerSource source)
    {
        _spatialReference = SingletonHolder1724.fexy(source);
        SingletonHolder3544.ffly(_serializer, GeometryKind.Polygon);
    }

    public bool ConvertGeometries(IEnumerable<ArcGIS.Core.Geometry.Geometry> geometries)
    {
        // Select is deferred, so no geometry is converted here, only when the sequence is
        // enumerated.
        IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> converted = geometries.Select((ArcGIS.Core.Geometry.Geometry d) => SingletonHolder3614.ffmm(d));
        SingletonHolder3554.ffma(_serializer, converted);
        return SingletonHolder3564.ffmc(_serializer);
    }

    public ArcGIS.Core.Geometry.Polygon? GetPolygon()
    {
        Polyline2 value = SingletonHolder3574.ffme(_serializer);
        // With no Polyline2 result there is nothing to rebuild, so the caller gets null.
        if (value == null)
        {
            return null;
        }
        return SingletonHolder1814.feyq(SingletonHolder1804.feyo(value), _spatialReference);
    }

    private void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the serializer is released at most once.
        if (_disposed)
        {
            return;
        }
        if (disposing)
        {
            SingletonHolder1824.feys(_serializer);
        }
        _disposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }

    private readonly GeometryResultSerializer _serializer = SingletonHolder3594.ffmi(null);

    private SpatialReference? _spatialReference;

    private bool _disposed;
}
