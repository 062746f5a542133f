/*
 * Writes raster zone statistics into a polygon layer's attribute fields, and writes -999 into the
 * same fields for features outside the processed set. The base operation gets a FeatureWriter from
 * CreateProcessor and a FieldValueClearer from CreateRowWorker. The writer computes statistics
 * from SourceRaster for each output polygon and sets each configured field. The clearer walks the
 * set of features left out of the run. SourceRaster must be set before CreateProcessor runs,
 * because the writer's constructor reads it; FieldNames is read by both classes.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RasterSelectionTask : FeatureOperation
    {
        public RasterSelectionTask(FeatureSource source, bool hasSelection)
            : base(source, hasSelection)
        {
        }
        public Raster SourceRaster { get; set; }
        public IReadOnlyList<FieldValue<string>> FieldNames { get; set; }

        protected override FeatureProcessor CreateProcessor(
            ICancelTracker cancelTracker)
        {
            return new FeatureWriter(this);
        }

        protected override RowProcessor CreateItem(RowCursor cursor)
        {
            Selection selection = null;
            var source = Source as FeatureLayerSource;
            if (source != null)
            {
                FeatureLayer layer = source.FeatureLayer;
                using FeatureClass fc = layer.GetFeatureClass();
                // The complement is built only when the run is narrowed by a selection, a filter
                // or a definition query. Otherwise selection stays null and the clearer writes
                // nothing.
                if (Query.UseSelection
                    || Query.Filter != null
                    || !string.IsNullOrEmpty(layer.DefinitionQuery))
                {
                    var sourceFilter = Query.Filter;
                    // Starts from a clone of the options filter, or a new empty filter, and then
                    // adds the layer's definition query.
                    var qfilter = (sourceFilter != null ? sourceFilter.Clone() : null) ?? new QueryFilter();
                    qfilter = QueryFilterHelper.AddWhereClause(qfilter, layer.DefinitionQuery);

                    using var all = fc.Select(null, SelectionType.ObjectID, SelectionOption.Normal);
                    // An existing layer selection is narrowed further by the filter. Without one,
                    // the filter is applied to the whole feature class.
                    using var layerSelection = layer.SelectionCount > 0 ? layer.GetSelection() : null;
                    using var processed = layerSelection != null
                        ? layerSelection.Select(qfilter, SelectionOption.Normal)
                        : fc.Select(qfilter, SelectionType.ObjectID, SelectionOption.Normal);

                    // All object IDs minus the processed ones gives the rows to mark. For example,
                    // 10 features with 3 processed leaves 7 to receive -999. If no feature was
                    // processed, null is returned and nothing is cleared.
                    selection = processed != null && processed.GetCount() > 0
                        ? all.Combine(processed, SetOperation.Difference)
                        : null;
                }
            }
            return new FieldValueClearer(Processor, selection, FieldNames.Select(s => s.Field).ToArray());
        }

        private sealed class FeatureWriter : FeatureProcessor
        {
            private readonly RasterSelectionTask _task;
            private readonly ZonePixelProcessor _zoneProcessor;

            public FeatureWriter(RasterSelectionTask task)
                : base(task)
            {
                _task = task;
                _zoneProcessor = new ZonePixelProcessor(task.SourceRaster);
            }

            protected override void ApplyGeometry(Feature feature, int geomIndex, Geometry geometry)
            {
                // Geometries that are not polygons are skipped, and their fields keep their old
                // values.
                if (geometry is not Polygon output)
                        return;
                // Statistics are computed once per polygon and shared by every field rule below.
                IStatistics stats = _zoneProcessor.ComputeZoneStatistics((Polygon)GeometryEngine.Instance.SimplifyAsFeature(output, true));

                foreach (var rule in _task.FieldNames)
                {
                    feature[rule.Field] = rule.GetValue(stats);
                }
                feature.Store();
            }
        }

        private sealed class FieldValueClearer : FeatureRowWorker
        {
            private const int NO_VALUE = -999;
            private readonly Selection _inputSelection;
            private readonly IReadOnlyList<string> _rasterAttributes;
            public FieldValueClearer(
                FeatureProcessor processor,
                Selection inputSelection,
                IReadOnlyList<string> rasterAttributes)
                : base(processor)
            {
                _inputSelection = inputSelection;
                _rasterAttributes = rasterAttributes;
            }

            protected override void Initialize(ICancelTracker cancelTracker)
            {
                // A null or empty selection returns before any cancel check or cursor is opened.
                if (_inputSelection == null || _inputSelection?.GetCount() <= 0)
                    return;

                LayerProcessorBase.CheckCancellation(cancelTracker);

                var selCursor = _inputSelection?.Search(new QueryFilter(), false);
                try
                {
                    while (selCursor?.MoveNext() ?? false)
                    {
                        using var sourceRow = selCursor.Current;
                        foreach (var field in _rasterAttributes)
                        {
                            sourceRow[field] = NO_VALUE;
                        }
                        // Each row is stored on its own, then cancellation is checked and progress
                        // is stepped. A cancelled run therefore keeps the rows already written.
                        sourceRow.Store();
                        LayerProcessorBase.CheckCancellation(cancelTracker);
                        cancelTracker.Step();
                    }
                }
                finally
                {
                    selCursor?.Dispose();
                }
                LayerProcessorBase.CheckCancellation(cancelTracker);
            }
        }
    }
}
