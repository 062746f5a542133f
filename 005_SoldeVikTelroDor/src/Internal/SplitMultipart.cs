/*
 * Splits each feature read from a source into separate features, one per part. SplitMultipartTask
 * builds a SplitFeatureCursor. For each row, a SplitRowCursor reads the shape, passes it to a
 * splitter that GeometrySplitterFactory picks from the split method and geometry type, and writes
 * each part the splitter yields into the row buffer along with the row's attributes. Splitters
 * derived from AbstractGeometrySplitter fill the edited_ queue in DoSplitGeometry and drain it in
 * DoNextGeometry, while PolylineSplitter hands the work to PolylineSplitter2. A row's split
 * therefore has to run before its parts are read, and the splitter is cleared once the row is
 * done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal class SplitFeatureCursor : FeatureQueryBase
    {
        /// <summary>
        /// Read in SplitRowCursor's constructor to choose the splitter for every row this cursor
        /// handles.
        /// </summary>
        protected SplitMultipartMethod SplitMethod;
        /// <summary>
        /// Set only from a row cursor's IsFinished flag, in that cursor's Initialize.
        /// </summary>
        private bool isDone_;

        public SplitFeatureCursor(
          FeatureSource source,
          bool recycling,
          QueryFilter filter,
          SplitMultipartMethod method)
          : base(source, recycling, filter)
        {
            this.SplitMethod = method;
        }

        public bool IsDone
        {
            get
            {
                return this.isDone_;
            }
            private set
            {
                this.isDone_ = value;
            }
        }

        /// <summary>
        /// Every item gets a new SplitRowCursor bound to this parent; the RowCursor argument is not
        /// used.
        /// </summary>
        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor) =>
          new SplitRowCursor(this);

        public class SplitRowCursor : FeatureQueryBase.RowProcessor
        {
            protected readonly SplitFeatureCursor ParentCursor;
            /// <summary>
            /// Created once per row cursor and reused for every row, with its queue emptied in
            /// PostProcessRow between rows.
            /// </summary>
            private readonly GeometrySplitQueueBase splitter_;
            /// <summary>
            /// Number of parts written for the current row; PreProcessRow resets it and
            /// PostProcessRow compares it against one.
            /// </summary>
            private long _count;
            /// <summary>
            /// When true, GetFeatureGeometry skips projection and uses the shape as read.
            /// </summary>
            private readonly bool shapeIsGeography_;
            private readonly SpatialReference sr_;
            private bool isFinished_;

            public SplitRowCursor(SplitFeatureCursor parent)
              : base(parent)
            {
                ParentCursor = parent;
                splitter_ = GeometrySplitterFactory.CreateSplitter(ParentCursor.SplitMethod, ((FeatureSource)parent.Source).GetGeometryType());
                FeatureSource source = (FeatureSource)ParentCursor.Source;
                shapeIsGeography_ = source.SpatialReference.IsGeographic;
                sr_ = source.GetSpatialReference();
            }

            public bool IsFinished
            {
                get
                {
                    return this.isFinished_;
                }
                private set
                {
                    this.isFinished_ = value;
                }
            }

            /// <summary>
            /// Returns null for a missing or empty shape so the caller skips the row. Otherwise it
            /// projects non-geographic shapes to sr_ and leaves geographic ones unchanged.
            /// </summary>
            protected virtual Geometry GetFeatureGeometry(Feature feature)
            {
                Geometry geometry = feature.GetShape();
                if (geometry == null || geometry.IsEmpty)
                    return null;
                if (!this.shapeIsGeography_)
                    geometry = GeometryExtensions.Project(geometry, this.sr_);
                return geometry;
            }

            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                try
                {
                    Geometry editingGeometry = this.GetFeatureGeometry((Feature)row);
                    if (editingGeometry == null || editingGeometry.IsEmpty)
                        return;
                    // Fills the splitter with this row's parts, which ShouldProcessRow then pulls
                    // one at a time, so this step has to come first.
                    this.splitter_.SplitGeometry(editingGeometry);
                    this._count = 0L;
                }
                catch (CodedException ex)
                {
                    // Logs the failing row's object ID and then rethrows, so the error still
                    // reaches the caller.
                    CFClassUtils.LogValidRowWithOID(ex, new long?(row.GetObjectID()));
                    throw;
                }
            }

            /// <summary>
            /// Each call consumes one queued part. It returns false once the splitter is empty,
            /// which stops output for the row; on true, the part has been written to the shape
            /// field and the row's attributes copied.
            /// </summary>
            protected override bool ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                Geometry geometry = this.splitter_.NextGeometry();
                if (geometry == null || geometry.IsEmpty)
                    return false;
                RowBuffer buffer = this.Buffer;
                string shapeFieldName = this.ShapeFieldName;
                // The callback returns the geometry it is given, so the part is stored exactly as
                // the splitter produced it.
                RowBufferExtensions.SetGeometry(buffer, geometry, shapeFieldName, (nextGeometry, progressiveUpdate) => nextGeometry);
                this.FillAttributes(this.ParentCursor.ObjectIds, row);
                this._count++;
                return true;
            }

            /// <summary>
            /// A row marks the cursor finished only when it yielded more than one part. For
            /// example, a polygon with two outer rings gives a count of 2, while a single-part
            /// shape gives 1 and leaves the flag as it was. Nothing here sets the flag back to
            /// false. Clearing the splitter drops any leftover parts so the next row starts empty.
            /// </summary>
            protected override void PostProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (this._count > 1L)
                    this.IsFinished = true;
                this.splitter_.Clear();
            }

            protected override void Initialize(ICancelTracker cancelTracker)
            {
                // Copies this row cursor's finished flag to the parent's IsDone.
                this.ParentCursor.IsDone = this.IsFinished;
            }
        }
    }

    internal sealed class GeometrySplitterFactory
    {
        /// <summary>
        /// A method value of zero gives the per-part splitter for any geometry type.
        /// SPLIT_INTO_COMPONENTS gives a type-specific splitter. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static GeometrySplitQueueBase CreateSplitter(
          SplitMultipartMethod method,
          GeometryType geometryType)
        {
            if (method == 0)
                return GeometrySplitterFactory.CreateSingleSplit(geometryType);
            if (method == SplitMultipartMethod.SPLIT_INTO_COMPONENTS)
                return GeometrySplitterFactory.CreateAllSplit(geometryType);
            throw new ArgumentOutOfRangeException(nameof(method));
        }

        /// <summary>
        /// Splitting into components is supported only for polylines and polygons; every other type
        /// throws.
        /// </summary>
        private static GeometrySplitQueueBase CreateAllSplit(GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Polyline:
                    return new PolylineSplitter();
                case GeometryType.Polygon:
                    return new PolygonSplitter();
                default:
                    throw new ArgumentOutOfRangeException(nameof(geometryType));
            }
        }

        private static GeometrySplitQueueBase CreateSingleSplit(GeometryType geometryType)
        {
            // The geometry type is not consulted, so every type gets the same fixer.
            return new RingOrientationFixer();
        }
    }

    internal sealed class SplitMultipartTask : FeatureImporter<SplitMultipartParameters>
    {
        public SplitMultipartTask(GeometryType geometryType, SplitMultipartParameters settings)
          : base(geometryType, settings)
        {
        }

        protected override Task ProcessAsync(ICancelTracker cancelTracker)
        {
            // No query filter is passed; the selection flag and split method come from the task's
            // parameters.
            SplitFeatureCursor input = new SplitFeatureCursor(Source.FeatureSource, Source.UseSelection, null, Source.SplitMethod);
            input.FeatureClass = FeatureClass;
            input.ObjectIds = ObjectIds;
            // Execute runs to completion before the method returns an already-completed task.
            input.Execute(cancelTracker, null);
            return Task.CompletedTask;
        }
    }

    internal sealed class SplitMultipartParameters : SourceProperties
    {
        public SplitMultipartMethod SplitMethod { get; set; }
    }

    internal abstract class AbstractGeometrySplitter : GeometrySplitQueueBase
    {
        /// <summary>
        /// Breaks SourceGeometry into pieces queued in edited_. Envelopes, multipatches and points
        /// are queued whole as clones, a multipoint is queued one point per entry, and polygons and
        /// polylines are queued one entry per part.
        /// </summary>
        protected override void DoSplitGeometry()
        {
            Polyline line = null;
            Polygon part = null;
            Geometry geometry = this.SourceGeometry;
            if (geometry == null || geometry.IsEmpty)
                return;
            switch (geometry.GeometryType)
            {
                case GeometryType.Envelope:
                    edited_.Enqueue(geometry.Clone());
                    return;
                case GeometryType.Multipatch:
                    edited_.Enqueue(geometry.Clone());
                    return;
                case GeometryType.Multipoint:
                    foreach (MapPoint point in ((Multipoint)geometry).Points)
                        edited_.Enqueue(point);
                    break;
                case GeometryType.Point:
                    edited_.Enqueue(geometry.Clone());
                    return;
                case GeometryType.Polygon:
                    Polygon polygon = (Polygon)geometry;
                    // A polygon with at most one ring is queued whole. It is reversed first if its
                    // area is negative, so it is queued with a positive area.
                    if (polygon.Parts.Count <= 1)
                    {
                        if (polygon.Area < 0.0)
                            polygon = (Polygon)GeometryEngine.Instance.ReverseOrientation(polygon);
                        edited_.Enqueue(polygon);
                        return;
                    }
                    // Each ring of the possibly simplified polygon, whether outer ring or hole,
                    // becomes its own single-ring polygon with its orientation kept.
                    // PolygonSplitter relies on holes having a non-positive area to regroup them.
                    if (!GeometryEngine.Instance.IsSimpleAsFeature(polygon, true))
                        polygon = (Polygon)GeometryEngine.Instance.SimplifyAsFeature(polygon, true);
                    // The builder copies the source's spatial reference and Z/M flags so every
                    // queued part matches the source.
                    PolygonBuilderEx polygonBuilder = new PolygonBuilderEx((SpatialReference)null);
                    polygonBuilder.SpatialReference = geometry.SpatialReference;
                    polygonBuilder.HasZ = geometry.HasZ;
                    polygonBuilder.HasM = geometry.HasM;
                    foreach (ReadOnlySegmentCollection segments in polygon.Parts)
                    {
                        // Emptying the builder each time keeps exactly one ring in each queued
                        // polygon.
                        polygonBuilder.SetEmpty();
                        polygonBuilder.AddPart(segments);
                        part = polygonBuilder.ToGeometry();
                        edited_.Enqueue(part);
                    }
                    break;
                case GeometryType.Polyline:
                    Polyline polyline = geometry as Polyline;
                    PolylineBuilderEx polylineBuilder = new PolylineBuilderEx((SpatialReference)null);
                    polylineBuilder.SpatialReference = geometry.SpatialReference;
                    polylineBuilder.HasZ = geometry.HasZ;
                    polylineBuilder.HasM = geometry.HasM;
                    foreach (ReadOnlySegmentCollection segments in polyline.Parts)
                    {
                        polylineBuilder.SetEmpty();
                        polylineBuilder.AddPart(segments.ToArray());
                        line = polylineBuilder.ToGeometry();
                        // A part whose length is zero is rebuilt segment by segment, and a segment
                        // from its last end point to itself is appended before the part is queued.
                        if (MathUtils.IsZero(line.Length))
                        {
                            polylineBuilder.SetEmpty();
                            foreach (Segment segment in segments)
                                polylineBuilder.AddSegment(segment, false);
                            MapPoint endPoint = segments.Last().EndPoint;
                            polylineBuilder.AddSegment(LineBuilderEx.CreateLineSegment(endPoint, endPoint, geometry.SpatialReference), false);
                            line = polylineBuilder.ToGeometry();
                        }
                        edited_.Enqueue(line);
                    }
                    break;
            }
        }
    }

    internal sealed class PolygonSplitter : AbstractGeometrySplitter
    {
        /// <summary>
        /// Regroups the single-ring polygons into polygons with holes. It dequeues one ring as the
        /// outer ring and appends the following rings as holes while their area is not positive,
        /// stopping at the next positive one. For rings A (area 10), B (-2) and C (5), the first
        /// call returns A with hole B and the next returns C. A ring that is last in the queue is
        /// returned as it is.
        /// </summary>
        protected override Geometry DoNextGeometry()
        {
            Queue<Geometry> edited = edited_;
            if (!edited.Any())
                return null;
            Polygon polygon = (Polygon)edited.Dequeue();
            if (polygon == null || polygon.IsEmpty)
                return null;
            if (!edited.Any())
                return polygon;
            PolygonBuilderEx builder = new PolygonBuilderEx((SpatialReference)null);
            builder.HasZ = polygon.HasZ;
            builder.HasM = polygon.HasM;
            builder.AddPart(polygon.Parts[0]);
            while (edited.Any())
            {
                // Peeking rather than dequeuing leaves a positive-area ring queued, so it becomes
                // the outer ring of the next call.
                Polygon hole = (Polygon)edited.Peek();
                if (hole == null)
                {
                    edited.Dequeue();
                    continue;
                }
                if (hole.Area > 0.0)
                    break;
                edited.Dequeue();
                builder.AddPart(hole.Parts[0]);
            }
            return builder.ToGeometry();
        }
    }

    internal sealed class PolylineSplitter : GeometrySplitQueueBase
    {
        /// <summary>
        /// Holds the parts between Split and NextPart, in place of the edited_ queue.
        /// </summary>
        private readonly PolylineSplitter2 splitter_ = new PolylineSplitter2();

        protected override void DoSplitGeometry()
        {
            // A source that is not a polyline queues nothing, so NextPart is the only source of
            // results.
            Polyline polyline = this.SourceGeometry as Polyline;
            if (polyline != null)
                splitter_.Split(polyline);
        }

        protected override Geometry DoNextGeometry()
        {
            return splitter_.NextPart();
        }
    }

    internal sealed class RingOrientationFixer : AbstractGeometrySplitter
    {
        /// <summary>
        /// Returns the queued pieces one at a time and reverses any polygon with negative area.
        /// Rings split from one polygon therefore each come out as a separate polygon with positive
        /// area, holes included.
        /// </summary>
        protected override Geometry DoNextGeometry()
        {
            if (!edited_.Any())
                return null;
            Geometry geometry = edited_.Dequeue();
            if (geometry is Polygon polygon && polygon.Area < 0.0)
                geometry = GeometryEngine.Instance.ReverseOrientation(polygon);
            return geometry;
        }
    }
}
