/*
 * Reads a single feature's shape by object ID and may project it to a given spatial reference.
 * When the unjoined flag is set, it rebuilds polygons from their parts. Each result is cached per
 * ID, so asking for the same ID again runs no new query, and an ID with no matching feature is
 * cached as null.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class FeatureGeometryReader
  {
    private readonly SpatialReference _spatialReference;
    private readonly FeatureClass _featureClass;
    private readonly string _objectIdField;
    private readonly bool _unjoinedFeatureClass;
    /// <summary>
    /// This cache holds one entry per requested ID, including nulls, and its entries are never
    /// removed.
    /// </summary>
    private readonly Dictionary<int, Geometry> _geometryCache = new Dictionary<int, Geometry>();
    /// <summary>
    /// Every lookup reuses this one filter and overwrites its where clause.
    /// </summary>
    private readonly QueryFilter _queryFilter = new QueryFilter();

    public FeatureGeometryReader(FeatureClass featureClass, SpatialReference spatialReference, bool unjoinedFeatureClass = false)
    {
      _featureClass = featureClass;
      _objectIdField = _featureClass.GetDefinition().GetObjectIDField();
      _spatialReference = spatialReference;
      _unjoinedFeatureClass = unjoinedFeatureClass;
    }

    public FeatureGeometryReader(FeatureSource source, SpatialReference spatialReference, bool unjoinedFeatureClass = false)
    {
      _featureClass = source.GetFeatureClass();
      _objectIdField = source.GetOidFieldName();
      _spatialReference = spatialReference;
      _unjoinedFeatureClass = unjoinedFeatureClass;
    }

    public Geometry GetGeometry(int oid)
    {
      if (!_geometryCache.ContainsKey(oid))
      {
        // The ID is written straight into the clause; for example, field OBJECTID and oid 7 give
        // "OBJECTID = 7".
        _queryFilter.WhereClause = _objectIdField + " = " + oid;
        Geometry value = null;
        // A recycling cursor is used, and only the first matching row's shape is read.
        using (var cursor = _featureClass.Search(_queryFilter, true))
        {
          if (cursor.MoveNext())
          {
            var feature = cursor.Current as Feature;
            value = feature == null ? null : feature.GetShape();
          }
        }

        if (_spatialReference != null)
        {
          if (value != null)
          {
            value = value.ProjectTo(_spatialReference);
          }
        }

        if (_unjoinedFeatureClass && value is Polygon polygon)
        {
          // Rebuilding from the parts keeps the rings and the spatial reference but sets no
          // attribute flags, so Z, M and ID awareness is dropped.
          value = PolygonBuilderEx.CreatePolygon(polygon.Parts, AttributeFlags.None, polygon.SpatialReference);
        }

        _geometryCache.Add(oid, value);
      }

      return _geometryCache[oid];
    }
  }
}
