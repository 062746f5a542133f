/*
 * Tracks the smallest number seen, parsing each value's text as a double; reports double.MaxValue
 * before any call.
 */
namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class MinAggregator : IStatisticsValueAggregator
{
    private double _currentValue = double.MaxValue;
        
    public void Aggregate(object value)
    {
        var doubleValue = double.Parse(value.ToString());
        _currentValue = System.Math.Min(_currentValue, doubleValue);
    }

    public object CurrentValue => _currentValue;
}
