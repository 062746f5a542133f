using System.Linq;
using SoldeVik.TelroDor.Tools.Statistics;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Usage statistics as the tools keep them: clicks counted on the component's pending set, committed for sending; after a failed
    // run the set is committed and carried on, without its clicks, for the next run, whose values are sent too.
    public class StatisticsTests
    {
        [Fact]
        public void ClicksCountedAndCommitted()
        {
            const string name = nameof(StatisticsTests);
            StatisticsManager.IncreaseValue(name, StatisticsPropertyType.Click);
            StatisticsManager.IncreaseValue(name, StatisticsPropertyType.Click);
            StatisticsManager.SetValue(name, StatisticsPropertyType.Open, true);
            StatisticsManager.CommitProperties(name, true, StatisticsPropertyType.Click);
            StatisticsManager.IncreaseValue(name, StatisticsPropertyType.Click);
            StatisticsManager.CommitProperties(name);

            var sets = StatisticsManager.GetCommittedProperties(name).ToList();
            Assert.Equal(2, sets.Count);
            Assert.Equal(2L, sets[0].GetProperty(StatisticsPropertyType.Click).Value);
            Assert.Equal(1L, sets[1].GetProperty(StatisticsPropertyType.Click).Value);
            Assert.Equal(true, sets[1].GetProperty(StatisticsPropertyType.Open).Value);
        }
    }
}
