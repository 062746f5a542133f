/*
 * Keeps a running mean, taking one number per call or, in multi-value mode, every quoted number in
 * the value's text.
 */
using System.Linq;

namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class AverageAggregator : IStatisticsValueAggregator
{
    private readonly bool _applyMultipleValues;

    public AverageAggregator(bool applyMultipleValues = false)
    {
        _applyMultipleValues = applyMultipleValues;
    }

    public void Aggregate(object value)
    {
        int count;
        string[] values;
        if (_applyMultipleValues)
        {
            values = AggregatorUtilities.ExtractValues(value).ToArray();
            count = values.Length;
        }
        else
        {
            count = 1;
            values = null;
        }

        if (_applyMultipleValues)
        {
            // Rebuilds the old total as count times mean, adds the new numbers, then divides by
            // the new count: mean 2 over 2 items plus '4' '7' gives 15/4 = 3.75.
            var sum = _currentCount * _currentValue + values.Select(v => double.Parse(v)).Sum();
            _currentValue = sum / (_currentCount + count);
            _currentCount += count;
        }
        else
        {
            var doubleValue = double.Parse(value.ToString());
            _currentCount++;
            // After 1 and 3, adding 5 gives (2*2+5)/3 = 3.
            _currentValue = ((_currentCount - 1) * _currentValue + doubleValue) / _currentCount;
        }
    }

    public object CurrentValue => _currentValue;

    private int _currentCount;
    private double _currentValue;
}
