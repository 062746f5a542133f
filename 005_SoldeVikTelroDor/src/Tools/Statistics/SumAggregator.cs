/*
 * Adds each value's text, parsed as a double, to a running total that starts at zero.
 */
namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class SumAggregator : IStatisticsValueAggregator
{
    private double _currentValue;

    public void Aggregate(object value)
    {
        var doubleValue = double.Parse(value.ToString());
        _currentValue += doubleValue;
    }
        
    public object CurrentValue => _currentValue;
}
