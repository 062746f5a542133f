using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class SplitByAttributesBuilder
    {
        private const string SelectTool = "analysis.Select";

        /// <summary>
        /// The where clause that selects the features holding the values in the fields.
        /// </summary>
        internal static string BuildWhereClause(IReadOnlyList<IFieldDefinition> fields, IReadOnlyList<object> values)
        {
            string clause = null;
            for (int i = 0; i < fields.Count; i++)
            {
                string condition = string.Format(sqlWhere, BuildCondition(fields[i], values[i]));
                clause = clause == null ? condition : string.Format(sqlAndValueEqual, clause, condition);
            }
            return clause;
        }

        private static string BuildCondition(IFieldDefinition field, object value)
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            switch (value)
            {
                case null:
                case DBNull:
                    return string.Format(sqlValueIsNull, field.Name);
                case string text:
                    return string.Format(sqlValueStringEqual, field.Name, text.Replace("'", "''"));
                case Guid guid:
                    return string.Format(sqlValueStringEqual, field.Name, guid.ToString("B").ToUpperInvariant());
                case DateTime date:
                    return string.Format(sqlValueEqual, field.Name, string.Format(culture, date.TimeOfDay == TimeSpan.Zero ? sqlDateFormat : sqlTimestampFormat, date));
                case DateOnly day:
                    return string.Format(sqlValueEqual, field.Name, string.Format(culture, sqlDateFormat, day));
                case TimeOnly time:
                    return string.Format(sqlValueEqual, field.Name, string.Format(culture, sqlTimeFormat, time));
                case DateTimeOffset timestamp:
                    return string.Format(sqlValueEqual, field.Name, string.Format(culture, sqlTimestampOffsetFormat, timestamp));
                case double:
                case float:
                    int digits = field.Scale > 0 ? field.Scale : 6;
                    return string.Format(culture, sqlNearValueEqual, field.Name, Convert.ToDouble(value, culture).ToString("R", culture), digits);
                default:
                    return string.Format(sqlValueEqual, field.Name, Convert.ToString(value, culture));
            }
        }

        /// <summary>
        /// The name of the output of one value combination: the output name with the order number (from 0) or the value of a single split field appended.
        /// </summary>
        internal string BuildOutputName(IReadOnlyList<IFieldDefinition> fields, IReadOnlyList<object> values, int index)
        {
            string postfix = options.DatasetNamePostfixType == DatasetNamePostfixType.FIELD_VALUE && fields.Count == 1
                ? SqlValueFormatter.FormatValue(values[0], fields[0])
                : index.ToString(CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(options.OutputName) ? postfix : options.OutputName + "_" + postfix;
        }

        internal sealed partial class SplitExecutionContext
        {
            /// <summary>
            /// Splits the input by the value combinations of the split fields: for each combination, a layer of the input
            /// whose definition query selects it, or a feature class of the output workspace made by the host's select tool.
            /// </summary>
            public async Task ExecuteAsync()
            {
                SplitOptions options = Builder.options;
                FeatureClass featureClass = Input.GetFeatureClass();
                IFieldDefinition[] fields = options.FieldNames
                    .Select(name => Input.GetField(name) ?? throw new ArgumentException($"Field {name} is not found.", nameof(options.FieldNames)))
                    .ToArray();
                List<object[]> combinations = ReadCombinations(new FeatureQuery { Source = Input, UseSelection = options.UseSelection }, fields);

                if (OutputType == SplitByAttributesOutputType.FEATURE_LAYERS && Group == null)
                    throw new InvalidOperationException("Map must be set");

                CancelTracker?.InitCancelTracker(0L, combinations.Count, 1L);
                foreach (object[] values in combinations)
                {
                    CancelTracker?.ThrowIfCancellationRequested();
                    string whereClause = BuildWhereClause(fields, values);
                    string name = Builder.BuildOutputName(fields, values, StepIndex);

                    if (OutputType == SplitByAttributesOutputType.FEATURE_LAYERS)
                    {
                        FeatureLayer layer = LayerFactory.Instance.CreateLayer<FeatureLayer>(new FeatureLayerCreationParams(featureClass) { Name = name }, Group);
                        layer.InsertDefinitionQuery(new DefinitionQuery(name, whereClause));
                    }
                    else
                    {
                        IReadOnlyList<string> parameters = global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(featureClass, Path.Combine(options.OutputPath ?? string.Empty, name), whereClause);
                        IGPResult result = await global::ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync(SelectTool, parameters, null, CancellationToken, null, GPExecuteToolFlags.None);
                        if (result.IsFailed)
                            throw new InvalidOperationException(string.Join(Environment.NewLine, result.Messages.Select(message => message.Text)));
                    }

                    StepIndex++;
                    CancelTracker?.SetPosition(StepIndex);
                }
            }

            /// <summary>
            /// The distinct value combinations of the fields among the features the query reads (the selection if asked and any), in the order they are met.
            /// </summary>
            private static List<object[]> ReadCombinations(FeatureQuery query, IFieldDefinition[] fields)
            {
                var combinations = new Dictionary<string, object[]>();
                using (RowCursor cursor = query.OpenCursor(null, out _))
                {
                    while (cursor.MoveNext())
                    {
                        using (Row row = cursor.Current)
                        {
                            object[] values = fields.Select(field => row[field.Name]).Select(value => value is DBNull ? null : value).ToArray();
                            string key = string.Join("\u001f", values.Select(value => value == null ? "\0" : Convert.ToString(value, CultureInfo.InvariantCulture)));
                            combinations.TryAdd(key, values);
                        }
                    }
                }
                return combinations.Values.ToList();
            }
        }
    }
}
