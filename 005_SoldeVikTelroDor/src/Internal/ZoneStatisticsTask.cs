using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ZoneStatisticsTask : TableSourceBase<ZoneStatisticsParameters>
    {
        private const string ZoneID = "ZoneID";
        
        private readonly Dictionary<StatisticsParameter,Func<IStatistics,object>> valueFunctions;

        private int zoneFieldIndex;
        
        public ZoneStatisticsTask(ZoneStatisticsParameters parameters)
            : base(parameters)
        {
            valueFunctions =new Dictionary<StatisticsParameter, Func<IStatistics, object>>
            {
                { StatisticsParameter.Count, statistics => statistics.Count },
                { StatisticsParameter.Sum, statistics => statistics.Sum2 },
                { StatisticsParameter.Minimum, statistics => statistics.Min },
                { StatisticsParameter.Maximum, statistics => statistics.Max },
                { StatisticsParameter.Mean, statistics => statistics.Mean2 },
                { StatisticsParameter.STD, statistics => statistics.StdDeviation },
                { StatisticsParameter.Range, statistics => statistics.Range },
            };
            zoneFieldIndex = -1;
        }

        protected override async Task EnsureReadyAsync(ICancelTracker cancellationTracker)
        {
            var token = cancellationTracker is ICancellationSource cancelable ? cancelable.Token : (CancellationToken?)null;
            DataSource source = dataSource.DataSource;
            IReadOnlyDictionary<StatisticsParameter, FieldDefinition> parameterValues = dataSource.ParameterValues;
            string tableName = TableName;
            IReadOnlyList<Field> existingFields = FieldListReader.Read(Table);
            var fields = new List<GeoprocessingHelpers.FieldDefinition>();

            string zoneField = dataSource.ZoneIdFieldName;
            IFieldDefinition zoneFieldDefinition = source.FindField(zoneField);
            if (zoneFieldDefinition != null)
            {
                var zoningtype = SelfHolder3052.ToFieldType(zoneFieldDefinition.FieldType);
                if (zoningtype == FieldType.OID)
                {
                    zoningtype = source.GetIdFieldType();
                    zoneField = ZoneID;
                }

                zoneField = SingletonHolder493.GetUniqueFieldName(zoneField, zoningtype, existingFields, tableName);
                fields.Add(new GeoprocessingHelpers.FieldDefinition(zoneField, zoningtype, null));
            }

            foreach (var definition in parameterValues.Values)
            {
                FieldType type = SelfHolder3052.ToFieldType(definition.FieldType);
                string name = SingletonHolder493.GetUniqueFieldName(definition.Alias, type, existingFields, tableName);
                definition.Alias = name;
                fields.Add(new GeoprocessingHelpers.FieldDefinition(name, type, null));
            }

            var fieldDefinitions = fields.ToArray();
            if (fieldDefinitions.Length != 0)
            {
                await ToolRunner.ExecuteAsync(SelfHolder3713.CreateAddFieldsTool(tableName, fieldDefinitions), token, GPExecuteToolFlags.None);

                await CreateFieldsAsync(fieldDefinitions, token);
            }

            zoneFieldIndex = FieldIndexFinder.FindIndex(Table, zoneField);
        }

        protected override Task FinishAsync(ICancelTracker cancellationTracker)
        {
            Table table = Table;
            FieldValue<int>[] values = dataSource.ParameterValues
                .Select(p => new FieldValue<int>(
                    valueFunctions[p.Key],
                    FieldIndexFinder.FindIndex(table, p.Value.Alias),
                    SelfHolder3052.ToFieldType(p.Value.FieldType)))
                .ToArray();

            var source = new ZoneRasterSource(dataSource.DataSource, dataSource.UseSelection);
            source.Raster = dataSource.InputRaster;
            source.Table = table;
            source.ZoneFieldName = dataSource.ZoneIdFieldName;
            source.ZoneFieldIndex = zoneFieldIndex;
            source.Values = values;
            source.Run(cancellationTracker, null);

            return Task.CompletedTask;
        }
    }
}
