/*
 * Turns a polygon into lazy sequences of weighted, identified points, one sequence per single
 * part, each point projected into an output spatial reference. A helper built from the constructor
 * argument yields the points from 2D polygon data. The output reference is read only when a
 * sequence is enumerated. Disposing releases the helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
      _spatialReferenceInside = new PolygonAligner3(spatialReference);

    }

    public void UpdateSpatialReference(DefaultOptions spatialReference)
    {
      _outputSpatialReference = spatialReference.SpatialReference;
    }

    /// <summary>
    /// Yields nothing for null or empty input; a multipart polygon is split and its empty parts
    /// skipped, so two non-empty parts give two sequences.
    /// </summary>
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
        var simple = GeometryEngine.Instance.MultipartToSinglePart(polygon).Cast<Polygon>();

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
      foreach (var p in _spatialReferenceInside.Run(polygon.ToPolygonData2D()))
      {

        // Each point is rebuilt in the input polygon's spatial reference before projection, so its
        // coordinates keep their source frame.
        yield return Tuple.Create((MapPoint)GeometryEngine.Instance.Project(MapPointBuilderEx.CreateMapPoint(p.Geometry.X, p.Geometry.Y, polygon.SpatialReference), _outputSpatialReference),
          (int)p.Id, p.Weight);
      }
    }

    /// <summary>
    /// The _disposed flag makes repeated calls release the helper only once.
    /// </summary>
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
