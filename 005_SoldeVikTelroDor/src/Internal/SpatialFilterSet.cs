/*
 * Keeps points away from features in a set of feature sources and measures how much of a geometry
 * lies outside those features. The input geometry is projected into each source's spatial
 * reference for the query. Returned features must also intersect the stored extent. With no
 * sources, every point matches and the area is simply the geometry's own area.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class SpatialFilterSet
  {
    private readonly IReadOnlyList<FeatureSource> sources;
    private readonly bool useSelection;
    private readonly Envelope extent;

    /// <summary>
    /// For null or empty sources all fields stay at their defaults, and a null sources field means
    /// no filtering.
    /// </summary>
    public SpatialFilterSet(IReadOnlyList<FeatureSource> sources, bool useSelection, Envelope extent)
    {
      if (sources == null || sources.Count == 0)
        return;

      this.sources = sources;
      this.useSelection = useSelection;
      this.extent = extent;
    }

    public bool Matches(MapPoint point)
    {
      if (sources == null)
        return true;

      // A point fails as soon as any source has a feature intersecting it.
      foreach (FeatureSource source in sources)
      {
        if (Intersects(source, point))
          return false;
      }

      return true;
    }

    public double ComputeArea(Geometry geometry)
    {
      if (sources == null)
        return GeometryEngine.Instance.Area(geometry);

      SpatialReference spatialReference = geometry.SpatialReference;
      Geometry remaining = geometry;
      foreach (FeatureSource source in sources)
      {
        foreach (Geometry excluded in GetIntersectingGeometries(source, geometry))
        {
          // Each intersecting feature is projected back into the input's spatial reference and cut
          // away, and the area of what remains is returned.
          remaining = GeometryEngine.Instance.Difference(remaining, GeometryExtensions.ProjectTo<Geometry>(excluded, spatialReference));
        }
      }

      return GeometryEngine.Instance.Area(remaining);
    }

    private bool Intersects(FeatureSource source, Geometry geometry)
    {
      // Any exception during the query is swallowed and counts as no intersection, so the point is
      // kept.
      try
      {
        return GetIntersectingGeometries(source, geometry).Any();
      }
      catch
      {
      }

      return false;
    }

    /// <summary>
    /// The query runs lazily while the results are enumerated. Any() stops at the first feature,
    /// which ends the iterator and disposes the cursor.
    /// </summary>
    private IEnumerable<Geometry> GetIntersectingGeometries(FeatureSource source, Geometry geometry)
    {
      SpatialReference spatialReference = source.SpatialReference;
      Geometry searchGeometry = GeometryExtensions.ProjectTo<Geometry>(geometry, spatialReference);
      Envelope searchExtent = GeometryExtensions.ProjectTo<Envelope>(extent, spatialReference);

      SpatialQueryFilter filter = new SpatialQueryFilter
      {
        FilterGeometry = searchGeometry,
        SpatialRelationship = SpatialRelationship.Intersects
      };

      FeatureQuery query = new FeatureQuery
      {
        Source = source,
        UseSelection = useSelection,
        Filter = filter,
        Recycling = false
      };

      long rowCount = 0;
      using (RowCursor cursor = query.OpenCursor(null, out rowCount))
      {
        while (cursor.MoveNext())
        {
          Geometry shape = ((Feature)cursor.Current).GetShape();
          // Features that the query returns but that lie outside the projected extent are skipped.
          if (!GeometryEngine.Instance.Intersects(shape, searchExtent))
            continue;

          yield return shape;
        }
      }
    }
  }
}
