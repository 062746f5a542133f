/*
 * Measures the time between BeginSetValue and EndSetValue with a stopwatch and stores the
 * resulting TimeSpan through SetValue.
 */
using System.Diagnostics;

namespace SoldeVik.TelroDor.Tools.Statistics;

public class ElapsedTimeStatisticsProperty : StatisticsProperty
{
    private readonly Stopwatch _stopwatch = new Stopwatch();

    public void BeginSetValue()
    {
        _stopwatch.Start();
    }
        
    public void EndSetValue()
    {
        _stopwatch.Stop();
        SetValue(_stopwatch.Elapsed);
        // Resetting makes each Begin/End pair start timing from zero.
        _stopwatch.Reset();
    }
        
    public override StatisticsProperty Clone()
    {
        var clone = new ElapsedTimeStatisticsProperty();
        CopyStatisticsPropertyFields(clone, this);
        return clone;
    }
}
