/*
 * Turns the features read by the base split cursor into polyline output in one of three ways,
 * chosen by Method when CreateItem builds the per-row processor. The default mode emits each
 * feature's outline. The CREATE_ONE mode splits each outline into segments shared with
 * neighbouring features and tags them with a left and right object ID. The CREATE_TWO mode cuts
 * each line into pieces where it overlaps intersecting features. In every mode, PreProcessRow
 * fills a stack of pending geometries for the current row, and ShouldProcessRow pops one entry per
 * call, returning false once the stack is empty.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class SplitAdjacentPolylinesCursor : SplitFeatureCursor
  {
    /// <summary>
    /// Captured in BeforeProcess and handed to each processor built by CreateItem, so BeforeProcess
    /// must run first or the processors receive null.
    /// </summary>
    private SoldeVik.TelroDor.Core.ICancelTracker cancelTracker;
    private SplitAdjacentPolylinesMethod method;
    private string leftFidFieldName;
    private string rightFidFieldName;

    /// <summary>
    /// Always passes SPLIT_INTO_COMPONENTS to the base, so the multipart handling cannot be changed
    /// by callers of this class.
    /// </summary>
    public SplitAdjacentPolylinesCursor(FeatureSource source, bool selectedOnly, ArcGIS.Core.Data.QueryFilter filter)
      : base(source, selectedOnly, filter, SplitMultipartMethod.SPLIT_INTO_COMPONENTS)
    {
    }

    public SplitAdjacentPolylinesMethod Method
    {
      get
      {
        return this.method;
      }
      set
      {
        this.method = value;
      }
    }

    /// <summary>
    /// Names the target field that receives the left ID of each shared segment in CREATE_ONE mode;
    /// a name the target lacks leaves that field unwritten.
    /// </summary>
    public string LeftFidFieldName
    {
      get
      {
        return this.leftFidFieldName;
      }
      set
      {
        this.leftFidFieldName = value;
      }
    }

    public string RightFidFieldName
    {
      get
      {
        return this.rightFidFieldName;
      }
      set
      {
        this.rightFidFieldName = value;
      }
    }

    protected override void BeforeProcess(
      SoldeVik.TelroDor.Core.ICancelTracker tracker)
    {
      // Stored before the base call so the field is already set for anything that call triggers.
      this.cancelTracker = tracker;
      base.BeforeProcess(tracker);
    }

    protected override LayerProcessorBase.RowProcessor CreateItem(
      ArcGIS.Core.Data.RowCursor cursor)
    {
      // Any value other than CREATE_ONE or CREATE_TWO, including an unset default, falls through
      // to the outline-only processor.
      SplitAdjacentPolylinesMethod adjacentPolylinesMethod = this.Method;
      switch (adjacentPolylinesMethod)
      {
        case SplitAdjacentPolylinesMethod.CREATE_ONE:
          return new SplitAdjacentPolylinesCursor.PolylineSplitCursor(this, this.cancelTracker);
        case SplitAdjacentPolylinesMethod.CREATE_TWO:
          return new SplitAdjacentPolylinesCursor.PolylineCutCursor(this, this.cancelTracker);
        default:
          return new SplitAdjacentPolylinesCursor.SourceGeometryCursor(this, this.cancelTracker);
      }
    }

    /// <summary>
    /// Adds progress reporting to the split row processors and owns the pending geometry stack that
    /// the subclasses fill and drain.
    /// </summary>
    private class ProgressCursor : SplitFeatureCursor.SplitRowCursor
    {
      private const int ProgressInterval = 100;
      private long totalCount;
      private long processedCount;
      protected SoldeVik.TelroDor.Core.ICancelTracker cancelTracker;
      protected Stack<Geometry> pendingGeometries = new Stack<Geometry>();

      public ProgressCursor(SplitFeatureCursor parent, SoldeVik.TelroDor.Core.ICancelTracker tracker)
        : base(parent)
      {
        this.cancelTracker = tracker;
      }

      protected override string DoDescription(long count)
      {
        // Keeps the total count so progress messages can show processed against total rows.
        this.totalCount = count;
        return base.DoDescription(count);
      }

      protected override void PostProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        // With an interval of 100, the message updates after rows 100, 200, 300 and so on, rather
        // than after every row.
        ++this.processedCount;
        if (this.processedCount % ProgressInterval == 0L)
          this.cancelTracker.SetMessage(string.Format(Properties.Resources.SplitAdjacentPolylinesProgress, (object) this.processedCount, (object) this.totalCount));
        base.PostProcessRow(row, tracker);
      }
    }

    private class SourceGeometryCursor : SplitAdjacentPolylinesCursor.ProgressCursor
    {
      public SourceGeometryCursor(SplitFeatureCursor parent, SoldeVik.TelroDor.Core.ICancelTracker tracker)
        : base(parent, tracker)
      {
      }

      protected override void PreProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        // Null or empty geometry pushes nothing, so ShouldProcessRow then returns false and the
        // row produces no output.
        Geometry geometry = this.GetFeatureGeometry((ArcGIS.Core.Data.Feature) row);
        if (geometry == null || geometry.IsEmpty)
          return;
        this.pendingGeometries.Push(geometry);
      }

      protected override bool ShouldProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        // Because this processor pushes at most one outline per row, each row yields zero or one
        // output.
        if (this.pendingGeometries.Count == 0)
          return false;
        Geometry geometry = this.pendingGeometries.Pop();
        this.SetShape(geometry);
        this.FillAttributes(this.ParentCursor.ObjectIds, row);
        return true;
      }

      protected override Geometry GetFeatureGeometry(
        ArcGIS.Core.Data.Feature feature)
      {
        Geometry geometry = base.GetFeatureGeometry(feature);
        if (geometry == null || geometry.IsEmpty)
          return (Geometry) null;
        // The boundary of a polygon is its outline as a polyline, which is what this mode writes.
        return GeometryEngine.Instance.Boundary(geometry);
      }
    }

    private abstract class SpatialQueryCursorBase : SplitAdjacentPolylinesCursor.ProgressCursor
    {
      private readonly string oidFieldName;
      private readonly string shapeFieldName;
      private readonly ArcGIS.Core.Data.SpatialQueryFilter spatialFilter;
      private readonly FeatureQuery query;

      /// <summary>
      /// One spatial filter and one query object are built here and reused for every QueryRows
      /// call, so each call overwrites the previous filter geometry and where clause.
      /// </summary>
      public SpatialQueryCursorBase(SplitAdjacentPolylinesCursor parent, SoldeVik.TelroDor.Core.ICancelTracker tracker)
        : base((SplitFeatureCursor) parent, tracker)
      {
        FeatureSource featureSource = (FeatureSource)parent.Source;
        this.oidFieldName = featureSource.GetOidFieldName();
        this.shapeFieldName = featureSource.GetGeometryFieldName();
        ArcGIS.Core.Data.SpatialQueryFilter queryFilter = new SpatialQueryFilter();
        queryFilter.SpatialRelationship = SpatialRelationship.Intersects;
        queryFilter.SubFields = string.Format(StringResourceDecoder.Decrypt("", 63294), this.oidFieldName, this.shapeFieldName);
        this.spatialFilter = queryFilter;
        FeatureQuery featureQuery = new FeatureQuery();
        featureQuery.Source = this.ParentCursor.Source;
        // Reuses the parent query's field list, so neighbour rows come back with the same fields
        // as the main read.
        featureQuery.Fields = this.ParentCursor.Query.Fields;
        featureQuery.Filter = this.spatialFilter;
        this.query = featureQuery;
      }

      protected ArcGIS.Core.Data.RowCursor QueryRows(
        long objectId,
        Geometry geometry,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        long rowCount = 0;
        // Returns null instead of querying on null or empty geometry; callers test the cursor for
        // null before reading, and the using statement tolerates null.
        if (geometry == null || geometry.IsEmpty)
          return (ArcGIS.Core.Data.RowCursor) null;
        this.spatialFilter.FilterGeometry = geometry;
        // The where clause pairs the object ID field with the current row's ID, combined through a
        // decoded operator, alongside the intersects test on the given geometry.
        this.spatialFilter.WhereClause = this.oidFieldName + StringResourceDecoder.Decrypt("", 62005) + objectId.ToString();
        this.query.Filter = this.spatialFilter;
        return this.query.OpenCursor(tracker, out rowCount);
      }
    }

    private class PolylineSplitCursor : SplitAdjacentPolylinesCursor.SpatialQueryCursorBase
    {
      /// <summary>
      /// Kept in step with pendingGeometries: each push to one is matched by a push to the other,
      /// so each pop returns the ID pair for the geometry popped with it.
      /// </summary>
      private Stack<SplitAdjacentPolylinesCursor.PolylineSplitCursor.FidPair> fidPairs;
      private List<Geometry> extractedGeometries;
      private readonly int leftFidFieldIndex;
      private readonly int rightFidFieldIndex;

      public PolylineSplitCursor(SplitAdjacentPolylinesCursor parent, SoldeVik.TelroDor.Core.ICancelTracker tracker)
        : base(parent, tracker)
      {
        this.fidPairs = new Stack<SplitAdjacentPolylinesCursor.PolylineSplitCursor.FidPair>();
        this.extractedGeometries = new List<Geometry>();
        ArcGIS.Core.Data.TableDefinition tableDefinition = this.ParentCursor.Target.GetDefinition();
        try
        {
          // FindField returns -1 for a missing field, which ShouldProcessRow checks before
          // writing.
          this.leftFidFieldIndex = tableDefinition.FindField(parent.LeftFidFieldName);
          this.rightFidFieldIndex = tableDefinition.FindField(parent.RightFidFieldName);
        }
        finally
        {
          // The definition is needed only for the two lookups and is released even if a lookup
          // throws.
          if (tableDefinition != null)
            ((IDisposable) tableDefinition).Dispose();
        }
      }

      protected override void PreProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        long objectId = row.GetObjectID();
        Geometry shape = ((ArcGIS.Core.Data.Feature) row).GetShape();
        Geometry boundary = GeometryEngine.Instance.Boundary(shape);
        boundary = GeometryExtensions5.SimplifyAsFeature<Geometry>(boundary, true);
        CancelTrackerCheck.ThrowIfCancelled(this.cancelTracker);
        // Removes any segment already emitted for an earlier row from this outline, so a shared
        // edge is not written twice.
        foreach (Geometry extracted in this.extractedGeometries)
        {
          if (!GeometryEngine.Instance.Disjoint(boundary, extracted))
          {
            boundary = GeometryEngine.Instance.Difference(boundary, extracted);
            boundary = GeometryExtensions5.SimplifyAsFeature<Geometry>(boundary, true);
          }
        }
        using (ArcGIS.Core.Data.RowCursor rowCursor = this.QueryRows(objectId, boundary, tracker))
        {
          while (rowCursor != null && rowCursor.MoveNext())
          {
            ArcGIS.Core.Data.Feature feature = (ArcGIS.Core.Data.Feature) rowCursor.Current;
            CancelTrackerCheck.ThrowIfCancelled(this.cancelTracker);
            long neighbourId = feature.GetObjectID();
            // Neighbours with a lower ID are skipped, so each pair of features is handled from the
            // lower-ID side; segments they share are removed through extractedGeometries instead.
            if (neighbourId < objectId)
              continue;
            Geometry neighbourLine = GeometryExtensions.ToPolyline(feature.GetShape());
            // A one-dimensional intersection keeps only the shared line segments and drops points
            // where the outlines merely touch.
            Polyline shared = GeometryEngine.Instance.Intersection(boundary, neighbourLine, GeometryDimensionType.EsriGeometry1Dimension) as Polyline;
            neighbourLine = GeometryExtensions5.SimplifyAsFeature<Polyline>(shared, true);
            Polyline remainder = GeometryEngine.Instance.Difference(boundary, neighbourLine) as Polyline;
            if (!(shared == null || shared.IsEmpty))
            {
              this.pendingGeometries.Push(shared);
              this.extractedGeometries.Add(shared);
              // The pair records the neighbour on the left and the current feature on the right.
              this.fidPairs.Push(new SplitAdjacentPolylinesCursor.PolylineSplitCursor.FidPair(neighbourId, objectId));
            }
            // The outline shrinks with each neighbour. For example, feature 5 with neighbour 8
            // pushes the shared part with (8, 5) and then the leftover with (5, -1).
            boundary = GeometryExtensions5.SimplifyAsFeature<Polyline>(remainder, true);
          }
        }
        // If neighbours covered the whole outline, nothing is left and no unshared piece is
        // pushed.
        if (boundary == null || boundary.IsEmpty)
          return;
        this.pendingGeometries.Push(boundary);
        // A right ID of -1 marks an outline piece shared with no processed neighbour.
        this.fidPairs.Push(new SplitAdjacentPolylinesCursor.PolylineSplitCursor.FidPair(objectId, -1L));
      }

      protected override bool ShouldProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        if (this.pendingGeometries.Count == 0)
          return false;
        // Pops the IDs before the geometry; both stacks are popped together, so they stay aligned.
        SplitAdjacentPolylinesCursor.PolylineSplitCursor.FidPair fidPair = this.fidPairs.Pop();
        if (this.leftFidFieldIndex > -1)
          this.SetValue(this.leftFidFieldIndex, (object) fidPair.LeftFid);
        if (this.rightFidFieldIndex > -1)
          this.SetValue(this.rightFidFieldIndex, (object) fidPair.RightFid);
        Geometry geometry = this.pendingGeometries.Pop();
        this.SetShape(geometry);
        return true;
      }

      /// <summary>
      /// An immutable pair of object IDs written to the left and right ID fields; -1 marks the
      /// absence of a right feature.
      /// </summary>
      internal class FidPair
      {
        private long leftFid;
        private long rightFid;

        public FidPair(long left, long right)
        {
          this.LeftFid = left;
          this.RightFid = right;
        }

        public long LeftFid
        {
          get
          {
            return this.leftFid;
          }
          private set
          {
            this.leftFid = value;
          }
        }

        public long RightFid
        {
          get
          {
            return this.rightFid;
          }
          private set
          {
            this.rightFid = value;
          }
        }
      }
    }

    private class PolylineCutCursor : SplitAdjacentPolylinesCursor.SpatialQueryCursorBase
    {
      public PolylineCutCursor(SplitAdjacentPolylinesCursor parent, SoldeVik.TelroDor.Core.ICancelTracker tracker)
        : base(parent, tracker)
      {
      }

      /// <summary>
      /// Cuts the current line by each intersecting feature in turn and keeps all resulting pieces.
      /// For example, with neighbours B and C, line A becomes A∩B, then (A−B)∩C and (A−B)−C.
      /// </summary>
      protected override void PreProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        long objectId = row.GetObjectID();
        Geometry shape = ((ArcGIS.Core.Data.Feature) row).GetShape();
        shape = GeometryExtensions.ToPolyline(GeometryExtensions5.SimplifyAsFeature<Geometry>(shape, true));
        Stack<Geometry> stack = new Stack<Geometry>();
        stack.Push(shape);
        using (ArcGIS.Core.Data.RowCursor rowCursor = this.QueryRows(objectId, shape, tracker))
        {
          while (rowCursor != null && rowCursor.MoveNext())
          {
            CancelTrackerCheck.ThrowIfCancelled(this.cancelTracker);
            Geometry other = ((ArcGIS.Core.Data.Feature) rowCursor.Current).GetShape();
            other = GeometryExtensions.ToPolyline(GeometryExtensions5.SimplifyAsFeature<Geometry>(other, true));
            // Only the top of the stack is cut. Since the remainder is pushed last, each neighbour
            // cuts what earlier neighbours left uncovered, while shared pieces beneath are not cut
            // again.
            Geometry part = GeometryExtensions5.SimplifyAsFeature<Geometry>(stack.Pop(), true);
            Polyline shared = GeometryEngine.Instance.Intersection(part, other, GeometryDimensionType.EsriGeometry1Dimension) as Polyline;
            Polyline remainder = GeometryEngine.Instance.Difference(part, shared) as Polyline;
            if (!(shared == null || shared.IsEmpty))
              stack.Push(shared);
            // When the remainder is empty, the shared piece is on top and becomes the part cut by
            // the next neighbour.
            if (!(remainder == null || remainder.IsEmpty))
              stack.Push(remainder);
          }
        }
        // Replaces the inherited stack, so any pieces still pending from an earlier row are
        // dropped for this row.
        this.pendingGeometries = stack;
      }

      protected override bool ShouldProcessRow(
        ArcGIS.Core.Data.Row row,
        SoldeVik.TelroDor.Core.ICancelTracker tracker)
      {
        if (this.pendingGeometries.Count == 0)
          return false;
        // Pieces come out in reverse order of pushing, so the final remainder is written first.
        Geometry geometry = this.pendingGeometries.Pop();
        this.SetShape(geometry);
        this.FillAttributes(this.ParentCursor.ObjectIds, row);
        return true;
      }
    }
  }
}
