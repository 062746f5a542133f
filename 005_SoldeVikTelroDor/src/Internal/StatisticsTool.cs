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
        private readonly Dictionary<StatisticsParameter, FieldType> _outputFieldTypes;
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
                { StatisticsParameter.MIN, r => r.Minimum},
                { StatisticsParameter.MAX, r => r.Maximum},
                { StatisticsParameter.RANGE, r => r.Range},
                { StatisticsParameter.MEAN, r => r.Average},
                { StatisticsParameter.STDEV, r => r.StandardDeviation},
                { StatisticsParameter.COUNT, r => r.Count},
                { StatisticsParameter.SUM, r => r.Sum },
            };
        }

        private GeoprocessingHelpers.FieldDefinition GetInputParam(KeyValuePair<StatisticsParameter, string> kvp) => new(kvp.Value, _outputFieldTypes[kvp.Key], null);

        private FieldValue<string> GetOutputRow(KeyValuePair<StatisticsParameter, string> kvp) => new(_statGetters[kvp.Key], kvp.Value, _outputFieldTypes[kvp.Key]);

        protected override async Task PrepareAsync(ICancelTracker t)
        {
            FeatureClass featureClass = GetFeatureClass();
            IReadOnlyDictionary<StatisticsParameter, string> statistics = source.Statistics;
            GeoprocessingHelpers.FieldDefinition[] inputParams = statistics.Select(GetInputParam).ToArray();
            if (inputParams.Length != 0)
            {
                IGPResult res = await GeoprocessingHelpers.AddFieldsAsync(featureClass, null, inputParams);
                ThrowIfInvalid(res, GeoprocessingHelpers.ToolNames.AddFields);
            }

            _statsParams = statistics.Select(GetOutputRow).ToArray();
        }

        protected override async Task FinalizeAsync(ICancelTracker t)
        {
            StatisticsTable statsTable = new StatisticsTable(source.Raster, source.Layer);
            statsTable.ZoneField = source.ZoneField;
            statsTable.Values = _statsParams;
            FeatureClass featureClass = GetFeatureClass();

            EditOperation op = CreateEditOperation("Calculate Stats");
            op.Callback(ec =>
            {
                ec.Invalidate(featureClass);
                statsTable.Write(t, null);
                ec.Invalidate(featureClass);
            }, featureClass);

            await op.ExecuteAsync().VerifyResult(true);
        }
    }
}
