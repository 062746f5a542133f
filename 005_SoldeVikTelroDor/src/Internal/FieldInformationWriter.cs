using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes the table statistics' output: reads the source's rows (its selection, where used) once into the accumulators, then writes one row per input field
/// with the statistics of its accumulators and its properties (the target field indexes come with them).
/// </summary>
internal sealed class FieldInformationWriter
{
    private readonly DataSource _source;
    private readonly IReadOnlyDictionary<FieldProperties, FieldDefinition> _properties;
    private readonly IList<FieldAccumulator> _accumulators;
    private readonly IDictionary<int, IList<Tuple<int, object>>> _results;
    private readonly Table _table;
    private readonly bool _useSelection;

    public FieldInformationWriter(DataSource source, IReadOnlyDictionary<FieldProperties, FieldDefinition> properties,
        IList<FieldAccumulator> accumulators, IDictionary<int, IList<Tuple<int, object>>> results, Table table, bool useSelection)
    {
        _useSelection = useSelection;
        _source = source;
        _properties = properties;
        _accumulators = accumulators;
        _results = results;
        _table = table;
    }

    public void Write(ICancelTracker cancelTracker)
    {
        var accumulators = new AccumulatorSet(_accumulators);
        accumulators.Reset();
        using (RowCursor cursor = new FeatureQuery { Source = _source, UseSelection = _useSelection }.OpenCursor(cancelTracker, out _))
        {
            while (cursor.MoveNext())
            {
                cancelTracker?.ThrowIfCancellationRequested();
                using Row row = cursor.Current;
                accumulators.Accumulate(row);
            }
        }

        foreach (int fieldIndex in _accumulators.Select(a => a.SourceIndex).Concat(_results.Keys).Distinct().OrderBy(i => i))
        {
            cancelTracker?.ThrowIfCancellationRequested();
            using RowBuffer buffer = _table.CreateRowBuffer();
            foreach (FieldAccumulator accumulator in _accumulators.Where(a => a.SourceIndex == fieldIndex))
                buffer[accumulator.TargetIndex] = accumulator.Value;
            if (_results.TryGetValue(fieldIndex, out IList<Tuple<int, object>> values))
                foreach (Tuple<int, object> value in values)
                    buffer[value.Item1] = value.Item2;
            _table.CreateRow(buffer).Dispose();
        }
    }
}
