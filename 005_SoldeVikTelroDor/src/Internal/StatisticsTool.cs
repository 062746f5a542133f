/*
 * Adds one output field per requested raster statistic to the target feature class, then fills
 * those fields inside a single edit operation. PrepareAsync maps each statistic label to a field
 * definition and calls the AddFields geoprocessing tool, then keeps a getter, label and type per
 * statistic in _statsParams. FinalizeAsync hands _statsParams to a RasterSelectionTask, so
 * PrepareAsync must run first.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class StatisticsTool : FeatureClassTaskBase<RasterStatisticsRequest>
    {
        /// <summary>
        /// COUNT is stored as Integer and every other statistic as Double; any key in
        /// StatisticsLabels missing from this map makes the indexers below throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<StatisticsParameter, FieldType> _outputFieldTypes;
        /// <summary>
        /// RANGE has no direct property and is derived, e.g. Min 2 and Max 10 give 8.
        /// </summary>
        private readonly Dictionary<StatisticsParameter, Func<IStatistics, object>> _statGetters;
        private IReadOnlyList<FieldValue<string>> _statsParams;

        public StatisticsTool(RasterStatisticsRequest request)
            : base(request)
        {
            _outputFieldTypes = new()
            {
                {StatisticsParameter.MIN, FieldType.Double},
                {StatisticsParameter.MAX, FieldType.Double},
                {StatisticsParameter.RANGE, FieldType.Double},
                {StatisticsParameter.MEAN, FieldType.Double},
                {StatisticsParameter.STDEV, FieldType.Double},
                {StatisticsParameter.COUNT, FieldType.Integer},
                {StatisticsParameter.SUM, FieldType.Double},
            };

            _statGetters = new()
            {
                { StatisticsParameter.MIN, r => r.Min},
                { StatisticsParameter.MAX, r => r.Max},
                { StatisticsParameter.RANGE, r => r.Max - r.Min},
                { StatisticsParameter.MEAN, r => r.Mean},
                { StatisticsParameter.STDEV, r => r.StandardDeviation},
                { StatisticsParameter.COUNT, r => r.Count},
                { StatisticsParameter.SUM, r => r.Sum },
            };
        }

        /// <summary>
        /// The label becomes the new field's name and its type comes from _outputFieldTypes.
        /// </summary>
        private GeoprocessingHelpers.FieldDefinition GetInputParam(KeyValuePair<StatisticsParameter, string> kvp) => new(kvp.Value, _outputFieldTypes[kvp.Key], null);

        /// <summary>
        /// Uses the same label and type as GetInputParam, so each value is written to the field
        /// added for it.
        /// </summary>
        private FieldValue<string> GetOutputRow(KeyValuePair<StatisticsParameter, string> kvp) => new(_statGetters[kvp.Key], kvp.Value, _outputFieldTypes[kvp.Key]);

        protected override async Task PrepareAsync(ICancelTracker t)
        {
            FeatureClass featureClass = TargetFeatureClass;
            IReadOnlyDictionary<StatisticsParameter, string> statistics = source.StatisticsLabels;
            GeoprocessingHelpers.FieldDefinition[] inputParams = statistics.Select(GetInputParam).ToArray();
            // With no statistics requested, the AddFields tool is not called at all.
            if (inputParams.Length != 0)
            {
                IGPResult res = await GeoprocessingHelpers.AddFields(featureClass, null, inputParams);
                GeoprocessingHelpers.CheckResult(res, GeoprocessingHelpers.ToolNames.AddFields);
            }

            // Stays empty when no labels were given.
            _statsParams = statistics.Select(GetOutputRow).ToArray();
        }

        protected override async Task FinalizeAsync(ICancelTracker t)
        {
            RasterSelectionTask statsTable = new RasterSelectionTask(source.FeatureSource, source.UseSelection);
            statsTable.SourceRaster = source.Raster;
            statsTable.FieldNames = _statsParams;
            FeatureClass featureClass = TargetFeatureClass;

            EditOperation op = CreateEditOperation("Calculate Stats");
            op.Callback(ec =>
            {
                // Invalidating the feature class before and after Execute brings both its state
                // before and after the raster task into the edit context.
                ec.Invalidate(featureClass);
                statsTable.Execute(t, null);
                ec.Invalidate(featureClass);
            }, featureClass);

            await op.ExecuteAsync().EnsureSucceeded(true);
        }
    }
}
