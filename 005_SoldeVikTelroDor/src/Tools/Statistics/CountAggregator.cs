/*
 * Counts Aggregate calls, ignoring the value passed, so CurrentValue is a boxed int.
 */
namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class CountAggregator : IStatisticsValueAggregator
{
    private int _currentValue;

    public void Aggregate(object value)
    {
        _currentValue++;
    }
        
    public object CurrentValue => _currentValue;
}
