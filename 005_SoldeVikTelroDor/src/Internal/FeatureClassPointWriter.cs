/*
 * Finds intersection points between the features of an input source and those of an overlay source
 * and writes each point as a new feature into a target feature class. ExportPoints walks the input
 * cursor and, for each non-empty shape, queries overlay shapes whose envelopes meet it and
 * computes crossings. When input and overlay are the same dataset, it also adds each shape's
 * crossings with itself. WritePoints collects points in a shared buffer that is written out when
 * full, and FlushBuffer writes what remains. The options and selection captured in the constructor
 * drive every query.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Core;

#nullable disable
namespace SoldeVik.TelroDor.Internal;

internal sealed class FeatureClassPointWriter
{
    /// <summary>
    /// Minimum gap between progress updates; the first feature always reports, because
    /// lastProgressTime starts at DateTime.MinValue.
    /// </summary>
    private const int ProgressIntervalMs = 250;
    /// <summary>
    /// Maximum points held in pointBuffer before they are written; the buffer never grows past this
    /// count.
    /// </summary>
    private const int BufferCapacity = 4096;
    private readonly FeatureClassTaskOptions options;
    private readonly FeatureClass targetFeatureClass;
    /// <summary>
    /// Stays an empty array unless the overlay uses its selection, in which case it may become null
    /// when the layer or its selection is not found.
    /// </summary>
    private readonly IReadOnlyList<long> selectedObjectIds = new long[0];
    private DateTime lastProgressTime = DateTime.MinValue;
    private ICancelTracker cancelTracker;
    /// <summary>
    /// processedCount counts input features handled; totalCount is filled from the source cursor's
    /// out count in ExportPoints.
    /// </summary>
    private int processedCount;
    private long totalCount;
    /// <summary>
    /// Shared between WritePoints and FlushBuffer, so FlushBuffer must run after the last
    /// WritePoints call or buffered points are lost.
    /// </summary>
    private List<MapPoint> pointBuffer = new List<MapPoint>(BufferCapacity);
    private readonly bool targetHasZ;
    private readonly string shapeFieldName;
    /// <summary>
    /// Taken from the input source by the same call ExportPoints and GetOverlayShapes use, so
    /// written points are projected back to the input's spatial reference.
    /// </summary>
    private readonly SpatialReference outputSpatialReference;
    private readonly string overlayFieldName;
    private readonly string overlayFieldValue;
    /// <summary>
    /// Toggles Z-aware matching: it gates useZ in ExportPoints and is passed as compareZ to
    /// FindSelfIntersections.
    /// </summary>
    private bool isEnabled;

    public FeatureClassPointWriter(FeatureClassTaskOptions options, FeatureClass targetFeatureClass)
    {
        this.options = options;
        this.targetFeatureClass = targetFeatureClass;
        this.outputSpatialReference = InstanceHolder13312.dtgm((FeatureSource)(object)zqw.GetInput(this.options));
        this.targetHasZ = vqn.HasZ(this.TargetFeatureClass);
        this.shapeFieldName = TableNameResolver.GetShapeFieldName(this.TargetFeatureClass);
        // The selection is read once here, so later selection changes on the overlay layer do not
        // affect this writer.
        if (ProfileProvider.GetOverlayUseSelection(this.options))
        {
            FeatureLayer layer = SingletonHolder00712.FindLayer(ProfileMapper.GetOverlay(this.options));
            IReadOnlyList<long> objectIds;
            if (layer == null)
            {
                objectIds = null;
            }
            else
            {
                Selection selection = layer.GetSelection();
                objectIds = selection == null ? null : selection.GetObjectIDs();
            }
            this.selectedObjectIds = objectIds;
        }
        // These two values are passed as format arguments in GetOverlayShapes.
        this.overlayFieldName = SingletonHolder26612.GetObjectIdFieldName(ProfileMapper.GetOverlay(this.options));
        this.overlayFieldValue = SelfHolder3252.GetName(ProfileMapper.GetOverlay(this.options));
    }

    public FeatureClass TargetFeatureClass => this.targetFeatureClass;

    public bool IsEnabled
    {
        get => this.isEnabled;
        set => this.isEnabled = value;
    }

    /// <summary>
    /// Compares the input and overlay paths case-insensitively; a match turns on self-intersection
    /// search in ExportPoints.
    /// </summary>
    private bool IsSameSource()
    {
        string sourceName = aaau.GetFullPath(zqw.GetInput(this.options));
        string overlayName = aaau.GetFullPath(ProfileMapper.GetOverlay(this.options));
        return string.Equals(sourceName, overlayName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds a query over the input honouring its use-selection option and returns the open cursor
    /// with the row count that ExportPoints uses as the progress range.
    /// </summary>
    private RowCursor OpenSourceCursor(out long count)
    {
        FeatureSource source = (FeatureSource)(object)zqw.GetInput(this.options);
        string fieldName = SingletonHolder26612.GetObjectIdFieldName(source);
        string fieldValue = SelfHolder3252.GetName(source);
        FeatureQuery query = QueryContextFactory.Create();
        QueryFilterBinder.SetSource(query, zqw.GetInput(this.options));
        QueryFieldsBinder.SetUseSelection(query, zqx.GetUseSelection(this.options));
        QueryFilter filter = ProfileSession.GetFilter(query);
        if (filter == null)
            filter = new QueryFilter();
        filter.WhereClause = string.Format("{0} = '{1}'", fieldName, fieldValue?.Replace("'", "''"));
        count = 0L;
        return CursorFactory.Open(query, null, out count);
    }

    /// <summary>
    /// Lazy iterator: the cursor opens on the first MoveNext and is disposed when the caller's
    /// foreach ends, so one overlay query runs per input feature.
    /// </summary>
    private IEnumerable<Geometry> GetOverlayShapes(Geometry shape)
    {
        FeatureQuery query = QueryContextFactory.Create();
        QueryFilterBinder.SetSource(query, ProfileMapper.GetOverlay(this.options));
        QueryFieldsBinder.SetUseSelection(query, ProfileProvider.GetOverlayUseSelection(this.options));
        // Restricts the spatial query to the selected object IDs captured in the constructor, only
        // when the overlay uses its selection.
        IReadOnlyList<long> objectIds = ProfileProvider.GetOverlayUseSelection(this.options) ? this.selectedObjectIds : null;
        SpatialReference sourceSpatialReference = InstanceHolder13312.dtgm((FeatureSource)(object)zqw.GetInput(this.options));
        SpatialQueryFilter filter = new SpatialQueryFilter();
        filter.FilterGeometry = shape;
        filter.OutputSpatialReference = sourceSpatialReference;
        // Envelope intersection only yields candidates; exact crossings are computed afterwards by
        // GetIntersectionPoints in ExportPoints.
        filter.SpatialRelationship = SpatialRelationship.EnvelopeIntersects;
        filter.ObjectIDs = objectIds;
        filter.WhereClause = string.Format("ISGEOMETRYEMPTY = 0", this.overlayFieldName, this.overlayFieldValue?.Replace("'", "''"));
        QueryFilterSetter.SetFilter(query, filter);
        long count = 0L;
        // The cancel tracker passed here is the one stored by ExportPoints, so this must only be
        // enumerated after ExportPoints sets it.
        using (RowCursor cursor = CursorFactory.Open(query, this.cancelTracker, out count))
        {
            using (IEnumerator<Feature> features = InstanceHolder26011.AsFeatures(cursor).GetEnumerator())
            {
                while (features.MoveNext())
                {
                    using (Feature feature = features.Current)
                    {
                        // The feature is disposed once the caller asks for the next item, after
                        // its shape has been handed out.
                        yield return feature.GetShape();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the whole export: opens the target insert cursor and row buffer, scans the input,
    /// writes points, then flushes the remaining buffer and reports the final count.
    /// </summary>
    public void ExportPoints(ICancelTracker cancelTracker, IToolMessages messages = null)
    {
        this.cancelTracker = cancelTracker;
        bool sameSource = this.IsSameSource();
        FeatureSource source = (FeatureSource)(object)zqw.GetInput(this.options);
        FeatureSource overlay = ProfileMapper.GetOverlay(this.options);
        SpatialReference sourceSpatialReference = InstanceHolder13312.dtgm(source);
        // Z is compared only when enabled and both input and overlay have Z; otherwise
        // intersections are matched in XY alone.
        bool useZ = this.IsEnabled && SelfHolder0763.HasZ(source) & SelfHolder0763.HasZ(overlay);
        if (this.cancelTracker != null)
            CancelTrackerCheck.ThrowIfCancelled(this.cancelTracker);
        using (InsertCursor insertCursor = this.TargetFeatureClass.CreateInsertCursor())
        {
            using (RowBuffer rowBuffer = this.TargetFeatureClass.CreateRowBuffer())
            {
                using (RowCursor cursor = this.OpenSourceCursor(out this.totalCount))
                {
                    // Sets the progress range to 0..totalCount with step 1, matching the
                    // per-feature increment of processedCount.
                    SelfHolder1363.SetRange(this.cancelTracker, 0L, this.totalCount, 1L);
                    ProfileBinder.SetMessage(this.cancelTracker, string.Format(ProfileZone.GetProgressFormat(), (object)this.processedCount, (object)this.totalCount));
                    while (cursor.MoveNext())
                    {
                        Feature feature = (Feature)cursor.Current;
                        Geometry shape = feature.GetShape();
                        // Empty shapes are skipped before the processed count is incremented, so
                        // they do not advance progress.
                        if (shape.IsEmpty)
                            continue;
                        if (sameSource)
                        {
                            // Non-multipart shapes make the cast yield null, FindSelfIntersections
                            // then returns null and WritePoints ignores it.
                            List<MapPoint> selfIntersections = FindSelfIntersections(shape as Multipart, this.IsEnabled, this.cancelTracker);
                            this.WritePoints(insertCursor, rowBuffer, selfIntersections, shape.SpatialReference);
                        }
                        foreach (Geometry overlayShape in this.GetOverlayShapes(shape))
                        {
                            IEnumerable<MapPoint> points = SingletonHolder002.GetIntersectionPoints(shape, overlayShape, useZ);
                            // Under Z matching, drops any point that InstanceHolder35011.IsOff
                            // reports for either the input shape or the overlay shape.
                            if (points != null && useZ)
                                points = points.Where(point => !InstanceHolder35011.IsOff(shape, point, true) && !InstanceHolder35011.IsOff(overlayShape, point, true));
                            this.WritePoints(insertCursor, rowBuffer, points, shape.SpatialReference);
                        }
                        ++this.processedCount;
                        // Progress and cancellation are checked at most once per 250 ms, not per
                        // feature, to keep reporting cheap on large inputs.
                        TimeSpan elapsed = DateTime.Now - this.lastProgressTime;
                        if (elapsed.TotalMilliseconds > ProgressIntervalMs)
                        {
                            this.lastProgressTime = DateTime.Now;
                            ProfileBinder.SetMessage(this.cancelTracker, string.Format(ProfileZone.GetProgressFormat(), (object)this.processedCount, (object)this.totalCount));
                            SelfHolder3193.Report(this.cancelTracker, this.processedCount);
                            if (this.cancelTracker != null)
                                CancelTrackerCheck.ThrowIfCancelled(this.cancelTracker);
                        }
                    }
                }
                // Writes points still in the buffer after the source cursor is closed; without
                // this, up to 4096 final points would never be inserted.
                this.FlushBuffer(rowBuffer, insertCursor, sourceSpatialReference);
                ProfileBinder.SetMessage(this.cancelTracker, string.Format(ProfileZone.GetProgressFormat(), (object)this.processedCount, (object)this.totalCount));
                SelfHolder3193.Report(this.cancelTracker, this.totalCount);
            }
        }
    }

    /// <summary>
    /// Tests every pair of segments in one multipart shape for crossings; a shape with 5 segments
    /// gives 10 pairs, and work grows with the square of the segment count.
    /// </summary>
    private static List<MapPoint> FindSelfIntersections(Multipart shape, bool compareZ, ICancelTracker cancelTracker = null)
    {
        // Returns null rather than an empty list, which WritePoints treats as nothing to write.
        if (shape == null)
            return null;
        Segment[] segments = InstanceHolder224.GetSegments(shape).ToArray();
        Envelope[] extents = segments.Select(segment => SingletonHolder015.GetExtent(segment)).ToArray();
        List<MapPoint> points = new List<MapPoint>();
        bool hasZ = shape.HasZ & compareZ;
        double xyTolerance = shape.SpatialReference.XYTolerance;
        double zTolerance = shape.SpatialReference.ZTolerance;
        for (int first = 0; first < segments.Length; first++)
        {
            for (int second = first + 1; second < segments.Length; second++)
            {
                // Pairs whose extents are disjoint cannot cross, so the costly line intersection
                // is skipped.
                if (InstanceHolder28711.AreDisjoint(extents[first], extents[second]))
                    continue;
                // Consecutive segments whose extents touch are skipped, since they share a vertex
                // that would otherwise be reported as a crossing.
                if (first + 1 == second && SingletonHolder004.Touches(extents[first], extents[second]))
                    continue;
                Polyline firstLine = InstanceHolder31111.ToPolyline(segments[first], hasZ, false);
                Polyline secondLine = InstanceHolder31111.ToPolyline(segments[second], hasZ, false);
                IEnumerable<MapPoint> intersections = SingletonHolder005.GetIntersectionPoints(firstLine, secondLine);
                if (intersections == null)
                    continue;
                foreach (MapPoint intersection in intersections)
                {
                    // Each candidate must lie on both segment lines within the XY tolerance; a
                    // null from either lookup rejects it.
                    MapPoint firstPoint = SingletonHolder006.GetPointOnLine(firstLine, intersection, xyTolerance);
                    MapPoint secondPoint = SingletonHolder006.GetPointOnLine(secondLine, intersection, xyTolerance);
                    // With compareZ, the Z on each line must differ by less than the Z tolerance,
                    // so segments crossing in plan at different heights are not counted.
                    if (firstPoint != null && secondPoint != null && (!compareZ || Math.Abs(firstPoint.Z - secondPoint.Z) < zTolerance))
                        points.Add(intersection);
                }
            }
            // Cancellation is checked once per outer segment, bounding how long a large shape runs
            // after cancel is requested.
            if (cancelTracker != null)
                CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
        }
        return points;
    }

    /// <summary>
    /// Buffers points and, once the buffer is full, writes it before starting a new buffer with the
    /// current point; the last partial buffer is left for FlushBuffer.
    /// </summary>
    private void WritePoints(InsertCursor insertCursor, RowBuffer rowBuffer, IEnumerable<MapPoint> points, SpatialReference spatialReference)
    {
        if (points == null)
            return;
        // The comparer is used only for the in-buffer duplicate test in the remove-duplicates
        // branch.
        MapPointComparer comparer = new MapPointComparer(false, false, spatialReference);
        foreach (MapPoint point in points)
        {
            if (point.IsEmpty)
                continue;
            // With duplicate removal, points enter the buffer only if no equal point is there,
            // using a linear scan over up to 4096 entries.
            if (SingletonHolder008.GetRemoveDuplicates(this.options))
            {
                if (this.pointBuffer.Count < BufferCapacity)
                {
                    if (!this.pointBuffer.Contains(point, comparer))
                        this.pointBuffer.Add(point);
                    continue;
                }
                // On a full buffer, buffered points that already intersect target features are
                // subtracted, and only the difference is inserted.
                MultipointBuilderEx builder = new MultipointBuilderEx(point.SpatialReference);
                builder.AddPoints(this.pointBuffer);
                Multipoint buffered = builder.ToGeometry();
                IEnumerable<MapPoint> existing = this.GetExistingPoints(buffered);
                builder.SetEmpty();
                builder.AddPoints(existing);
                Multipoint existingPoints = builder.ToGeometry();
                // Difference of two multipoints leaves the buffered points not found among
                // existing target points; if the result is not a multipoint nothing is written.
                if (GeometryEngine.Instance.Difference(buffered, existingPoints) is Multipoint newPoints)
                {
                    foreach (MapPoint newPoint in newPoints.Points)
                    {
                        Geometry shape = newPoint;
                        // Z is removed when the target lacks Z, since a Z-aware shape would not
                        // match the target's shape field.
                        if (newPoint.HasZ && !this.targetHasZ)
                        {
                            MapPointBuilderEx pointBuilder = new MapPointBuilderEx(newPoint);
                            pointBuilder.HasZ = false;
                            shape = pointBuilder.ToGeometry();
                        }
                        shape = GeometryExtensions.ProjectTo<Geometry>(shape, this.outputSpatialReference);
                        rowBuffer[this.shapeFieldName] = shape;
                        insertCursor.Insert(rowBuffer);
                        insertCursor.Flush();
                    }
                }
                // The point that triggered the flush starts the new buffer; for example the 4097th
                // point writes the first 4096 and becomes the buffer's only entry.
                this.pointBuffer.Clear();
                this.pointBuffer.Add(point);
                continue;
            }
            // Without duplicate removal, points are buffered as-is and written in blocks of 4096
            // with one Flush per block.
            if (this.pointBuffer.Count < BufferCapacity)
            {
                this.pointBuffer.Add(point);
                continue;
            }
            foreach (MapPoint bufferedPoint in this.pointBuffer)
            {
                Geometry shape = bufferedPoint;
                if (bufferedPoint.HasZ && !this.targetHasZ)
                {
                    MapPointBuilderEx pointBuilder = new MapPointBuilderEx(bufferedPoint);
                    pointBuilder.HasZ = false;
                    shape = pointBuilder.ToGeometry();
                }
                shape = GeometryExtensions.ProjectTo<Geometry>(shape, this.outputSpatialReference);
                rowBuffer[this.shapeFieldName] = shape;
                insertCursor.Insert(rowBuffer);
            }
            insertCursor.Flush();
            this.pointBuffer.Clear();
            this.pointBuffer.Add(point);
        }
    }

    /// <summary>
    /// Writes whatever is left in pointBuffer, again skipping points already present in the target,
    /// and leaves the buffer empty.
    /// </summary>
    private void FlushBuffer(RowBuffer rowBuffer, InsertCursor insertCursor, SpatialReference spatialReference)
    {
        MultipointBuilderEx builder = new MultipointBuilderEx(spatialReference);
        // Building the multipoint with the target's Z setting aligns it with points read back from
        // the target before taking the difference.
        builder.HasZ = this.targetHasZ;
        builder.AddPoints(this.pointBuffer);
        Multipoint buffered = builder.ToGeometry();
        IEnumerable<MapPoint> existing = this.GetExistingPoints(buffered);
        builder.SetEmpty();
        builder.AddPoints(existing);
        Multipoint existingPoints = builder.ToGeometry();
        if (GeometryEngine.Instance.Difference(buffered, existingPoints) is Multipoint newPoints)
        {
            foreach (MapPoint point in newPoints.Points)
            {
                Geometry shape = point;
                if (point.HasZ && !this.targetHasZ)
                {
                    MapPointBuilderEx pointBuilder = new MapPointBuilderEx(point);
                    pointBuilder.HasZ = false;
                    shape = pointBuilder.ToGeometry();
                }
                // Unlike WritePoints, this also adds Z to points lacking it when the target has Z.
                if (!point.HasZ && this.targetHasZ)
                {
                    MapPointBuilderEx pointBuilder = new MapPointBuilderEx(point);
                    pointBuilder.HasZ = true;
                    shape = pointBuilder.ToGeometry();
                }
                shape = GeometryExtensions.ProjectTo<Geometry>(shape, this.outputSpatialReference);
                rowBuffer[this.shapeFieldName] = shape;
                insertCursor.Insert(rowBuffer);
                insertCursor.Flush();
            }
        }
        this.pointBuffer.Clear();
    }

    /// <summary>
    /// Lazily yields the shapes of target features intersecting the multipoint; the search reads
    /// what has been inserted and flushed so far.
    /// </summary>
    private IEnumerable<MapPoint> GetExistingPoints(Multipoint multipoint)
    {
        SpatialQueryFilter filter = new SpatialQueryFilter();
        filter.FilterGeometry = multipoint;
        filter.SpatialRelationship = SpatialRelationship.Intersects;
        // The second argument requests a recycling cursor, and each feature is disposed after its
        // shape is yielded.
        using (RowCursor cursor = this.TargetFeatureClass.Search(filter, true))
        {
            using (IEnumerator<Feature> features = InstanceHolder26011.AsFeatures(cursor).GetEnumerator())
            {
                while (features.MoveNext())
                {
                    using (Feature feature = features.Current)
                    {
                        yield return ((MapPoint)feature.GetShape());
                    }
                }
            }
        }
    }
}
