/*
 * Sends each applied value to every rule in a fixed set and merges the rules' name–value pairs
 * into one read-only map.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    public class MultiplePropertyRules : IStatisticsPropertyRules
    {
        private readonly IEnumerable<StatisticsPropertyRule> _rules;

        public MultiplePropertyRules(params StatisticsPropertyRule[] rules)
        {
            // Only a null array is rejected; a call with no arguments gives no rules, and GetData
            // then returns an empty map.
            _rules = rules ?? throw new ArgumentNullException(nameof(rules));
        }

        public void Apply(object value)
        {
            foreach (var rule in _rules)
            {
                rule.Apply(value);
            }
        }

        public IReadOnlyDictionary<string, object> GetData()
        {
            // ToDictionary throws if two rules share a target name.
            return new ReadOnlyDictionary<string, object>(_rules.Select(r => r.GetData()).ToDictionary(d => d.Key, d => d.Value));
        }
    }
}
