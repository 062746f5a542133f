using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SortOrder = SoldeVik.TelroDor.Enums.SortOrder;

namespace SoldeVik.TelroDor.Tools.FindDuplicates
{
    /// <summary>
    /// What the Find duplicates tool hands its worker: the input rows, the output dataset, the fields compared, the tolerances and
    /// what is written.
    /// </summary>
    internal sealed class CreateFeatureClassParameters
    {
        public DataSource InputRowSource { get; set; }
        public bool UseInputSelection { get; set; }
        public string OutputDataset { get; set; }
        public string OutputDatabase { get; set; }
        public string OutputSchema { get; set; }
        public string[] SelectedFieldsNames { get; set; }
        public bool RemoveDuplicates { get; set; }
        public bool OutputOnlyDuplicates { get; set; }
        public bool AddIndex { get; set; }
        public string IndexFieldName { get; set; }
        public bool AddIdField { get; set; }
        public string IdFieldName { get; set; }
        public bool? HasZ { get; set; }
        public bool? HasM { get; set; }
        public bool CompareZ { get; set; }
        public bool CompareM { get; set; }
        public double? XYTolerance { get; set; }
        public Units XYToleranceUnits { get; set; }
        public double? ZTolerance { get; set; }
        public SortOptions SortOptions { get; } = new SortOptions();
    }

    /// <summary>
    /// The order the input rows are read in: of a group of duplicates, the first row in this order is the one kept.
    /// </summary>
    internal sealed class SortOptions
    {
        public IReadOnlyList<KeyValuePair<string, SortOrder>> Fields { get; private set; } = Array.Empty<KeyValuePair<string, SortOrder>>();

        public SpatialSortOrder SpatialOrder { get; private set; }

        /// <summary>Keeps the sort fields that the source holds, in their order, and the spatial order.</summary>
        public void Apply(DataSource source, IEnumerable<KeyValuePair<string, SortOrder>> fields, SpatialSortOrder spatialOrder)
        {
            Fields = (fields ?? Enumerable.Empty<KeyValuePair<string, SortOrder>>()).Where(f => source?.GetField(f.Key) != null).ToArray();
            SpatialOrder = spatialOrder;
        }
    }

    /// <summary>
    /// Finds the rows whose compared fields hold the same values (shapes: the same vertices within the XY, Z tolerances) and writes
    /// them to a new dataset of the input's schema: each group's first row only (duplicates removed), or every row (or the rows of
    /// groups of more than one) with an index field: the group's number, or 1 for a group's first row and 0 for the others.
    /// </summary>
    internal sealed class CreateFeatureClassTask
    {
        private readonly GeometryType? _geometryType;
        private readonly CreateFeatureClassParameters _parameters;

        public CreateFeatureClassTask(GeometryType? geometryType, CreateFeatureClassParameters parameters)
        {
            _geometryType = geometryType;
            _parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        }

        public bool? HasM { get; set; }

        public bool? HasZ { get; set; }

        private sealed class InputRow
        {
            public long ObjectId;
            public Geometry Shape;
            public Dictionary<string, object> Values;
            public string Key;
        }

        public async Task Run(ICancelTracker cancelTracker)
        {
            List<List<InputRow>> groups = await QueuedTask.Run(() => Group(Sort(ReadRows(cancelTracker))));

            string path = await CreateOutputAsync(cancelTracker);
            Table output = await DatasetUtilities.OpenDatasetAsync<Table>(path);
            if (output == null)
                throw new InvalidOperationException(path);

            await QueuedTask.Run(async () =>
            {
                var editOperation = new EditOperation { Name = Path.GetFileName(path), SelectNewFeatures = false };
                editOperation.Callback(context => WriteRows(output, groups, cancelTracker), output);
                await editOperation.ExecuteAsync().EnsureSucceeded(true);
            });
        }

        private List<InputRow> ReadRows(ICancelTracker cancelTracker)
        {
            var rows = new List<InputRow>();
            var query = new FeatureQuery { Source = _parameters.InputRowSource, UseSelection = _parameters.UseInputSelection };
            using RowCursor cursor = query.OpenCursor(cancelTracker, out _);
            while (cursor.MoveNext())
            {
                cancelTracker?.ThrowIfCancellationRequested();
                using Row row = cursor.Current;
                var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                IReadOnlyList<Field> fields = row.GetFields();
                for (int i = 0; i < fields.Count; i++)
                    values[fields[i].Name] = row[i];

                var inputRow = new InputRow { ObjectId = row.GetObjectID(), Shape = (row as Feature)?.GetShape(), Values = values };
                inputRow.Key = string.Join("\u001f", (_parameters.SelectedFieldsNames ?? Array.Empty<string>()).Select(name => KeyOf(inputRow, name)));
                rows.Add(inputRow);
            }

            return rows;
        }

        private string KeyOf(InputRow row, string fieldName)
        {
            IFieldDefinition field = _parameters.InputRowSource.GetField(fieldName);
            if (field?.FieldType == Objects.Data.FieldType.Geometry)
                return "\u0001"; // shapes are compared in Group, within the tolerances

            row.Values.TryGetValue(fieldName, out object value);
            return value == null || value is DBNull ? "\u0000" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private bool SameShape(Geometry shape, Geometry other)
        {
            if (shape == null || shape.IsEmpty || other == null || other.IsEmpty)
                return (shape == null || shape.IsEmpty) && (other == null || other.IsEmpty);

            MapPoint[] points = Points(shape), otherPoints = Points(other);
            double xyTolerance = GetXYTolerance(shape.SpatialReference);
            double zTolerance = _parameters.ZTolerance.GetValueOrDefault();
            return points.Length == otherPoints.Length && points.Zip(otherPoints).All(pair =>
                Math.Sqrt(Math.Pow(pair.First.X - pair.Second.X, 2) + Math.Pow(pair.First.Y - pair.Second.Y, 2)) <= xyTolerance
                && (!_parameters.CompareZ || !pair.First.HasZ || Math.Abs(pair.First.Z - pair.Second.Z) <= zTolerance)
                && (!_parameters.CompareM || !pair.First.HasM || pair.First.M.Equals(pair.Second.M)));
        }

        private static MapPoint[] Points(Geometry shape) => shape switch
        {
            MapPoint point => new[] { point },
            Multipoint multipoint => multipoint.Points.ToArray(),
            Multipart multipart => multipart.Points.ToArray(),
            _ => Array.Empty<MapPoint>(),
        };

        private double GetXYTolerance(SpatialReference spatialReference)
        {
            double tolerance = _parameters.XYTolerance.GetValueOrDefault();
            if (tolerance <= 0d || spatialReference?.Unit == null || _parameters.XYToleranceUnits == Units.Unknown)
                return tolerance;
            try
            {
                return GeometryHelpers.ConvertDistance(tolerance, UnitCatalog.ToUnit(_parameters.XYToleranceUnits), spatialReference.Unit);
            }
            catch
            {
                return tolerance;
            }
        }

        private IEnumerable<InputRow> Sort(List<InputRow> rows)
        {
            IOrderedEnumerable<InputRow> ordered = rows.OrderBy(_ => 0);
            foreach (KeyValuePair<string, SortOrder> sortField in _parameters.SortOptions.Fields)
            {
                string name = sortField.Key;
                Func<InputRow, object> value = row => row.Values.TryGetValue(name, out object v) && v is not DBNull ? v : null;
                ordered = sortField.Value == SortOrder.DESCENDING
                    ? ordered.ThenByDescending(value, ValueComparer.Instance)
                    : ordered.ThenBy(value, ValueComparer.Instance);
            }

            SpatialSortOrder spatialOrder = _parameters.SortOptions.SpatialOrder;
            if (spatialOrder != SpatialSortOrder.NONE)
            {
                bool upperFirst = spatialOrder.ToString().StartsWith("UPPER", StringComparison.Ordinal);
                bool leftFirst = spatialOrder.ToString().EndsWith("LEFT2RIGHT", StringComparison.Ordinal);
                ordered = upperFirst ? ordered.ThenByDescending(r => r.Shape?.Extent?.YMax ?? 0d) : ordered.ThenBy(r => r.Shape?.Extent?.YMin ?? 0d);
                ordered = leftFirst ? ordered.ThenBy(r => r.Shape?.Extent?.XMin ?? 0d) : ordered.ThenByDescending(r => r.Shape?.Extent?.XMax ?? 0d);
            }

            return ordered;
        }

        private List<List<InputRow>> Group(IEnumerable<InputRow> rows)
        {
            var groups = new List<List<InputRow>>();
            var byKey = new Dictionary<string, List<List<InputRow>>>(StringComparer.Ordinal);
            foreach (InputRow row in rows)
            {
                if (!byKey.TryGetValue(row.Key, out List<List<InputRow>> keyGroups))
                    byKey.Add(row.Key, keyGroups = new List<List<InputRow>>());
                List<InputRow> group = keyGroups.Find(g => !row.Key.Contains('\u0001') || SameShape(g[0].Shape, row.Shape));
                if (group == null)
                {
                    group = new List<InputRow>();
                    keyGroups.Add(group);
                    groups.Add(group);
                }

                group.Add(row);
            }

            return groups;
        }

        private async Task<string> CreateOutputAsync(ICancelTracker cancelTracker)
        {
            string path = _parameters.OutputDataset;
            string folder = Path.GetDirectoryName(path);
            string name = Path.GetFileName(path);
            FeatureSource featureSource = _parameters.InputRowSource as FeatureSource;

            DatasetCreator.DatasetResult result = featureSource != null && _geometryType.HasValue
                ? await DatasetCreator.CreateFeatureClassAsync(folder, name, _geometryType.Value, featureSource.SpatialReference, featureSource,
                    createZ: HasZ ?? _parameters.HasZ ?? false, createM: HasM ?? _parameters.HasM ?? false, cancelable: cancelTracker)
                : await DatasetCreator.CreateTableAsync(folder, name, _parameters.InputRowSource, cancelable: cancelTracker);
            if (!string.IsNullOrEmpty(result.OutputPath))
                path = result.OutputPath;

            var token = (cancelTracker as ICancellationSource)?.Token;
            if (!_parameters.RemoveDuplicates && !string.IsNullOrWhiteSpace(_parameters.IndexFieldName))
            {
                IGPResult added = await GeoprocessingHelpers.AddField((object)path, _parameters.IndexFieldName, ArcGIS.Core.Data.FieldType.Integer, 0, 0, 0, "", true, false, "", token);
                GeoprocessingHelpers.CheckResult(added, GeoprocessingHelpers.ToolNames.AddField);
            }

            if (_parameters.AddIdField)
            {
                IGPResult added = await GeoprocessingHelpers.AddField((object)path, _parameters.IdFieldName, ArcGIS.Core.Data.FieldType.BigInteger, 0, 0, 0, "", true, false, "", token);
                GeoprocessingHelpers.CheckResult(added, GeoprocessingHelpers.ToolNames.AddField);
            }

            return path;
        }

        private void WriteRows(Table output, List<List<InputRow>> groups, ICancelTracker cancelTracker)
        {
            IReadOnlyList<Field> fields = output.GetDefinition().GetFields();
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                List<InputRow> group = groups[groupIndex];
                if (!_parameters.RemoveDuplicates && _parameters.OutputOnlyDuplicates && group.Count < 2)
                    continue;

                IEnumerable<InputRow> written = _parameters.RemoveDuplicates ? group.Take(1) : group;
                foreach (InputRow row in written)
                {
                    cancelTracker?.ThrowIfCancellationRequested();
                    using RowBuffer buffer = output.CreateRowBuffer();
                    for (int i = 0; i < fields.Count; i++)
                    {
                        Field field = fields[i];
                        if (field.FieldType == ArcGIS.Core.Data.FieldType.OID || field.FieldType == ArcGIS.Core.Data.FieldType.GlobalID || !field.IsEditable)
                            continue;

                        if (field.FieldType == ArcGIS.Core.Data.FieldType.Geometry)
                            buffer[i] = row.Shape;
                        else if (!_parameters.RemoveDuplicates && string.Equals(field.Name, _parameters.IndexFieldName, StringComparison.OrdinalIgnoreCase))
                            buffer[i] = _parameters.AddIndex ? groupIndex + 1 : (ReferenceEquals(row, group[0]) ? 1 : 0);
                        else if (_parameters.AddIdField && string.Equals(field.Name, _parameters.IdFieldName, StringComparison.OrdinalIgnoreCase))
                            buffer[i] = row.ObjectId;
                        else if (row.Values.TryGetValue(field.Name, out object value))
                            buffer[i] = value;
                    }

                    output.CreateRow(buffer).Dispose();
                }
            }
        }

        private sealed class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                    return x == null ? (y == null ? 0 : -1) : 1;
                if (x is IComparable comparable && x.GetType() == y.GetType())
                    return comparable.CompareTo(y);
                return string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.Ordinal);
            }
        }
    }
}
