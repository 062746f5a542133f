using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in's own sequence helpers.
    public class SequenceExtensionsTests
    {
        [Fact]
        public void AllAdjacentPairs_compares_each_item_with_its_neighbour()
        {
            Assert.True(new[] { 1, 2, 3 }.AllAdjacentPairs((a, b) => a < b));
            Assert.False(new[] { 1, 3, 2 }.AllAdjacentPairs((a, b) => a < b));
        }
    }
}
