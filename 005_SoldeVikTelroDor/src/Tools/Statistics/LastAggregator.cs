/*
 * Keeps only the most recent value passed in, unchanged; before any call it reports
 * double.MinValue.
 */
namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class LastAggregator : IStatisticsValueAggregator
{
    private object _currentValue = double.MinValue;

    public object CurrentValue => _currentValue;

    public void Aggregate(object value)
    {
        _currentValue = value;
    }
}
