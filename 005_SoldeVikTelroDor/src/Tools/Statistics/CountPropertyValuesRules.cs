/*
 * Groups incoming values of one property by their string form, optionally renamed through an alias
 * table, and feeds each group to its own sum rule named "property.alias", created the first time
 * that group appears. Values that map to the same alias share one rule, and GetData gathers every
 * group's name and current value into a read-only map.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    public sealed class CountPropertyValuesRules : IStatisticsPropertyRules
    {
        private readonly string _property;
        private readonly Dictionary<string, string> _valuesAliases;
        private readonly Dictionary<string, StatisticsPropertyRule> _rules = new Dictionary<string, StatisticsPropertyRule>();

        public CountPropertyValuesRules(string property, Dictionary<string, string> valuesAliases = null)
        {
            _property = property;
            _valuesAliases = valuesAliases;
        }

        public void Apply(object value)
        {
            StatisticsPropertyRule countValueRule;

            var realValue = value?.ToString();

            // A value missing from the alias table keeps its own text as the key; for example,
            // with aliases {"1": "On"}, value 1 goes to "On" and value 2 goes to "2".
            if (_valuesAliases is null || !_valuesAliases.TryGetValue(realValue, out string valueAlias))
            {
                valueAlias = realValue;
            }

            if (!_rules.TryGetValue(valueAlias, out countValueRule))
            {
                _rules[valueAlias] = countValueRule = new StatisticsPropertyRule($"{_property}.{valueAlias}", new SumAggregator());
            }

            // The aggregator receives the original object, not its text.
            countValueRule.Apply(value);
        }

        public IReadOnlyDictionary<string, object> GetData()
        {
            return new ReadOnlyDictionary<string, object>(_rules.Values.Select(r => r.GetData()).ToDictionary(d => d.Key, d => d.Value));
        }
    }
}
