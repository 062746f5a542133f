/*
 * Extension and helper methods over ArcGIS Core geometries. They cover simplification, building
 * polylines and polygons from segment sequences, finding a best-effort representative MapPoint,
 * and flattening geometries into their segments or vertices. Null inputs are either guarded with
 * ArgumentGuard.NotNull or screened by InstanceHolder27611.dtrm; when dtrm holds, the method
 * returns null or an empty sequence.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Geometry.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal static class GeometryExtensions5
  {
    /// <summary>
    /// The engine result is cast back to T with a direct cast, so a result of another geometry type
    /// throws InvalidCastException instead of returning null.
    /// </summary>
    public static T SimplifyAsFeature<T>(T geometry, bool forceSimplify) where T : Geometry => (T)GeometryEngine.Instance.SimplifyAsFeature(geometry, forceSimplify);

    /// <summary>The geometry made topologically simple as a feature's shape (rings closed and oriented, self-intersections split).</summary>
    public static T Normalize<T>(T geometry) where T : Geometry => SimplifyAsFeature(geometry, true);

    /// <summary>
    /// As an extension method, it can be called on a null reference and then returns true.
    /// </summary>
    public static bool IsNullOrEmpty(this Geometry geometry)
    {
      return geometry == null || geometry.IsEmpty;
    }

    /// <summary>
    /// The builder starts with a null spatial reference. The given reference and the Z and M flags,
    /// both false by default, are applied through the holders before the segments are added.
    /// ToPolygon follows the same steps.
    /// </summary>
    public static Polyline ToPolyline(this IEnumerable<Segment> segments, SpatialReference spatialReference, bool hasZ = false, bool hasM = false)
    {
      ArgumentGuard.NotNull(segments, nameof (segments));
      PolylineBuilderEx polylineBuilderEx = new PolylineBuilderEx((SpatialReference) null);
      InstanceHolder37711.dtzg(polylineBuilderEx, spatialReference);
      InstanceHolder26411.dtqo(polylineBuilderEx, hasZ);
      InstanceHolder26511.dtqq(polylineBuilderEx, hasM);
      polylineBuilderEx.AddSegments(segments, false);
      return InstanceHolder26911.dtqy(polylineBuilderEx);
    }

    public static Polygon ToPolygon(this IEnumerable<Segment> segments, SpatialReference spatialReference, bool hasZ = false, bool hasM = false)
    {
      ArgumentGuard.NotNull(segments, nameof (segments));
      PolygonBuilderEx polygonBuilderEx = new PolygonBuilderEx((SpatialReference) null);
      InstanceHolder37711.dtzg(polygonBuilderEx, spatialReference);
      InstanceHolder26411.dtqo(polygonBuilderEx, hasZ);
      InstanceHolder26511.dtqq(polygonBuilderEx, hasM);
      polygonBuilderEx.AddSegments(segments, false);
      return InstanceHolder27011.dtra(polygonBuilderEx);
    }

    /// <summary>
    /// Polygons and envelopes first try PolygonCentroidResolver.dzpa. If that gives null or throws,
    /// or the geometry is of another type, LabelPointResolver.dzoq is tried. Exceptions from both
    /// are swallowed, so the result can be null even for a non-empty geometry.
    /// </summary>
    public static MapPoint ToMapPoint(this Geometry geometry)
    {
      if (InstanceHolder27611.dtrm(geometry))
        return (MapPoint) null;
      MapPoint mapPoint = (MapPoint) null;
      if (geometry is Polygon || geometry is Envelope)
      {
        try
        {
          mapPoint = PolygonCentroidResolver.dzpa(InstanceHolder26211.dtqk(), geometry);
        }
        catch
        {
        }
      }
      if (mapPoint != null)
        return mapPoint;
      try
      {
        mapPoint = LabelPointResolver.dzoq(InstanceHolder26211.dtqk(), geometry);
      }
      catch
      {
      }
      return mapPoint;
    }

    public static IEnumerable<Segment> GetSegments(this Multipart multipart)
    {
      ArgumentGuard.NotNull(multipart, nameof (multipart));
      ICollection<Segment> tempList = null;
      // tempList starts null and is filled through the ref argument; whatever fhfs leaves there is
      // returned as is.
      InstanceHolder4436.fhfs(multipart, ref tempList);
      return tempList;
    }

    public static Polyline SimplifyPolyline(this Polyline polyline, SimplifyType simplifyType, bool forceSimplify = true)
    {
      ArgumentGuard.NotNull(polyline, nameof (polyline));
      try
      {
        return SingletonHolder27612.dydm(InstanceHolder26211.dtqk(), polyline, simplifyType, forceSimplify);
      }
      catch (GeometryObjectException ex)
      {
        SingletonHolder0275.LogException(ex);
        return polyline;
      }
    }

    public static bool HasCurveSegment(this Multipart multipart)
    {
      ArgumentGuard.NotNull(multipart, nameof (multipart));
      // Flattens every part's segments into one sequence. Any stops at the first segment that fewe
      // accepts and returns false when there are no segments.
      return InstanceHolder33811.dtwg(multipart).SelectMany<ReadOnlySegmentCollection, Segment>(c => c).Any<Segment>(f => SingletonHolder1494.fewe(f));
    }

    /// <summary>
    /// A single point is wrapped in a one-element array. Geometry types that match no branch yield
    /// an empty sequence instead of throwing.
    /// </summary>
    public static IEnumerable<MapPoint> GetMapPoints(this Geometry geometry)
    {
      if (InstanceHolder27611.dtrm(geometry))
        return Array.Empty<MapPoint>();
      IEnumerable<MapPoint> source;
      if (geometry is MapPoint mapPoint)
      {
        source = InstanceHolder4446.fhfu(new MapPoint[1]{ mapPoint });
      }
      else if (geometry is Multipoint multipoint)
      {
        source = SelfHolder0103.dvwo(multipoint);
      }
      else if (geometry is Multipart multipart)
      {
        source = InstanceHolder30411.dttq(multipart);
      }
      else if (geometry is Multipatch multipatch)
      {
        source = acnn.efao(multipatch);
      }
      else
      {
        source = Enumerable.Empty<MapPoint>();
      }
      return source;
    }
  }
}
