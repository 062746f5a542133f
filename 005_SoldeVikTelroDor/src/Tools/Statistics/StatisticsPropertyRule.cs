/*
 * Pairs an output name with a value aggregator: Apply passes each value to the aggregator, and
 * GetData reports the name with the aggregator's current value as it stands at the moment of the
 * call.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    public sealed class StatisticsPropertyRule
    {
        private readonly IStatisticsValueAggregator _valueAggregator;
        private readonly string _targetName;

        public StatisticsPropertyRule(string targetName, IStatisticsValueAggregator valueAggregator)
        {
            _targetName = targetName;
            _valueAggregator = valueAggregator;
        }

        public KeyValuePair<string, object> GetData()
        {
            return new KeyValuePair<string, object>(_targetName, _valueAggregator.CurrentValue);
        }

        public void Apply(object value)
        {
            _valueAggregator.Aggregate(value);
        }

    }
}
