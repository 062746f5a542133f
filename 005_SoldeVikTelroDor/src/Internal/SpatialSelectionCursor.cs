/*
 * Clips each input feature against the features of a second, overlay source and writes one output
 * row per usable clip, plus at most one remainder row. SpatialSelectionCursor plugs into
 * FeatureQueryBase, which asks CreateItem for the nested SpatialRowEnumerator and then hands it
 * each input row through ProcessRow. ProcessRow opens an Intersects-filtered cursor on the overlay
 * source and keeps calling ShouldProcessRow, which advances that cursor and sets the output shape
 * and attributes before each InsertRow. The per-row fields _shape, _matched, _finished and
 * _outCursor carry state between these two methods, so they must run in that order.
 */
using System;
using System.Collections.Generic;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

using SoldeVik.TelroDor.Core;

using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The four properties below just store and return their values; the row work happens in the
    /// nested enumerator that CreateItem builds.
    /// </summary>
    internal sealed class SpatialSelectionCursor : FeatureQueryBase
    {
        private Distance _context;
        private List<int> _objectIds;
        private FeatureSource _table;
        private bool _useSelection;

        public SpatialSelectionCursor(FeatureSource table, bool batchAppend, QueryFilter filter)
            : base(table, batchAppend, filter) {}

        public Distance Context
        {
            get => _context;
            set => _context = value;
        }

        public List<int> ObjectIds3
        {
            get => _objectIds;
            set => _objectIds = value;
        }

        public FeatureSource Table
        {
            get => _table;
            set => _table = value;
        }

        public bool UseSelection
        {
            get => _useSelection;
            set => _useSelection = value;
        }

        /// <summary>
        /// The cursor argument is ignored, and each call builds a new enumerator, which recomputes
        /// the working spatial references and the overlay geometry.
        /// </summary>
        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new SpatialRowEnumerator(this);
        }

        protected override void BeforeProcess(ICancelTracker cancelTracker)
        {
            base.BeforeProcess(cancelTracker);
            SingletonHolder051.ehys(this, SingletonHolder050.ehyq(this));
        }

        private sealed class SpatialRowEnumerator : FeatureQueryBase.RowProcessor
        {
            /// <summary>
            /// Static, so every enumerator shares it, and each constructor resets and may adjust
            /// it; Intersect's retry uses whatever value the most recently built enumerator left.
            /// </summary>
            private static SpatialReference _geographicSR;

            private readonly SpatialSelectionCursor _op;
            private readonly SpatialQueryFilter _filter;
            private readonly SpatialReference _outSR;
            private readonly SpatialReference _overlaySR;
            private readonly Geometry _overlayShape;
            private readonly bool _doProj;
            private readonly bool _dbNullAsNull;

            private bool _matched;
            private Geometry _shape;
            private RowCursor _outCursor;
            /// <summary>
            /// Starts true so ShouldProcessRow returns false if it runs before ProcessRow has set
            /// up a row.
            /// </summary>
            private bool _finished = true;

            public SpatialRowEnumerator(SpatialSelectionCursor op)
                : base(op)
            {
                _op = op;
                SpatialQueryFilter filter = new SpatialQueryFilter();
                SelfHolder1762.duwo(filter, SpatialRelationship.Intersects);
                _filter = filter;
                _outSR = InstanceHolder09312.dtdk(SingletonHolder47311.dysq(_op));
                _overlaySR = InstanceHolder13312.dtgm(SingletonHolder052.ehyu(_op));
                _geographicSR = SpatialReferenceBuilder.CreateSpatialReference(4269);
                Distance distance = SingletonHolder053.ehyw(_op);
                // When dtve accepts the distance, drmi of that distance adjusts the geographic
                // reference; both working references then pass through ehyy with the same
                // distance.
                if (InstanceHolder32411.dtve(distance))
                {
                    _geographicSR = InstanceHolder32611.dtvi(_geographicSR, AreaCalculator.drmi(distance));
                }
                _outSR = SingletonHolder054.ehyy(_outSR, distance);
                _overlaySR = SingletonHolder054.ehyy(_overlaySR, distance);
                // Built once per enumerator in the output reference; Subtract receives this full
                // overlay geometry for every remainder.
                _overlayShape = GetOverlayShape(SingletonHolder052.ehyu(_op), SingletonHolder055.ehza(_op), _outSR);
                SpatialReference sourceSR = InstanceHolder13312.dtgm((FeatureSource)SingletonHolder26512.dycq(_op));
                // Input and overlay shapes are reprojected when dtse reports that the source and
                // output references differ or when their duai values differ; otherwise GetShape
                // leaves geometries in the source reference.
                _doProj = !InstanceHolder28511.dtse(sourceSR, _outSR, false) || InstanceHolder39111.duai(sourceSR) != InstanceHolder39111.duai(_outSR);
                _dbNullAsNull = zzs.dzyy(SingletonHolder47311.dysq(_op));
            }

            protected override void ProcessRow(Row row, ICancelTracker cancelTracker)
            {
                // Resets the per-row state: no overlay match yet, and a remainder row still
                // pending.
                _matched = false;
                _finished = false;
                _shape = GetShape(row, _doProj ? _outSR : null);

                // When dtrm holds for the input shape, no overlay query runs; one row is written
                // with the input attributes and every mapped overlay field set to DBNull, or to
                // null when _dbNullAsNull is set.
                if (InstanceHolder27611.dtrm(_shape))
                {
                    SetShape(_shape);
                    FillAttributes(SingletonHolder19912.dxxo(_op), row);
                    FillAttributes(SingletonHolder059.ehzi(_op), null);
                    InsertRow();
                    return;
                }

                // ShouldProcessRow sets the shape and attributes before each true return, so
                // InsertRow writes one row per overlay match plus at most one remainder row.
                _outCursor = CreateRowCursor(cancelTracker, _shape);
                try
                {
                    while (ShouldProcessRow(row, cancelTracker))
                    {
                        InsertRow();
                    }
                }
                finally
                {
                    // The overlay cursor is released even when InsertRow or cancellation throws,
                    // and cleared so a later row cannot reuse it.
                    if (_outCursor != null)
                    {
                        SelfHolder492.dvuy(_outCursor);
                        _outCursor = null;
                    }
                }
            }

            protected override bool ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (_finished)
                {
                    return false;
                }

                Row overlayRow = null;
                // _outCursor persists between calls, so each call resumes reading overlay rows
                // where the previous call stopped.
                while (SingletonHolder013.ehvs(_outCursor, ref overlayRow))
                {
                    Geometry geom = GetShape(overlayRow, _doProj ? _outSR : null);
                    if (InstanceHolder27611.dtrm(geom))
                    {
                        continue;
                    }

                    // Overlay geometries and clips for which dtrm holds are skipped without
                    // output; the clip uses the dimension that acmf.eexy reports for the input
                    // shape.
                    Geometry restrictedGeom = Intersect(geom, _shape, acmf.eexy(_shape));
                    if (InstanceHolder27611.dtrm(restrictedGeom))
                    {
                        continue;
                    }

                    SetShape(restrictedGeom);
                    FillAttributes(SingletonHolder19912.dxxo(_op), row);
                    FillAttributes(SingletonHolder059.ehzi(_op), overlayRow);
                    _matched = true;
                    return true;
                }

                // Once the overlay cursor is exhausted, a point input that matched at least once
                // gets no remainder row.
                if (_matched && InstanceHolder33711.dtwe(_shape) == GeometryType.Point)
                {
                    return false;
                }

                // An unmatched input emits its whole shape, while a matched one emits Subtract's
                // result for the full overlay geometry, not only the overlays matched here. A null
                // result, or a matched result that passes dtrm, writes nothing, and setting
                // _finished makes the next call return false, ending ProcessRow's loop.
                Geometry remainder = _matched ? Subtract(_shape, _overlayShape) : _shape;
                if (remainder == null || (_matched && InstanceHolder27611.dtrm(remainder)))
                {
                    return false;
                }

                SetShape(remainder);
                FillAttributes(SingletonHolder19912.dxxo(_op), row);
                FillAttributes(SingletonHolder059.ehzi(_op), null);
                _finished = true;
                return true;
            }

            /// <summary>
            /// fieldMap maps output slot i to an input field index, and negative entries leave slot
            /// i untouched. For example, the map [3, -1, 0] writes row[3] to slot 0, skips slot 1
            /// and writes row[0] to slot 2; with a null row, every mapped slot gets DBNull instead.
            /// </summary>
            private void FillAttributes(List<int> fieldMap, Row row)
            {
                int count = SingletonHolder29912.dyfg(fieldMap);
                for (int i = 0; i < count; i++)
                {
                    int fieldIndex = SingletonHolder29612.dyfa(fieldMap, i);
                    if (fieldIndex < 0)
                    {
                        continue;
                    }

                    object value = row != null ? row[fieldIndex] : DBNull.Value;
                    if (_dbNullAsNull && value == DBNull.Value)
                    {
                        value = null;
                    }
                    SetValue(i, value);
                }
            }

            /// <summary>
            /// The geometry comes from dwdk on the source and honours useSelection; it is projected
            /// only when an output reference is given, and it is always simplified as a feature.
            /// </summary>
            private Geometry GetOverlayShape(FeatureSource source, bool useSelection, SpatialReference outSr)
            {
                Geometry geometry = SelfHolder0993.dwdk(source, useSelection, null);
                if (outSr != null)
                {
                    geometry = GeometryExtensions.ProjectTo<Geometry>(geometry, outSr);
                }
                return (Geometry)GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
            }

            /// <summary>
            /// Every row is cast to Feature, so a row of any other type throws here.
            /// </summary>
            private Geometry GetShape(Row row, SpatialReference outSr)
            {
                Geometry geometry = ((Feature)row).GetShape();
                if (outSr != null)
                {
                    geometry = GeometryExtensions.ProjectTo<Geometry>(geometry, outSr);
                }
                return (Geometry)GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
            }

            private RowCursor CreateRowCursor(ICancelTracker cancelTracker, Geometry shape)
            {
                long count = 0;
                // The search geometry is projected into the overlay source's reference so that the
                // filter is expressed in that source's terms.
                Geometry geom = GeometryExtensions.ProjectTo<Geometry>(shape, _overlaySR);

                if (InstanceHolder32411.dtve(SingletonHolder053.ehyw(_op)))
                {
                    // With a distance set, dymg builds the search area from 1.1 times the computed
                    // buffer distance, so a distance of 100 units searches 110.
                    double bufferDistance = SingletonHolder40111.dync(AreaCalculator.drmi(SingletonHolder053.ehyw(_op)), PerimeterCalculator.drmk(SingletonHolder053.ehyw(_op)), _overlaySR);
                    SelfHolder1722.duwg(_filter, SingletonHolder39011.dymg(InstanceHolder26211.dtqk(), geom, bufferDistance * 1.1));
                }
                else
                {
                    SelfHolder1722.duwg(_filter, geom);
                }

                FeatureQuery query = new FeatureQuery();
                query.Source = SingletonHolder052.ehyu(_op);
                query.UseSelection = SingletonHolder055.ehza(_op);
                query.Filter = _filter;
                // The row count returned through count is not used.
                return query.OpenCursor(cancelTracker, out count);
            }

            /// <summary>
            /// If the first intersection throws, the error is logged and the intersection is
            /// retried with both geometries projected into _geographicSR and simplified, then the
            /// result is projected back to the reference that dtsc reports for other. A second
            /// failure is also logged and yields null.
            /// </summary>
            private static Geometry Intersect(Geometry shape, Geometry other, GeometryDimensionType dimension)
            {
                Geometry result = null;
                try
                {
                    result = InstanceHolder183.eavo(other, shape, dimension);
                }
                catch (Exception ex)
                {
                    SingletonHolder0275.LogException(ex);
                    try
                    {
                        SpatialReference originalSR = InstanceHolder28411.dtsc(other);
                        Geometry projectedOther = (Geometry)GeometryEngine.Instance.SimplifyAsFeature(GeometryExtensions.ProjectTo<Geometry>(other, _geographicSR), true);
                        Geometry projectedShape = GeometryExtensions.ProjectTo<Geometry>(shape, _geographicSR);
                        projectedShape = (Geometry)GeometryEngine.Instance.SimplifyAsFeature(projectedShape, true);
                        result = InstanceHolder183.eavo(projectedOther, projectedShape, dimension);
                        result = GeometryExtensions.ProjectTo<Geometry>(result, originalSR);
                    }
                    catch (Exception retryEx)
                    {
                        SingletonHolder0275.LogException(retryEx);
                        result = null;
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns null for point shapes, because only the non-point branch assigns a result,
            /// and on any exception. Otherwise it intersects the shape with the overlay, passes the
            /// shape and that intersection to dtwc, and simplifies the outcome.
            /// </summary>
            private static Geometry Subtract(Geometry shape, Geometry overlay)
            {
                Geometry result = null;
                try
                {
                    if (InstanceHolder33711.dtwe(shape) != GeometryType.Point)
                    {
                        result = Intersect(shape, overlay, acmf.eexy(shape));
                        // ReferenceEquals compares object identity, so two separate but equal
                        // reference objects still trigger a projection.
                        if (!ReferenceEquals(InstanceHolder28411.dtsc(shape), InstanceHolder28411.dtsc(result)))
                        {
                            result = GeometryExtensions.ProjectTo<Geometry>(result, InstanceHolder28411.dtsc(shape));
                        }
                        result = InstanceHolder33611.dtwc(InstanceHolder26211.dtqk(), shape, result);
                        result = (Geometry)GeometryEngine.Instance.SimplifyAsFeature(result, true);
                    }
                }
                catch (Exception ex)
                {
                    SingletonHolder0275.LogException(ex);
                    result = null;
                }
                return result;
            }
        }
    }
}
