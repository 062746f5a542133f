/*
 * Splits each polyline feature of a source into several output features, one per piece, and picks
 * the splitting strategy from SplitMethod when a row processor is created. The vertex, interval,
 * equal-count and direction-change methods pass the shape to a PolylineSplitterBase and stream the
 * pieces it yields. The intersection and layer methods instead cut the row's parts with every
 * intersecting line and queue the pieces on a stack. A point layer places breaks at the measured
 * positions of the points found along each part. In every processor, PreProcessRow computes the
 * pieces for one input row; each ShouldProcessRow call then emits one piece with the row's
 * attributes and returns false once none remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds the split settings that the processors it creates read through ParentCursor or
    /// _cursor, so they must be set before CreateItem runs.
    /// </summary>
    internal sealed class SplitPolylineCursor : FeatureQueryBase
    {
        public SplitPolylineCursor(FeatureSource source, bool useSelection, QueryFilter filter) :
            base(source, useSelection, filter) { }

        public SplitPolylineMethod SplitMethod { get; set; }
        /// <summary>
        /// Step length passed to IntervalPolylineSplitter; read only for INTO_SPECIFIED_SEGMENTS.
        /// </summary>
        public double SegmentLength { get; set; }
        /// <summary>
        /// Piece count passed to PolylineResampler; read only for INTO_EQUAL_SEGMENTS.
        /// </summary>
        public int SegCount { get; set; }
        /// <summary>
        /// Read only by ToleranceSplitStep; when false, no tolerance spatial reference is built and
        /// point queries use the row's part geometry as it is.
        /// </summary>
        public bool IncludeEndpoints { get; set; }
        /// <summary>
        /// Used by ToleranceSplitStep as the XY tolerance of its query spatial reference. It is
        /// also converted from that reference's linear unit to meters for densifying the query
        /// line.
        /// </summary>
        public double Ratio { get; set; }
        /// <summary>
        /// Layer whose features split the rows under BY_ANOTHER_LAYER; it must be set for that
        /// method, because its geometry type is read to choose the processor.
        /// </summary>
        public FeatureSource SourceLayer { get; set; }
        public bool KeepSourceGeometry { get; set; }
        /// <summary>The fields read from the splitting layer (null: all).</summary>
        public string[] SourceLayerFields { get; set; }

        /// <summary>
        /// AT_INTERSECTIONS and BY_ANOTHER_LAYER return stack-based processors directly, while the
        /// other handled methods build a splitter and wrap it in GeometryFeatureStep.
        /// </summary>
        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            var splitMethod = SplitMethod;
            PolylineSplitterBase spleet = null;

            switch (splitMethod)
            {
                case SplitPolylineMethod.AT_ALL_VERTICES:
                    spleet = new MultipartExploder();
                    break;

                case SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS:
                    spleet = new IntervalPolylineSplitter(SegmentLength);
                    break;

                case SplitPolylineMethod.INTO_EQUAL_SEGMENTS:
                    spleet = new PolylineResampler(SegCount);
                    break;

                // Cuts each row with the features of the same source that intersect it.
                case SplitPolylineMethod.AT_INTERSECTIONS:
                    return new SplitStepBase(this);

                case SplitPolylineMethod.AT_ALL_DIRECTIONS_CHANGE_POINTS:
                    spleet = new DirectionChangeSplitter(ChangeDirectionMethod.Any);
                    break;

                case SplitPolylineMethod.AT_SLOPE_CHANGE_POINTS:
                    spleet = new DirectionChangeSplitter(ChangeDirectionMethod.Slope3D);
                    break;

                case SplitPolylineMethod.BY_ANOTHER_LAYER:
                    // Points cannot act as cutting lines, so a point layer gets distance-based
                    // breaking instead of SplitGeometryStack.
                    if (SourceLayer.GetGeometryType() == GeometryType.Point)
                        return new ToleranceSplitStep(this);
                    return new LayerSplitStep(this);
            }

            return new GeometryFeatureStep(spleet, this);
        }

        /// <summary>
        ///  Auxiliary class to iterate features
        /// </summary>
        public class SplitStepBase : FeatureQueryBase.RowProcessor
        {
            protected readonly string _shapeFieldName;
            protected readonly string _oidFieldName;
            protected SplitPolylineCursor ParentCursor;
            /// <summary>
            /// Pieces of the current row waiting to be emitted. PreProcessRow replaces the stack
            /// and ShouldProcessRow pops it, so pieces come out in reverse order of pushing.
            /// </summary>
            protected Stack<Geometry> PendingGeometries;

            public SplitStepBase(SplitPolylineCursor component) : base(component)
            {
                ParentCursor = component;
                var source = (FeatureSource)ParentCursor.Source;
                PendingGeometries = new Stack<Geometry>();
                _shapeFieldName = source.GetGeometryFieldName();
                _oidFieldName = source.GetOidFieldName();
            }

            /// <summary>
            /// Queries the same source for features intersecting the row's shape and reads only the
            /// shape field. The row's parts are then cut by each hit in turn.
            /// </summary>
            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                var geom = ((Feature)row).GetShape();
                if (geom.IsEmpty)
                    return;

                var whereClause = "" + _oidFieldName + "" + row.GetObjectID();

                // The filter gets its own copy of the row's shape.
                var filter = new SpatialQueryFilter()
                {
                    FilterGeometry = geom.Clone(),
                    SpatialRelationship = SpatialRelationship.Intersects,
                    SubFields = _shapeFieldName,
                    WhereClause = whereClause
                };

                var query = new FeatureQuery();
                query.Source = ParentCursor.Source;
                query.Fields = ParentCursor.Query.Fields;
                query.Filter = filter;
                // With recycling off, each Current is a separate feature object, so a shape read
                // from it is not overwritten by the next MoveNext.
                query.Recycling = false;

                var geomsAtStack = new Stack<Geometry>();
                // The starting stack holds the row's shape, broken into one polyline per part.
                SplitPolylineInto(geomsAtStack, geom);

                long numRows = 0;
                using (var cursor = query.OpenCursor(cancelTracker, out numRows))
                {
                    while (cursor.MoveNext())
                    {
                        var feature = cursor.Current as Feature;
                        // Assumes the source holds polylines; any other shape type fails this
                        // cast.
                        var polyline = (Polyline)feature.GetShape();
                        var cutters = new Stack<Geometry>();
                        cutters.Push(polyline);
                        // Each hit becomes the only cutter, and its result replaces geomsAtStack,
                        // so later cutters work on the already-cut pieces rather than on the
                        // original shape.
                        geomsAtStack = SplitGeometryStack(cutters, geomsAtStack);
                    }
                }

                PendingGeometries = geomsAtStack;
            }

            /// <summary>
            /// Emits one queued piece per call: the piece becomes the output shape and the row's
            /// attributes are copied. Returning false ends output for this row.
            /// </summary>
            protected override bool ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (PendingGeometries.Count <= 0)
                    return false;
                var geom = PendingGeometries.Pop();

                SetShape(geom);
                FillAttributes(ParentCursor.ObjectIds, row);
                return true;
            }

            protected override void PostProcessRow(Row row, ICancelTracker cancelTracker)
            {
            }

            protected Geometry GetFeatureGeometry(Feature featureRow)
            {
                return GeometryExtensions5.SimplifyAsFeature<Geometry>(featureRow.GetShape(), false);
            }

            /// <summary>
            /// Simplifies the geometry and pushes it whole when it has at most one part. Otherwise
            /// each part is pushed as its own simplified polyline that keeps the input's HasZ and
            /// HasM. For example, a three-part line pushes three polylines, with the last part on
            /// top.
            /// </summary>
            internal void SplitPolylineInto(Stack<Geometry> stack, Geometry geometry)
            {
                Multipart multipart;
                if (geometry is Polyline polyline)
                    multipart = GeometryEngine.Instance.SimplifyPolyline(polyline, SimplifyType.Network, true);
                else
                    multipart = (Multipart)GeometryExtensions5.SimplifyAsFeature<Geometry>(geometry, true);

                if (multipart.PartCount <= 1)
                {
                    stack.Push(multipart);
                    return;
                }

                for (int i = 0; i < multipart.PartCount; i++)
                {
                    var builder = new PolylineBuilderEx(multipart.SpatialReference);
                    builder.HasZ = geometry.HasZ;
                    builder.HasM = geometry.HasM;
                    builder.AddPart(multipart.Parts[i]);
                    var part = builder.ToGeometry();
                    part = GeometryExtensions5.SimplifyAsFeature<Polyline>(part, true);
                    stack.Push(part);
                }
            }

            /// <summary>
            /// For each cutter, every line in linesStack is cut and the pieces go to resultStack.
            /// After one cutter's pass, resultStack becomes the new linesStack, so two crossing
            /// cutters can split one line into three pieces. The final stack is returned.
            /// </summary>
            protected Stack<Geometry> SplitGeometryStack(Stack<Geometry> linesCurrentStack, Stack<Geometry> linesStack)
            {
                var resultStack = new Stack<Geometry>();
                while (linesCurrentStack.Count != 0)
                {
                    var cutter = linesCurrentStack.Pop();
                    Polyline line = cutter as Polyline;
                    if (line == null)
                        line = GeometryEngine.Instance.Boundary(cutter) as Polyline;
                    if (line == null)
                        continue;
                    if (linesStack.Count > 0)
                        line = GeometryEngine.Instance.Project(line, linesStack.Peek().SpatialReference) as Polyline;
                    line = GeometryEngine.Instance.SimplifyPolyline(line, SimplifyType.Network, false);

                    while (linesStack.Count != 0)
                    {
                        Geometry current = null;
                        Geometry backuped = null;
                        Polyline candidate = linesStack.Peek() as Polyline;
                        candidate = GeometryEngine.Instance.SimplifyPolyline(candidate, SimplifyType.Network, false);
                        try
                        {
                            // Can throw, if line and candidate overlap rather than intersect
                            // Do not really understand why. So:
                            var splits = GeometryEngine.Instance.Cut(candidate, line).ToArray();
                            // Only the first two results of Cut are kept, as current and backuped.
                            current = (splits.Length == 0) ? null : splits[0];
                            backuped = (splits.Length > 1) ? splits[1] : null;
                        }
                        catch
                        {
                            try
                            {
                                // Fallback when Cut throws: the shared one-dimensional overlap
                                // becomes one piece, and the rest of the candidate becomes the
                                // other.
                                var noded = GeometryEngine.Instance.Intersection(candidate, line, GeometryDimensionType.EsriGeometry1Dimension);
                                if (noded is Polyline overlap)
                                {
                                    var d = GeometryEngine.Instance.Difference(candidate, noded);
                                    current = overlap;
                                    backuped = d;
                                }
                            }
                            catch
                            {
                            }
                        }

                        var nonIntersectionDetected = true;
                        var hasCurrent = current != null && !current.IsEmpty;
                        var hasBackuped = backuped != null && !backuped.IsEmpty;

                        // Exactly one non-empty result means no real split happened, so the
                        // candidate is queued again, broken into its parts.
                        if (hasCurrent != hasBackuped)
                        {
                            SplitPolylineInto(resultStack, candidate.Clone());
                            nonIntersectionDetected = false;
                        }
                        else if (hasCurrent && hasBackuped)
                        {
                            var candidateLength = candidate.Length;
                            var partsLength = ((Polyline)backuped).Length + ((Polyline)current).Length;
                            // If the two pieces' total length differs from the candidate by more
                            // than 5%, part of the line was lost. For example, with a candidate of
                            // 100 and pieces of 40 and 50, 10/100 = 0.1 > 0.05. The missing part
                            // (candidate minus both pieces) is merged into current if it touches
                            // current, otherwise into backuped if it touches that.
                            if (Math.Abs((candidateLength - partsLength) / candidateLength) > 0.05)
                            {
                                var union = GeometryEngine.Instance.Union(current, backuped);
                                var difference = GeometryEngine.Instance.Difference(candidate, union);
                                if (GeometryEngine.Instance.Intersects(difference, current))
                                    current = GeometryEngine.Instance.Union(difference, current);
                                else if (GeometryEngine.Instance.Intersects(difference, backuped))
                                    backuped = GeometryEngine.Instance.Union(difference, backuped);
                            }

                            SplitPolylineInto(resultStack, current);
                            SplitPolylineInto(resultStack, backuped);
                            nonIntersectionDetected = false;
                        }

                        // No non-empty result at all: the untouched top entry is carried over as
                        // it is, without simplification.
                        if (nonIntersectionDetected)
                        {
                            resultStack.Push(linesStack.Peek());
                        }
                        linesStack.Pop();
                    }
                    // This cutter's pass is finished, so its output becomes the input for the next
                    // cutter.
                    linesStack = resultStack;
                    resultStack = new Stack<Geometry>();
                }
                return linesStack;
            }
        }

        public class LayerSplitStep : SplitStepBase
        {
            public LayerSplitStep(SplitPolylineCursor component) : base(component)
            { }

            /// <summary>
            /// Works like the base step, except that the cutters are features of SourceLayer that
            /// intersect the row, read with SourceLayerFields. Polygon cutters act through their
            /// boundaries in SplitGeometryStack.
            /// </summary>
            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                var feature = row as Feature;

                if (feature == null)
                    return;

                var geometry = feature.GetShape();
                var sourceLayer = ParentCursor.SourceLayer;
                var shapeFieldName = sourceLayer.GetGeometryFieldName();

                var filter = new SpatialQueryFilter()
                {
                    FilterGeometry = geometry,
                    SpatialRelationship = SpatialRelationship.Intersects,
                    SubFields = shapeFieldName
                };

                var query = new FeatureQuery();
                query.Source = sourceLayer;
                query.Fields = ParentCursor.SourceLayerFields;
                query.Filter = filter;
                query.Recycling = false;

                var geometries = new Stack<Geometry>();
                SplitPolylineInto(geometries, geometry);

                long numRows = 0;
                using (var cursor = query.OpenCursor(cancelTracker, out numRows))
                {
                    while (cursor.MoveNext())
                    {
                        var feature_ = cursor.Current as Feature;
                        var cutters = new Stack<Geometry>();
                        cutters.Push(feature_.GetShape());
                        geometries = SplitGeometryStack(cutters, geometries);
                    }
                }

                PendingGeometries = geometries;
            }
        }

        /// <summary>
        /// Breaks each part of a row at the positions where points from SourceLayer, found along
        /// it, project onto the part. The result is a run of consecutive segment groups.
        /// </summary>
        public class ToleranceSplitStep : SplitStepBase
        {
            private readonly SpatialReference _SpatialReference;

            /// <summary>
            /// Set only when IncludeEndpoints is true and the tolerance reference is projected with
            /// a linear unit; otherwise it stays null and no densifying is done.
            /// </summary>
            private readonly double? _ClusterTolerance;

            /// <summary>
            /// Builds a copy of the source's spatial reference with XYTolerance = Ratio. Each early
            /// return leaves the later fields unset. A geographic reference keeps _SpatialReference
            /// but gets no _ClusterTolerance.
            /// </summary>
            public ToleranceSplitStep(SplitPolylineCursor component) : base(component)
            {
                var source = (FeatureSource)component.Source;
                var sr = source != null ? source.SpatialReference : null;
                if (sr is null)
                    return;
                if (!component.IncludeEndpoints)
                    return;
                var spatialReferenceBuilder = new SpatialReferenceBuilder(sr);
                spatialReferenceBuilder.XYTolerance = component.Ratio;
                _SpatialReference = spatialReferenceBuilder.ToSpatialReference();
                if (_SpatialReference.IsGeographic)
                    return;
                var lu = _SpatialReference.Unit;
                if (lu == null)
                    return;
                if (lu.UnitType != UnitType.Linear)
                    return;
                _ClusterTolerance = GeometryHelpers.ConvertDistance(component.Ratio, lu, LinearUnit.Meters);
            }

            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                var feature = row as Feature;

                if (feature == null)
                    return;

                var polyline = feature.GetShape() as Polyline;

                if (polyline == null)
                    return;

                var geometries = new Stack<Geometry>();

                var shapeFieldName = ParentCursor.SourceLayer.GetGeometryFieldName();
                var hasZ = polyline.HasZ;
                var hasM = polyline.HasM;
                var builder = new PolylineBuilderEx(polyline.SpatialReference)
                {
                    HasZ = hasZ,
                    HasM = hasM
                };

                // Each part is handled on its own. The builder is reused, so SetEmpty stops parts
                // from accumulating.
                foreach (var part in polyline.Parts)
                {
                    builder.SetEmpty();
                    builder.AddPart(part);
                    var partPolyline = builder.ToGeometry();
                    var filterGeometry = partPolyline.Clone();

                    if (_SpatialReference != null)
                    {
                        // The query line is put into the tolerance reference so that Ratio governs
                        // the intersect test, and densifying adds vertices at the converted
                        // spacing.
                        filterGeometry = GeometryEngine.Instance.Project(filterGeometry, _SpatialReference) as Polyline;
                        if (_ClusterTolerance.HasValue)
                            filterGeometry = GeometryEngine.Instance.Densify(filterGeometry, _ClusterTolerance.Value) as Polyline;
                    }

                    var filter = new SpatialQueryFilter()
                    {
                        FilterGeometry = filterGeometry,
                        SpatialRelationship = SpatialRelationship.Intersects,
                        SubFields = shapeFieldName
                    };

                    if (_SpatialReference != null)
                    {
                        // Point shapes are returned in the same tolerance reference as the query
                        // line.
                        filter.OutputSpatialReference = _SpatialReference;
                    }

                    var query = new FeatureQuery();
                    query.Source = ParentCursor.SourceLayer;
                    query.Fields = ParentCursor.SourceLayerFields;
                    query.Filter = filter;
                    query.Recycling = false;

                    var breaksAtDistances = new SortedSet<double>();

                    long numRows = 0;

                    using (var cursor = query.OpenCursor(cancelTracker, out numRows))
                    {
                        foreach (var feature_ in cursor.AsFeatures())
                        {
                            using (feature_)
                            {
                                // SourceLayer is a point layer here, because CreateItem only
                                // creates this step for points.
                                var point = ((MapPoint)feature_.GetShape());
                                if (point.IsEmpty)
                                    continue;

                                // Measures how far along the part, from its start, the nearest
                                // location to the point lies, without extending the ends. A
                                // distance of 0 is dropped because a break at the start would give
                                // an empty piece. The SortedSet orders and de-duplicates: hits at
                                // 30, 10 and 30 give {10, 30}.
                                GeometryEngine.Instance.QueryPointAndDistance(partPolyline, SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength, out double distanceAlongCurve, out double _, out LeftOrRightSide _);

                                if (distanceAlongCurve != 0d)
                                    breaksAtDistances.Add(distanceAlongCurve);
                            }
                        }
                    }

                    // Piece bounds as segment indices. The list starts at 0, gets the index
                    // returned by each split, and ends with the segment count. For example, 5
                    // segments with splits at indices 2 and 4 give [0,2,4,5], which yields pieces
                    // of segments 0–1, 2–3 and 4.
                    var distances = new List<int>
                    {
                        0
                    };

                    foreach (var breakAtDistance in breaksAtDistances)
                    {
                        var splitPoint = GeometryEngine.Instance.QueryPoint(partPolyline, SegmentExtensionType.NoExtension, breakAtDistance, AsRatioOrLength.AsLength);
                        // Splitting inserts a vertex but keeps the line's length, so the later,
                        // larger break distances still fall at the same places on the updated
                        // partPolyline.
                        partPolyline = (Polyline)GeometryEngine.Instance.SplitAtPoint(partPolyline, splitPoint, false, false, out _, out _, out var segmentIndex);
                        distances.Add(segmentIndex);
                    }

                    var segments = new List<Segment>();

                    foreach (var segments_ in partPolyline.Parts)
                        foreach (var segment in segments_)
                            segments.Add(segment);

                    var numSegments = segments.Count;

                    // The last bound is the total segment count, so the final piece runs to the
                    // end of the part.
                    distances.Add(numSegments);

                    var outputGeometryParts = new List<Segment>();

                    var breakDistances = breaksAtDistances.ToArray();

                    for (var i = 0; i < distances.Count - 1; i++)
                    {
                        outputGeometryParts.Clear();

                        var start = distances[i];
                        var end = distances[i + 1];

                        // A bound of -1 means the split gave no index. The segments are then
                        // walked from start until one ends exactly at the break point (X and Y,
                        // plus Z when HasZ); breakDistances[i] is the break that produced
                        // distances[i + 1].
                        if (end == -1)
                        {
                            var distance = breakDistances[i];
                            var breakAtPoint = GeometryEngine.Instance.QueryPoint(partPolyline, SegmentExtensionType.NoExtension, distance, AsRatioOrLength.AsLength);

                            for (var s = start; s < numSegments; s++)
                            {
                                var segment = segments[s];
                                outputGeometryParts.Add(segment);
                                var segmentEnd = segment.EndPoint;
                                if (segmentEnd.X == breakAtPoint.X && segmentEnd.Y == breakAtPoint.Y)
                                {
                                    if (!hasZ || segmentEnd.Z == breakAtPoint.Z)
                                    {
                                        // The found bound is written back so the next piece starts
                                        // right after this one.
                                        distances[i + 1] = s + 1;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Normal case: the piece is the segments in [start, end).
                            for (var s = start; s < end; s++)
                            {
                                var segment = segments[s];
                                outputGeometryParts.Add(segment);
                            }
                        }

                        if (outputGeometryParts.Count > 0)
                        {
                            // Empty groups and null results are not pushed.
                            var outputGeometry = outputGeometryParts.ToPolyline(partPolyline.SpatialReference, hasZ, hasM);
                            if (outputGeometry != null)
                                geometries.Push(outputGeometry);
                        }
                    }
                }

                PendingGeometries = geometries;
            }
        }

        /// <summary>
        /// Wraps a PolylineSplitterBase. PreProcessRow gets the splits of the row's shape, and each
        /// ShouldProcessRow call advances the enumerator one step, emitting the current piece until
        /// MoveNext returns false.
        /// </summary>
        public class GeometryFeatureStep : FeatureQueryBase.RowProcessor
        {
            private SplitPolylineCursor _cursor;
            private IEnumerator<Geometry> _parts;
            private readonly PolylineSplitterBase _Splitter;

            public GeometryFeatureStep(PolylineSplitterBase splitter, SplitPolylineCursor component) : base(component)
            {
                _cursor = component;
                this._Splitter = splitter;
            }

            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                var geometry = ((Feature)row).GetShape();
                // The cancel tracker is passed on to the splitter, and _parts is replaced for each
                // row.
                var parts = _Splitter.EnumerateSplits(geometry, cancelTracker);
                _parts = parts.GetEnumerator();
            }

            protected override bool ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (!_parts.MoveNext())
                    return false;
                var geometry = _parts.Current;

                SetShape(geometry);
                FillAttributes(_cursor.ObjectIds, row);
                return true;
            }
        }
    }
}
