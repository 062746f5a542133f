/*
 * Tracks the largest number seen, optionally taking the maximum of all quoted numbers in each
 * value's text.
 */
using System.Linq;

namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class MaxAggregator : IStatisticsValueAggregator
{
    private readonly bool _applyMultipleValues;
    private double _currentValue = double.MinValue;

    public MaxAggregator(bool applyMultipleValues = false)
    {
        _applyMultipleValues = applyMultipleValues;
    }

    public void Aggregate(object value)
    {
        double values;
        if (_applyMultipleValues)
        {
            // Text with no quoted numbers yields double.MinValue, which leaves the running maximum
            // unchanged.
            values = AggregatorUtilities.ExtractValues(value).Select(v => double.Parse(v)).DefaultIfEmpty(double.MinValue).Max();
        }
        else
        { 
            values = double.Parse(value?.ToString());
        }

        _currentValue = System.Math.Max(_currentValue, values);
    }

    public object CurrentValue => _currentValue;
}
