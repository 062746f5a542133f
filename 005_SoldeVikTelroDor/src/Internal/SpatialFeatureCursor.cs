/*
 * Turns the vertices of single-point or multipoint features into one polygon per vertex. Before
 * rows are processed, BeforeProcess reads every feature through EnumerateFeatures and drops
 * vertices that a resolution-based comparer treats as equal. It passes the remaining vertices to
 * CellBuilder, bounded by the envelope when one is given, and keeps the resulting point lists in
 * _vertices, keyed by feature ID and vertex index. The row processor from CreateItem looks up
 * _vertices for each vertex of each row, so BeforeProcess must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal {

    internal sealed class SpatialFeatureCursor : FeatureQueryCursor {

        /// <summary>
        /// Optional bounds; when null, CellBuilder is created without bounds.
        /// </summary>
        private Envelope? _envelope;

        /// <summary>
        /// Passed unchanged to CellBuilder.
        /// </summary>
        private bool _isIntegrate;

        /// <summary>
        /// Filled by BeforeProcess and null until then; maps a feature ID and vertex index to the
        /// points of that vertex's polygon.
        /// </summary>
        private Dictionary<CoordinateKey, List<PolygonPoint>> _vertices;

        public SpatialFeatureCursor(FeatureSource collections, bool isMultipleMode, QueryFilter? overrideFilter, Envelope? envelope, bool isIntegrate)
            : base(collections, isMultipleMode, false, overrideFilter) {
            _envelope = envelope;
            _isIntegrate = isIntegrate;
        }

        protected override void BeforeProcess(ICancelTracker cancelTracker) {
            base.BeforeProcess(cancelTracker);
            cancelTracker.SetMessage("QueryVertices");

            FeatureSource source = Collections;
            bool hasNoEnvelope = _envelope == null;
            SpatialReference spatialReference = Map.GetDefaultSpatialReference();
            source.Validate();

            QueryFilter filter = !hasNoEnvelope
                ? new SpatialQueryFilter { FilterGeometry = _envelope, SpatialRelationship = SpatialRelationship.Intersects }
                : new QueryFilter();
            filter.OutputSpatialReference = spatialReference;

            IEnumerable<Feature> features = EnumerateFeatures(cancelTracker);
            // The map's XY resolution is used as the grid size, as the tolerance for treating two
            // vertices as equal, and as the static PolygonPoint tolerance shared by every
            // PolygonPoint, so all three agree.
            double gridSize = spatialReference.XYResolution;
            var xyFactor = new ToleranceKeyComparer(gridSize);
            PolygonPoint.Tolerance = gridSize;

            IEnumerable<PointKey2> vertices;
            if (source.ShapeType != GeometryType.Multipoint) {
                // Non-multipoint shapes are cast to MapPoint, giving one key per feature; Distinct
                // keeps the first key of each group the comparer treats as equal, so a later
                // coincident vertex is not passed to CellBuilder.
                vertices = (from f in features
                            where !f.GetShape().IsEmpty
                            let point = (MapPoint)f.GetShape()
                            select new PointKey2(f.GetObjectID(), new PolygonPoint(point.X, point.Y)))
                    .Distinct((IEqualityComparer<PointKey2>)xyFactor);
            }
            else {
                // Multipoints give one key per point, carrying its index so ProcessRow can find
                // each vertex's cell; a three-point multipoint yields entries for indexes 0, 1 and
                // 2.
                vertices = (from f in features
                            where !f.GetShape().IsEmpty
                            let v = (Multipoint)f.GetShape()
                            from i in Enumerable.Range(0, v.PointCount)
                            let point = v.Points[i]
                            select new PointKey2(f.GetObjectID(), i, new PolygonPoint(point.X, point.Y)))
                    .Distinct((IEqualityComparer<PointKey2>)xyFactor);
            }

            CellBuilder cellBuilder;
            if (hasNoEnvelope) {
                cellBuilder = new CellBuilder(gridSize, _isIntegrate);
            }
            else {
                double xMin = _envelope.XMin;
                double yMin = _envelope.YMin;
                double xMax = _envelope.XMax;
                double yMax = _envelope.YMax;
                cellBuilder = new CellBuilder(gridSize, xMin, yMin, xMax, yMax, _isIntegrate);
            }

            // vertices is lazy, so features are read from the cursor only as Build enumerates it.
            _vertices = cellBuilder.Build(vertices, cancelTracker);
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor) {
            return new PolygonBuildingCursor(this);
        }

        /// <summary>
        /// Lazy iterator: the cursor opens on the first MoveNext and is disposed when enumeration
        /// ends or the enumerator is disposed. Rows that are not Feature come back as null, and the
        /// row count from OpenCursor is discarded.
        /// </summary>
        public IEnumerable<Feature> EnumerateFeatures(ICancelTracker cancelTracker) {
            long rowCount = 0;
            using (RowCursor cursor = this.OpenCursor(cancelTracker, ref rowCount)) {
                while (cursor.MoveNext()) {
                    yield return cursor.Current as Feature;
                }
            }
        }

        /// <summary>
        /// Emits one record per vertex of each row, whose shape is the polygon built from that
        /// vertex's entry in the owner's _vertices.
        /// </summary>
        private class PolygonBuildingCursor : FeatureQueryCursor.RowProcessor {

            private readonly SpatialFeatureCursor _owner;

            private readonly PolygonBuilderEx _builder;

            private readonly SpatialReference _spatialReference;

            public PolygonBuildingCursor(SpatialFeatureCursor owner) : base(owner) {
                _owner = owner;
                _spatialReference = CursorHelper.GetMap(owner).SpatialReference;
                // One builder is reused for every polygon; BuildPolygon clears it before each use.
                var builder = new PolygonBuilderEx((SpatialReference)null);
                builder.SpatialReference = _spatialReference;
                _builder = builder;
            }

            protected override void ProcessRow(Row row, ICancelTracker cancelTracker) {
                var feature = row as Feature;
                if (feature == null) {
                    return;
                }

                Geometry shape = feature.GetShape();
                if (shape.IsEmpty) {
                    return;
                }

                MapPoint[] points = shape.GetVertices().ToArray();
                for (int pointIndex = 0; pointIndex < points.Length; pointIndex++) {
                    if (pointIndex == 0) {
                        // Attributes are set once per feature, on the first vertex, and not set
                        // again for later vertices. A failed read falls back to the field default;
                        // a SourceIndex below -1 also takes the default, while -1 leaves the value
                        // untouched.
                        for (int i = 0; i < Fields.Length; i++) {
                            if (Fields[i].SourceIndex >= 0 && i != GeometryIndex) {
                                try {
                                    object value = row[Fields[i].SourceIndex];
                                    SetValue(i, value);
                                }
                                catch {
                                    SetValue(i, Fields[i].DefaultValue);
                                }
                            }
                            else if (Fields[i].SourceIndex < -1) {
                                SetValue(i, Fields[i].DefaultValue);
                            }
                        }
                    }

                    // A vertex with no entry in _vertices produces no record.
                    Polygon polygon = BuildPolygon(feature.GetObjectID(), pointIndex);
                    if (polygon == null) {
                        continue;
                    }

                    // The polygon is projected onto the map's spatial reference only when that
                    // reference is known.
                    if (!_spatialReference.IsUnknown) {
                        polygon = GeometryExtensions.Project<Polygon>(polygon, _spatialReference);
                    }

                    Shape = polygon;
                    Results.Items.Add(CurrentRecord);
                }

                // Counted once per feature, however many records it produced; empty and
                // non-feature rows return earlier and are not counted.
                RowCount++;
            }

            /// <summary>
            /// Builds a single-part polygon from the stored points in list order, in the map's
            /// spatial reference; returns null when the key is missing.
            /// </summary>
            private Polygon BuildPolygon(long featureId, int pointIndex = 0) {
                var key = new CoordinateKey(featureId, pointIndex);
                if (!_owner._vertices.TryGetValue(key, out List<PolygonPoint> cellPoints)) {
                    return null;
                }

                _builder.SetEmpty();
                MapPoint[] points = cellPoints.Select(ToMapPoint).ToArray();
                _builder.AddPart(points);
                return _builder.ToGeometry();
            }

            private MapPoint ToMapPoint(PolygonPoint point) {
                return MapPointBuilderEx.CreateMapPoint(point.X, point.Y, _spatialReference);
            }
        }
    }
}
