using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The accumulator of each field statistic of the table statistics tool (source field index, target field index).
/// </summary>
internal static class ValueGetter
{
    public static FieldAccumulator GetAverage(int source, int target) => new AverageAccumulator(source, target);

    public static FieldAccumulator GetCount(int source, int target, Predicate<object> predicate) => new CountAccumulator(source, target, predicate);

    public static FieldAccumulator GetStdev(int source, int target) => new VarianceAccumulator(source, target, true);

    public static FieldAccumulator GetFirst(int source, int target) => new FirstValueAccumulator(source, target);

    public static FieldAccumulator GetLast(int source, int target) => new LastValueAccumulator(source, target);

    public static FieldAccumulator GetMax(int source, int target) => new MaximumAccumulator(source, target);

    public static FieldAccumulator GetMin(int source, int target) => new MinimumAccumulator(source, target);

    public static FieldAccumulator GetRange(int source, int target) => new RangeAccumulator(source, target);

    public static FieldAccumulator GetSum(int source, int target) => new SumAccumulator(source, target);

    public static FieldAccumulator GetVariance(int source, int target) => new VarianceAccumulator(source, target, false);

    public static FieldAccumulator GetNulls(int source, int target) => new CountAccumulator(source, target, ValueHelper.IsNull);

    public static FieldAccumulator GetDuplicates(int source, int target) => new DuplicatesAccumulator(source, target);

    /// <summary>The population variance (or its square root) of the numeric values.</summary>
    private sealed class VarianceAccumulator(int source, int target, bool squareRoot) : FieldAccumulator(source, target)
    {
        private long _count;
        private double _sum;
        private double _squares;

        public override void Accumulate(Row row)
        {
            object value = row[SourceIndex];
            if (ValueHelper.IsNull(value))
                return;
            double x = Convert.ToDouble(value);
            _count++;
            _sum += x;
            _squares += x * x;
            double mean = _sum / _count;
            double variance = Math.Max(_squares / _count - mean * mean, 0.0);
            Value = squareRoot ? Math.Sqrt(variance) : variance;
        }

        public override void Reset()
        {
            base.Reset();
            _count = 0;
            _sum = _squares = 0.0;
        }
    }

    /// <summary>The difference between the largest and the smallest numeric value.</summary>
    private sealed class RangeAccumulator(int source, int target) : FieldAccumulator(source, target)
    {
        private double _min = double.MaxValue;
        private double _max = double.MinValue;

        public override void Accumulate(Row row)
        {
            object value = row[SourceIndex];
            if (ValueHelper.IsNull(value))
                return;
            double x = Convert.ToDouble(value);
            _min = Math.Min(_min, x);
            _max = Math.Max(_max, x);
            Value = _max - _min;
        }

        public override void Reset()
        {
            base.Reset();
            _min = double.MaxValue;
            _max = double.MinValue;
        }
    }

    /// <summary>The number of values that occur more than once (each repeat counted).</summary>
    private sealed class DuplicatesAccumulator(int source, int target) : FieldAccumulator(source, target)
    {
        private readonly HashSet<object> _seen = new HashSet<object>();
        private int _count;

        public override void Accumulate(Row row)
        {
            object value = row[SourceIndex];
            if (ValueHelper.IsNull(value))
                return;
            if (!_seen.Add(value))
                _count++;
            Value = _count;
        }

        public override void Reset()
        {
            Value = _count = 0;
            _seen.Clear();
        }
    }
}
