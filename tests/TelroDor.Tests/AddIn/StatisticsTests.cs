using System.Linq;
using SoldeVik.TelroDor.Tools.Statistics;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Usage statistics as the commands keep them: clicks counted on the component's pending set, committed for sending;
    // the next click starts a new set.
    public class StatisticsTests
    {
        [Fact]
        public void ClicksCountedAndCommitted()
        {
            const string name = nameof(StatisticsTests);
            StatisticsManager.IncreaseValue(name, StatisticsPropertyType.Click);
            StatisticsManager.IncreaseValue(name, StatisticsPropertyType.Click);
            StatisticsManager.SetValue(name, StatisticsPropertyType.Open, true);
            StatisticsManager.CommitProperties(name);
            StatisticsManager.IncreaseValue(name, StatisticsPropertyType.Click);
            StatisticsManager.CommitProperties(name);

            var sets = StatisticsManager.GetCommittedProperties(name).ToList();
            Assert.Equal(2, sets.Count);
            Assert.Equal(2L, sets[0].GetProperty(StatisticsPropertyType.Click).Value);
            Assert.Equal(1L, sets[1].GetProperty(StatisticsPropertyType.Click).Value);
            Assert.Equal(true, sets[0].GetProperty(StatisticsPropertyType.Open).Value);
        }
    }
}
