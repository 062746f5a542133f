/*
 * Builds a zonal-statistics output table in two phases: EnsureReadyAsync adds a zone-ID column and
 * one column per requested statistic, and FinishAsync runs the zone raster computation that fills
 * them. EnsureReadyAsync must run first, because it renames the shared FieldDefinition objects to
 * their unique names and records the zone column index that FinishAsync reads back. Each statistic
 * is turned into a cell value through the valueFunctions lookup.
 */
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
        
        /// <summary>
        /// Maps each statistic kind to the accessor that reads its value from a finished
        /// accumulator; a kind missing here throws in FinishAsync.
        /// </summary>
        private readonly Dictionary<StatisticsParameter,Func<IStatistics,object>> valueFunctions;

        private int zoneFieldIndex;
        
        public ZoneStatisticsTask(ZoneStatisticsParameters parameters)
            : base(parameters)
        {
            valueFunctions =new Dictionary<StatisticsParameter, Func<IStatistics, object>>
            {
                { StatisticsParameter.COUNT, statistics => statistics.Count },
                { StatisticsParameter.SUM, statistics => statistics.Sum },
                { StatisticsParameter.MIN, statistics => statistics.Min },
                { StatisticsParameter.MAX, statistics => statistics.Max },
                { StatisticsParameter.MEAN, statistics => statistics.Mean },
                { StatisticsParameter.STDEV, statistics => statistics.StandardDeviation },
                { StatisticsParameter.RANGE, statistics => statistics.Max - statistics.Min },
            };
            // Stays -1 until EnsureReadyAsync looks up the zone column.
            zoneFieldIndex = -1;
        }

        protected override async Task EnsureReadyAsync(ICancelTracker cancellationTracker)
        {
            // A token is passed only when the tracker is also a cancellation source; otherwise the
            // geoprocessing calls receive null.
            var token = cancellationTracker is ICancellationSource cancelable ? cancelable.Token : (CancellationToken?)null;
            DataSource source = dataSource.InputLayer;
            IReadOnlyDictionary<StatisticsParameter, FieldDefinition> parameterValues = dataSource.ParameterValues;
            string tableName = DatasetName;
            IReadOnlyList<Field> existingFields = FieldListReader.Read(Table);
            var fields = new List<GeoprocessingHelpers.FieldDefinition>();

            string zoneField = dataSource.ZoneIdFieldName;
            IFieldDefinition zoneFieldDefinition = source.GetField(zoneField);
            if (zoneFieldDefinition != null)
            {
                var zoningtype = zoneFieldDefinition.FieldType.ToArcGisFieldType();
                // An OID zone field is not recreated as OID: its type becomes the one
                // FieldTypeSets derives from the source, and its name becomes ZoneID.
                if (zoningtype == FieldType.OID)
                {
                    zoningtype = FieldTypeSets.ToFieldType(source);
                    zoneField = ZoneID;
                }

                // Makes the name unique against the table's existing fields before the column is
                // added.
                zoneField = DatasetUtilities.GetUniqueFieldName(zoneField, zoningtype, existingFields, tableName);
                fields.Add(new GeoprocessingHelpers.FieldDefinition(zoneField, zoningtype, null));
            }

            foreach (var definition in parameterValues.Values)
            {
                FieldType type = definition.Type.ToArcGisFieldType();
                string name = DatasetUtilities.GetUniqueFieldName(definition.Name, type, existingFields, tableName);
                // Writes the unique name back into the shared definition so that FinishAsync later
                // finds the column under that name.
                definition.Name = name;
                fields.Add(new GeoprocessingHelpers.FieldDefinition(name, type, null));
            }

            var fieldDefinitions = fields.ToArray();
            if (fieldDefinitions.Length != 0)
            {
                // Adds every new column in one AddFields call, and CheckResult validates the tool
                // result before processing continues.
                GeoprocessingHelpers.CheckResult(await GeoprocessingHelpers.AddFields(tableName, token, fieldDefinitions), GeoprocessingHelpers.ToolNames.AddFields);

                await ProcessItemsAsync(fieldDefinitions, token);
            }

            // Looked up after the columns are added, so a zone column created above can be found.
            zoneFieldIndex = FieldIndexFinder.FindField(Table, zoneField);
        }

        protected override Task FinishAsync(ICancelTracker cancellationTracker)
        {
            Table table = Table;
            // Each statistic is paired with its accessor and with its output column, found by the
            // name assigned in EnsureReadyAsync.
            FieldValue<int>[] values = dataSource.ParameterValues
                .Select(p => new FieldValue<int>(
                    valueFunctions[p.Key],
                    FieldIndexFinder.FindField(table, p.Value.Name),
                    p.Value.Type.ToArcGisFieldType()))
                .ToArray();

            var source = new ZoneRasterSource(dataSource.InputLayer, dataSource.UseInputSelection);
            source.Raster = dataSource.InputRaster;
            source.Table = table;
            source.ZoneIdFieldName = dataSource.ZoneIdFieldName;
            source.ZoneIdFieldIndex = zoneFieldIndex;
            source.ZoneEntries = values;
            // Runs synchronously, so the returned task is already completed.
            source.Execute(cancellationTracker, null);

            return Task.CompletedTask;
        }
    }
}
