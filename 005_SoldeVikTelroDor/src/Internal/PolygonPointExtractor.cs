using System;
using System.Collections.Generic;

using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class PolygonPointExtractor : IDisposable
  {
    private readonly PolygonAligner3 _spatialReferenceInside;
    private SpatialReference _outputSpatialReference;
    private bool _disposed;

    public PolygonPointExtractor(ProgressCallbackOptional spatialReference)
    {
      _spatialReferenceInside = RotationHelper.Create(spatialReference);

    }

    public void UpdateSpatialReference(DefaultOptions spatialReference)
    {
      _outputSpatialReference = SpatialReferenceHelper.Create(spatialReference);
    }

    public IEnumerable<IEnumerable<Tuple<MapPoint, int, double>>> CreateGeometry(Polygon polygon)
    {
      if (polygon == null || polygon.IsEmpty)
        yield break;

      if (polygon.PartCount == 1)
      {
        yield return CreateGeometryInt(polygon);
      }
      else
      {
        var simple = MultipartShapeUtils.Create(polygon).CreatePolygonsFromMultipart();

        foreach (var part in simple)
        {
          if (part.IsEmpty)
            continue;

          yield return CreateGeometryInt(part);
        }
      }
    }

    IEnumerable<Tuple<MapPoint, int, double>> CreateGeometryInt(Polygon polygon)
    {
      foreach (var p in _spatialReferenceInside.Densify(polygon))
      {

        yield return Tuple.Create(RotationHelper.Create(p.Geometry).ProjectToAndCreateV2(_outputSpatialReference),
          (int)p.GeometrySegmentIndex, p.Fraction);
      }
    }

    private void Dispose(bool disposing)
    {
      if (_disposed)
        return;

      if (disposing)
        _spatialReferenceInside.Dispose();

      _disposed = true;
    }

    public void Dispose()
    {
      Dispose(true);
    }
  }

  internal sealed class DefaultOptions : SpatialReferenceBase
  {
    public DefaultOptions()
    {
    }
  }
}
