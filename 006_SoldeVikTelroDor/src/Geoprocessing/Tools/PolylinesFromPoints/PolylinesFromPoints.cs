/*
 * Joins a group of points into one polyline. Points are collected one at a time, and those
 * matching an earlier kept point are dropped when a positive tolerance is set. The group is then
 * turned into a line in one of two ways: in the order the points arrived, or ordered by a builder
 * whose result is simplified. One builder, set up once in the constructor with the spatial
 * reference and Z/M flags, is shared by every group and emptied after each line is made.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;

#nullable enable
namespace SoldeVik.TelroDor.Geoprocessing.Tools.PolylinesFromPoints
{
  public class PolylinesFromPoints : ManyToOneConverter<MapPoint, Polyline>
  {
    private readonly bool _keepOrder;
    private readonly bool _closeLines;
    private readonly DistanceMapPointComparer? _comparer;
    private readonly PolylineBuilderEx _lineBuilder;

    public PolylinesFromPoints(PolylinesFromPointsProps props, IGPCancelTracker tracker)
      : base(tracker)
    {
      this._keepOrder = props.UseOrder;
      this._closeLines = props.CloseLine;
      double tolerance = props.XYTolerance;
      // With a tolerance of zero or less there is no comparer, so every point is kept, exact
      // duplicates included.
      if (tolerance > 0.0)
        this._comparer = new DistanceMapPointComparer(tolerance);
      this._spatialReference = SpatialReferenceParser.ParseSpatialReference(props.SpatialReference, true);
      PolylineBuilderEx polylineBuilderEx = new PolylineBuilderEx((SpatialReference) null);
      polylineBuilderEx.SpatialReference = this._spatialReference;
      polylineBuilderEx.HasZ = props.HasZ;
      polylineBuilderEx.HasM = props.HasM;
      this._lineBuilder = polylineBuilderEx;
    }

    protected override void AddGeometry(MapPoint point)
    {
      DistanceMapPointComparer? comparer = this._comparer;
      // Each new point is checked against every point kept so far, so a group of n points takes
      // about n²/2 comparisons.
      if (comparer == null || !this._geometries.Contains<MapPoint>(point, (IEqualityComparer<MapPoint>) comparer))
        this._geometries.Add(point);
    }

    protected override Polyline? CreateGeometry()
    {
      if (this._geometries.Count == 0)
        return (Polyline?) null;
      if (this._keepOrder)
      {
        // A ring needs at least three distinct points, so two-point lines are left open; closing
        // adds the first point again at the end of the list.
        if (this._closeLines && this._geometries.Count > 2)
          this._geometries.Add(this._geometries[0]);
        this._lineBuilder.AddPart(this._geometries);
      }
      else
      {
        this._geometries.TrimExcess();
        PolylineOptions options = new PolylineOptions();
        options.SpatialReference = this._spatialReference;
        // When points are not kept in order, closing is left to the builder through this option.
        options.CloseRings = this._closeLines;
        using (PolylineBuilder2 builder = new PolylineBuilder2(new ProgressNotifier(this.CheckCancellation)))
        {
          builder.Configure(options);
          builder.ValidatePoints(this._geometries);
          Polyline polyline = builder.BuildPolyline();
          if (polyline == null) // cancelled: the group gives no line
            return (Polyline?) null;
          polyline = GeometryEngine.Instance.SimplifyPolyline(polyline, SimplifyType.Planar, true);
          // Only the first part of the simplified line goes into the output; any other parts
          // simplification produces are left out.
          this._lineBuilder.AddPart(polyline.Parts[0]);
        }
      }
      Polyline result = this._lineBuilder.ToGeometry();
      // The builder is shared across groups, so without this the next group's line would also hold
      // this group's part.
      this._lineBuilder.SetEmpty();
      return result;
    }
  }
}
