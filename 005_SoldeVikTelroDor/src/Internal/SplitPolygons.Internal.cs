/*
 * Splits each input polygon row into pieces along the features of a second layer that intersect
 * it, and yields one output row per piece. SplitPolygonsCursor reads its properties in CreateItem
 * to build a BufferParameters set and a splitter, then passes both to SplitPolygonsRowEnumerator.
 * For each input row, that enumerator asks the splitter for the pieces in PreProcessRow, and
 * ShouldProcessRow then hands the pieces out one at a time. SplitPolygonsFeatureReader merges the
 * intersecting features into one polyline cutter, chosen by the buffer source, and the shared base
 * class cuts the input polygon with it. The properties must be set before CreateItem runs, because
 * it copies them at that point.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Query over the rows whose shapes are split; the base constructor receives the layer,
    /// selection flag and filter that pick those rows.
    /// </summary>
    internal sealed class SplitPolygonsCursor : FeatureQueryBase
    {
        private SplitPolygonsMethod _splitMethod;
        private FeatureSource _featureLayer;
        private Boolean _selectedOnly;
        /// <summary>
        /// BufferField is read only when BufferSource is FIELD, and BufferDistance and BufferUnits
        /// only when it is CONSTANT.
        /// </summary>
        private SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource _bufferSource;
        private String _bufferField;
        private Double _bufferDistance;
        private Unit _bufferUnits;

        public SplitPolygonsCursor(FeatureSource buffersLayer, Boolean useSelection, QueryFilter buffersQueryFilter)
            : base(buffersLayer, useSelection, buffersQueryFilter) { }

        #region Public Properties

        public SplitPolygonsMethod SplitMethod { get => _splitMethod; set => _splitMethod = value; }
        public FeatureSource FeatureLayer { get => _featureLayer; set => _featureLayer = value; }
        public Boolean SelectedOnly { get => _selectedOnly; set => _selectedOnly = value; }
        public SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource BufferSource { get => _bufferSource; set => _bufferSource = value; }
        public String BufferField { get => _bufferField; set => _bufferField = value; }
        public Double BufferDistance { get => _bufferDistance; set => _bufferDistance = value; }
        public Unit BufferUnits { get => _bufferUnits; set => _bufferUnits = value; }

        #endregion Public Properties

        #region Protected Methods

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            // MinSize comes from the XY tolerance of the split layer, so any buffer distance at or
            // below that tolerance is treated as no buffer.
            Double xyTolerance = ((FeatureSource)Layer).GetSpatialReference().XYTolerance;
            var bufferParams = new SplitPolygonsCursorBase.BufferParameters
            {
                BufferSource = BufferSource,
                Field = BufferField,
                BufferDistance = BufferDistance,
                MinSize = xyTolerance,
                Units = BufferUnits,
            };
            // Only the BY_FEATURE_LAYER method assigns a splitter here; any other method passes
            // null to the row enumerator.
            PolylineSplitterBase splitter = null;
            if (SplitMethod == SplitPolygonsMethod.BY_FEATURE_LAYER)
            {
                splitter = new SplitPolygonsFeatureReader(FeatureLayer, SelectedOnly, bufferParams);
            }
            return new SplitPolygonsRowEnumerator(splitter, this);
        }

        #endregion Protected Methods

        #region Protected Classes

        /// <summary>
        /// Holds the buffer parameters and static helpers that break geometries into single-part
        /// polygons and cut a stack of polygons with a stack of splitter geometries.
        /// </summary>
        internal abstract class SplitPolygonsCursorBase : PolylineSplitterBase
        {
            private readonly BufferParameters _parameters;

            public SplitPolygonsCursorBase(BufferParameters parameters) => _parameters = parameters;

            public BufferParameters Parameters => _parameters;

            /// <summary>
            /// Non-polygon input adds nothing. A polygon is simplified and exploded, so a two-part
            /// multipolygon pushes two separate single-part entries.
            /// </summary>
            protected static void AddPolygons(Stack<Geometry> geometries, Geometry geometry)
            {
                var polygon = geometry as Polygon;
                if (polygon == null)
                {
                    return;
                }

                polygon = (Polygon)GeometryEngine.Instance.SimplifyAsFeature(polygon, true);
                foreach (Polygon part in GeometryEngine.Instance.MultipartToSinglePart(polygon))
                {
                    geometries.Push(part);
                }
            }

            /// <summary>
            /// Each splitter cuts every polygon currently on the stack, and the pieces from one
            /// pass become the input to the next. For example, one line cuts a square into two
            /// halves, and a second line crossing it cuts each half again, giving four pieces.
            /// Polygon splitters are replaced by their boundary, other geometry types are skipped,
            /// and with no usable splitter the input stack is returned as is.
            /// </summary>
            protected static Stack<Geometry> SplitAll(Stack<Geometry> splitters, Stack<Geometry> polygons)
            {
                var result = new Stack<Geometry>();
                while (splitters.Count > 0)
                {
                    var splitter = splitters.Pop();
                    var cutter = splitter as Polyline;
                    if (cutter == null && splitter is Polygon splitterPolygon)
                    {
                        cutter = GeometryEngine.Instance.Boundary(splitterPolygon) as Polyline;
                    }
                    if (cutter == null)
                    {
                        continue;
                    }

                    // Only the top polygon's spatial reference is consulted when projecting the
                    // cutter, and the cutter is simplified once per pass rather than once per
                    // polygon.
                    if (polygons.Count > 0)
                    {
                        cutter = (Polyline)GeometryExtensions.Project(cutter, polygons.Peek().SpatialReference);
                    }
                    cutter = (Polyline)GeometryEngine.Instance.SimplifyAsFeature(cutter, true);
                    while (polygons.Count > 0)
                    {
                        var polygon = GeometryEngine.Instance.SimplifyAsFeature(polygons.Pop(), true);
                        IEnumerable<Geometry> parts;
                        // A polygon that Cut cannot process is kept whole, so one failing geometry
                        // neither aborts the pass nor is lost.
                        try
                        {
                            parts = GeometryEngine.Instance.Cut(polygon as Multipart, cutter);
                        }
                        catch
                        {
                            result.Push(polygon);
                            continue;
                        }

                        // If Cut returns null or only empty parts, the polygon was not crossed by
                        // the cutter and is carried forward intact.
                        var unchanged = true;
                        if (parts != null)
                        {
                            foreach (var part in parts)
                            {
                                if (!InstanceHolder27611.IsNullOrEmpty(part))
                                {
                                    unchanged = false;
                                    result.Push(part);
                                }
                            }
                        }
                        if (unchanged)
                        {
                            result.Push(polygon);
                        }
                    }
                    // The result becomes the input for the next splitter. Popping reverses stack
                    // order on each pass, so pieces do not come out in input order.
                    polygons = result;
                    result = new Stack<Geometry>();
                }
                return polygons;
            }

            /// <summary>
            /// Wraps one splitter for SplitAll. A null or empty splitter leaves the splitter stack
            /// empty, so the polygons come back unchanged.
            /// </summary>
            protected static Stack<Geometry> AddIfNotEmpty(Stack<Geometry> polygons, Geometry splitter)
            {
                var splitters = new Stack<Geometry>();
                if (!InstanceHolder27611.IsNullOrEmpty(splitter))
                {
                    splitters.Push(splitter);
                }
                return SplitAll(splitters, polygons);
            }

            /// <summary>
            /// Carries the buffer settings from the cursor to the splitter. MinSize is the
            /// threshold that a distance must exceed before a buffer is applied.
            /// </summary>
            public sealed class BufferParameters
            {
                private SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource _bufferSource;
                private String _field;
                private Double _bufferDistance;
                private Double _minSize;
                private Unit _units;

                public SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource BufferSource { get => _bufferSource; set => _bufferSource = value; }
                public String Field { get => _field; set => _field = value; }
                public Double BufferDistance { get => _bufferDistance; set => _bufferDistance = value; }
                public Double MinSize { get => _minSize; set => _minSize = value; }
                public Unit Units { get => _units; set => _units = value; }
            }
        }

        /// <summary>
        /// Finds the features of another layer that intersect a shape, turns them into a single
        /// cutting polyline, and splits the shape with it.
        /// </summary>
        internal class SplitPolygonsFeatureReader : SplitPolygonsCursorBase
        {
            protected readonly FeatureSource _featureLayer;
            protected readonly Boolean _useSelection;
            protected readonly String _shapeFieldName;
            protected readonly ArcGIS.Core.Geometry.SpatialReference _spatialRef;

            public SplitPolygonsFeatureReader(FeatureSource featureLayer, Boolean useSelection, BufferParameters parameters) : base(parameters)
            {
                _featureLayer = featureLayer;
                _useSelection = useSelection;
                _shapeFieldName = featureLayer.GetGeometryFieldName();
                _spatialRef = featureLayer.GetSpatialReference();
            }

            /// <summary>
            /// Returns single-part pieces of the given geometry. If no intersecting feature yields
            /// a usable cutter, it returns the simplified parts of the input.
            /// </summary>
            public override IEnumerable<Geometry> EnumerateSplits(Geometry geometry, ICancelTracker cancelTracker)
            {
                // SubFields is a comma-separated list, and it includes the buffer field only for
                // the FIELD source so that its value can be read per feature.
                var keyFieldName = _shapeFieldName;
                if (Parameters.BufferSource == Enums.SplitPolygonsBufferSource.FIELD)
                {
                    keyFieldName = $"{keyFieldName},{Parameters.Field}";
                }

                var geometries = new Stack<Geometry>();
                AddPolygons(geometries, geometry);
                // For a null or empty input, it returns whatever AddPolygons collected and runs no
                // query.
                if (InstanceHolder27611.IsNullOrEmpty(geometry))
                {
                    return geometries;
                }

                // The query uses the whole unsplit input shape, so every feature that touches any
                // part of it contributes to the cutter.
                var spatialFilter = new SpatialQueryFilter()
                {
                    FilterGeometry = geometry,
                    SpatialRelationship = SpatialRelationship.Intersects,
                    SubFields = keyFieldName,
                };
                var rowsContext = new FeatureQuery { Source = _featureLayer, UseSelection = _useSelection, Filter = spatialFilter, Recycling = false };
                Int64 count = 0;
                using var cursor = rowsContext.OpenCursor(cancelTracker, out count);
                // Stays -1 unless the source is FIELD and a field name is set. In that case, no
                // per-feature buffering happens below.
                var bufferFieldIndex = -1;
                if (Parameters.BufferSource == Enums.SplitPolygonsBufferSource.FIELD)
                {
                    if (!String.IsNullOrEmpty(Parameters.Field))
                    {
                        bufferFieldIndex = cursor.FindField(Parameters.Field);
                    }
                }
                var polygons = new Stack<Polygon>();
                var polylines = new Stack<Polyline>();
                // The loop also stops at the first row that is not a Feature.
                while (cursor.MoveNext() && cursor.Current is Feature feature)
                {
                    // Each feature is disposed at the end of its iteration. Only its shape,
                    // possibly buffered, is kept.
                    using var featureScope = feature;
                    var geometry2 = feature.GetShape();
                    if (!InstanceHolder27611.IsNullOrEmpty(geometry2))
                    {
                        if (bufferFieldIndex >= 0)
                        {
                            var rawValue = feature[bufferFieldIndex];
                            // A null value becomes 0, which does not exceed a positive MinSize, so
                            // the feature is used unbuffered. For example, with MinSize 0.001, a
                            // value of 5 buffers any shape outward by 5. A value of -5 shrinks
                            // only polygons, and a value of 0.0005 is ignored.
                            var value = rawValue is DBNull ? 0.0 : Convert.ToDouble(rawValue);
                            if (value > Parameters.MinSize || (geometry2.GeometryType == GeometryType.Polygon && -value > Parameters.MinSize))
                            {
                                geometry2 = GeometryEngine.Instance.Buffer(geometry2, value);
                                // A shape that collapses to nothing, such as a polygon shrunk by
                                // more than its width, is dropped from the cutter entirely.
                                if (InstanceHolder27611.IsNullOrEmpty(geometry2))
                                {
                                    continue;
                                }
                            }
                        }
                        if (geometry2 is Polygon polygon2)
                        {
                            polygons.Push(polygon2);
                        }
                        else if (geometry2 is Polyline polyline2)
                        {
                            polylines.Push(polyline2);
                        }
                        // Cancellation is checked only after a non-empty shape has been handled.
                        cancelTracker.ThrowIfCancellationRequested();
                    }
                }
                Polyline? splitter = null;
                switch (Parameters.BufferSource)
                {
                    // Each polygon contributes its own boundary, so the edges where polygons
                    // overlap also cut the input.
                    case Enums.SplitPolygonsBufferSource.NO_BUFFER:
                        if (polygons.Count > 0)
                        {
                            foreach (var poly in polygons)
                            {
                                if (GeometryEngine.Instance.Boundary(poly) is Polyline boundary)
                                {
                                    polylines.Push(boundary);
                                }
                            }
                            polygons.Clear();
                        }
                        if (polylines.Count > 0)
                        {
                            splitter = GeometryEngine.Instance.Union(polylines) as Polyline;
                        }
                        break;

                    // The buffered polygons are merged before their boundary is taken. Two
                    // overlapping buffered circles therefore cut only along the outline of their
                    // union, not through the overlap.
                    case Enums.SplitPolygonsBufferSource.FIELD:
                        if (polygons.Count > 0)
                        {
                            var union = GeometryEngine.Instance.Union(polygons);
                            if (GeometryEngine.Instance.Boundary(union) is Polyline boundary)
                            {
                                polylines.Push(boundary);
                            }
                            polygons.Clear();
                        }
                        if (polylines.Count > 0)
                        {
                            splitter = GeometryEngine.Instance.Union(polylines) as Polyline;
                        }
                        break;

                    // All shapes become lines first. The distance value from dync is then compared
                    // with MinSize.
                    case Enums.SplitPolygonsBufferSource.CONSTANT:
                        if (polygons.Count > 0)
                        {
                            foreach (var poly in polygons)
                            {
                                if (GeometryEngine.Instance.Boundary(poly) is Polyline boundary)
                                {
                                    polylines.Push(boundary);
                                }
                            }
                            polygons.Clear();
                        }
                        if (polylines.Count > 0)
                        {
                            var unit = SingletonHolder40111.dync(Parameters.BufferDistance, Parameters.Units, _spatialRef);
                            if (unit > Parameters.MinSize)
                            {
                                // The boundary of the buffer around the lines cuts at that
                                // distance on both sides of each line, so a strip along each line
                                // becomes its own piece.
                                var buffer = GeometryEngine.Instance.Buffer(polylines, unit);
                                splitter = GeometryEngine.Instance.Boundary(buffer) as Polyline;
                            }
                            else
                            {
                                // When the distance is too small to buffer, the lines themselves
                                // are used as the cutter.
                                splitter = GeometryEngine.Instance.Union(polylines) as Polyline;
                            }
                        }
                        break;
                }
                // When no cutter was built, the pieces are just the single parts collected at the
                // start.
                if (!InstanceHolder27611.IsNullOrEmpty(splitter))
                {
                    geometries = AddIfNotEmpty(geometries, splitter);
                }
                return geometries;
            }
        }

        /// <summary>
        /// Emits the pieces of each input row as separate output rows, using the splitter chosen in
        /// CreateItem.
        /// </summary>
        private class SplitPolygonsRowEnumerator : FeatureQueryBase.RowProcessor
        {
            private readonly SplitPolygonsCursor _splitPolygonsCursor;
            private readonly PolylineSplitterBase _splitter;
            /// <summary>
            /// Enumerator over the current row's pieces. Null means the row has an empty shape and
            /// yields nothing.
            /// </summary>
            private IEnumerator<Geometry>? _splitters;

            public SplitPolygonsRowEnumerator(PolylineSplitterBase splitter, SplitPolygonsCursor splitPolygonsCursor) : base(splitPolygonsCursor)
            {
                _splitPolygonsCursor = splitPolygonsCursor;
                _splitter = splitter;
            }

            /// <summary>
            /// Computes all pieces of the row's shape before any are written. An empty shape clears
            /// the previous row's enumerator so that no stale pieces carry over.
            /// </summary>
            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                var shape = ((Feature)row).GetShape();
                if (InstanceHolder27611.IsNullOrEmpty(shape))
                {
                    _splitters = null;
                    return;
                }

                var splitters = _splitter.EnumerateSplits(shape, cancelTracker);
                _splitters = splitters.GetEnumerator();
            }

            /// <summary>
            /// Each call advances to the next piece and returns false once the pieces run out or
            /// the row had no shape.
            /// </summary>
            protected override Boolean ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (_splitters == null || !_splitters.MoveNext())
                {
                    return false;
                }

                var shape = _splitters.Current;
                // Each piece is simplified again before it is set as the output shape. The row's
                // attributes are then copied onto it along with the cursor's ObjectIds.
                shape = GeometryEngine.Instance.SimplifyAsFeature(shape, true);
                SetShape(shape);
                FillAttributes(_splitPolygonsCursor.ObjectIds, row);
                return true;
            }
        }

        #endregion Protected Classes
    }
}
