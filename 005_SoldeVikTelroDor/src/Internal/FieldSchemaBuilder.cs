/*
 * Builds an output table that describes the fields of an input layer, with one column for each
 * requested property or statistic. EnsureReadyAsync adds those columns through geoprocessing.
 * FinishAsync then finds each requested column in the output table, builds statistic accumulators
 * and a per-field map of property values, and hands both to FieldInformationWriter through
 * RowWriter. Columns that cannot be found in the table are skipped, so FinishAsync depends on the
 * columns that EnsureReadyAsync added. A statistic that a field's type cannot support gets a
 * NullAccumulator instead of a real one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class FieldSchemaBuilder : TableSourceBase<FieldSchemaOptions>
  {
    public FieldSchemaBuilder(FieldSchemaOptions options) : base(options)
    {
    }

    protected override async Task EnsureReadyAsync(ICancelTracker cancelTracker)
    {
      // A token is passed only when the tracker also implements ICancellationSource; otherwise it
      // is null and the geoprocessing calls get no cancellation token.
      var cancellationToken = cancelTracker is ICancellationSource cancellationSource
        ? cancellationSource.Token
        : (CancellationToken?) null;
      // Property and statistic column definitions are merged into one sequence; Union drops any
      // entries that FieldDefinition equality treats as the same.
      var parameters = Enumerable.Empty<GeoprocessingHelpers.FieldDefinition>();
      var properties = dataSource.Properties;
      if (properties != null)
        parameters = parameters.Union(properties.Select(item => CreateField(item.Value,
          item.Key == FieldProperties.SPATIAL_REFERENCE ? 1024 : -1)));
      var statistics = dataSource.Statistics;
      if (statistics != null)
        parameters = parameters.Union(statistics.Select(item => CreateField(item.Value, -1)));
      var parameterValues = parameters.ToArray();
      // When no properties or statistics are requested, no columns are added and ProcessItemsAsync
      // is not run.
      if (parameterValues.Length == 0)
        return;
      await GeoprocessingHelpers.AddFields(DatasetName, cancellationToken, parameterValues);
      await ProcessItemsAsync(parameterValues, cancellationToken);
    }

    protected override Task FinishAsync(ICancelTracker cancelTracker)
    {
      var accumulators = new List<FieldAccumulator>();
      var source = dataSource.InputLayer;
      var table = Table;
      // Maps an input field index to its (output column index, property value) pairs.
      var results = new Dictionary<int, IList<Tuple<int, object>>>();
      foreach (var field in dataSource.InputFields)
      {
        // fieldIndex is the column position in the input layer, where values are read; the target
        // indexes found later point into the output table.
        var fieldIndex = source.FindField(field.Name);
        if (dataSource.Statistics != null)
          AddStatistics(accumulators, dataSource.Statistics, table, field, fieldIndex);
        if (dataSource.Properties != null)
          AddProperties(results, dataSource.Properties, table, field, fieldIndex);
      }
      RowWriter.Write(new FieldInformationWriter(source, dataSource.Properties, accumulators, results, table, dataSource.UseInputSelection),
        cancelTracker, null);
      return Task.CompletedTask;
    }

    /// <summary>
    /// Maps the type through FieldTypeProxy.GetOrigin; a length is set only when it is positive, so
    /// 1024 is applied and -1 leaves the type's default.
    /// </summary>
    private static GeoprocessingHelpers.FieldDefinition CreateField(FieldDefinition definition, int length = -1)
    {
      var field = new GeoprocessingHelpers.FieldDefinition(definition.Name, SoldeVik.TelroDor.Objects.Data.FieldTypeProxy.GetOrigin(definition.Type),
        null);
      if (length > 0)
        field.Length = length;
      return field;
    }

    /// <summary>
    /// Decides whether a statistic makes sense for a field's type, e.g. SUM on a String field
    /// reaches the break and returns false.
    /// </summary>
    private static bool IsValidField(IFieldDefinition field, FieldStatistics statistic)
    {
      var fieldType = field.FieldType;
      switch (fieldType)
      {
        // Geometry, GlobalID and OID are settled in this first switch: Geometry allows COUNT and
        // NULLS, while the other two allow COUNT only. Geometry NULLS returns true without
        // checking IsNullable.
        case Objects.Data.FieldType.Geometry when (statistic == FieldStatistics.COUNT || statistic == FieldStatistics.NULLS):
        case Objects.Data.FieldType.GlobalID when statistic == FieldStatistics.COUNT:
        case Objects.Data.FieldType.OID when statistic == FieldStatistics.COUNT:
          return true;
        case Objects.Data.FieldType.Geometry:
        case Objects.Data.FieldType.GlobalID:
        case Objects.Data.FieldType.OID:
          return false;
      }
      switch (statistic)
      {
        case FieldStatistics.COUNT:
          return true;
        case FieldStatistics.NULLS:
          // NULLS is offered only when the field can hold nulls.
          return field.IsNullable;
        case FieldStatistics.DUPLICATES:
          return fieldType != Objects.Data.FieldType.Blob && fieldType != Objects.Data.FieldType.Raster &&
                 fieldType != Objects.Data.FieldType.XML;
        case FieldStatistics.FIRST:
        case FieldStatistics.LAST:
        case FieldStatistics.MIN:
        case FieldStatistics.MAX:
          // Same as DUPLICATES, but GUID is also excluded because its values cannot be ordered.
          return fieldType != Objects.Data.FieldType.Blob && fieldType != Objects.Data.FieldType.Raster &&
                 fieldType != Objects.Data.FieldType.XML && fieldType != Objects.Data.FieldType.GUID;
        case FieldStatistics.RANGE:
        case FieldStatistics.SUM:
        case FieldStatistics.AVERAGE:
        case FieldStatistics.STDEV:
        case FieldStatistics.VARIANCE:
          // Only integer and floating-point types support the numeric aggregates.
          if ((fieldType == Objects.Data.FieldType.SmallInteger || fieldType == Objects.Data.FieldType.Integer) ||
              fieldType == Objects.Data.FieldType.BigInteger || fieldType == Objects.Data.FieldType.Single ||
              fieldType == Objects.Data.FieldType.Double)
            return true;
          break;
      }
      return false;
    }

    private static void AddStatistics(IList<FieldAccumulator> results,
      IReadOnlyDictionary<FieldStatistics, FieldDefinition> fieldStatistics, Table table, IFieldDefinition field,
      int fieldIndex)
    {
      foreach (KeyValuePair<FieldStatistics, FieldDefinition> parameter in fieldStatistics)
      {
        // A statistic whose output column is missing from the table gets no accumulator at all.
        var target = FieldIndexFinder.FindField(table, parameter.Value.Name);
        if (target < 0)
          continue;
        var statistic = parameter.Key;
        // An unsupported statistic still gets a NullAccumulator that targets the output column, so
        // every statistic column found in the table gets one accumulator for each input field.
        var result = IsValidField(field, statistic)
          ? CreateAccumulator(statistic, fieldIndex, target)
          : new NullAccumulator(fieldIndex, target);
        // The result is null only when CreateAccumulator reaches its default case for a statistic
        // it does not handle.
        if (result != null)
          results.Add(result);
      }
    }

    private static FieldAccumulator CreateAccumulator(FieldStatistics statistic, int fieldIndex, int target)
    {
      FieldAccumulator result;
      switch (statistic)
      {
        case FieldStatistics.AVERAGE:
          result = ValueGetter.GetAverage(fieldIndex, target);
          break;
        case FieldStatistics.COUNT:
          // COUNT counts only values that ValueHelper.IsNull reports as non-null.
          result = ValueGetter.GetCount(fieldIndex, target, value => !ValueHelper.IsNull(value));
          break;
        case FieldStatistics.STDEV:
          result = ValueGetter.GetStdev(fieldIndex, target);
          break;
        case FieldStatistics.FIRST:
          result = ValueGetter.GetFirst(fieldIndex, target);
          break;
        case FieldStatistics.LAST:
          result = ValueGetter.GetLast(fieldIndex, target);
          break;
        case FieldStatistics.MAX:
          result = ValueGetter.GetMax(fieldIndex, target);
          break;
        case FieldStatistics.MIN:
          result = ValueGetter.GetMin(fieldIndex, target);
          break;
        case FieldStatistics.RANGE:
          result = ValueGetter.GetRange(fieldIndex, target);
          break;
        case FieldStatistics.SUM:
          result = ValueGetter.GetSum(fieldIndex, target);
          break;
        case FieldStatistics.VARIANCE:
          result = ValueGetter.GetVariance(fieldIndex, target);
          break;
        case FieldStatistics.NULLS:
          result = ValueGetter.GetNulls(fieldIndex, target);
          break;
        case FieldStatistics.DUPLICATES:
          result = ValueGetter.GetDuplicates(fieldIndex, target);
          break;
        default:
          result = null;
          break;
      }
      return result;
    }

    private static void AddProperties(IDictionary<int, IList<Tuple<int, object>>> results,
      IReadOnlyDictionary<FieldProperties, FieldDefinition> fieldProperties, Table table, IFieldDefinition field,
      int fieldIndex)
    {
      foreach (KeyValuePair<FieldProperties, FieldDefinition> parameter in fieldProperties)
      {
        // As with statistics, a property whose output column is missing is skipped.
        var target = FieldIndexFinder.FindField(table, parameter.Value.Name);
        if (target < 0)
          continue;
        AddProperty(results, parameter.Key, fieldIndex, target, field);
      }
    }

    private static void AddProperty(IDictionary<int, IList<Tuple<int, object>>> target, FieldProperties key,
      int fieldIndex, int index, IFieldDefinition field)
    {
      // Keys not handled in the switch, such as SPATIAL_REFERENCE, still record a pair with a null
      // value.
      object value = null;
      switch (key)
      {
        case FieldProperties.NAME:
          value = field.Name;
          break;
        case FieldProperties.TYPE:
          // The type is stored as the enum member's name text.
          value = field.FieldType.ToString();
          break;
        case FieldProperties.ALIAS:
          value = field.AliasName;
          break;
        case FieldProperties.PRECISION:
          value = field.Precision;
          break;
        case FieldProperties.DEFAULT:
          value = field.DefaultValue;
          break;
        case FieldProperties.EDITABLE:
          value = field.IsEditable;
          break;
        case FieldProperties.LENGTH:
          value = field.Length;
          break;
        case FieldProperties.NULLABLE:
          value = field.IsNullable;
          break;
        case FieldProperties.REQUIRED:
          value = field.IsRequired;
          break;
        case FieldProperties.SCALE:
          value = field.Scale;
          break;
      }
      // A list is created for a field the first time one of its properties is added, and pairs are
      // appended in the order the properties dictionary enumerates them.
      if (!target.TryGetValue(fieldIndex, out var list))
        target[fieldIndex] = list = new List<Tuple<int, object>>();
      list.Add(Tuple.Create(index, value));
    }
  }
}
