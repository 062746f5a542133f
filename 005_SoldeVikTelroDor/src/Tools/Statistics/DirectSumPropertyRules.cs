/*
 * Puts a single sum rule in the multi-rule container, so Apply and GetData act on that one rule,
 * named after the enum value's text or the given name.
 */
namespace SoldeVik.TelroDor.Tools.Statistics
{
    public sealed class DirectSumPropertyRules : MultiplePropertyRules
    {

        public DirectSumPropertyRules(StatisticsPropertyType property)
            : base(new StatisticsPropertyRule(property.ToString(), new SumAggregator()))
        {
        }

        public DirectSumPropertyRules(string propertyName)
            : base(new StatisticsPropertyRule(propertyName, new SumAggregator()))
        {
        }

    }
}
