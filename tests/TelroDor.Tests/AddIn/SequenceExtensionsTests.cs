using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in's own sequence, object and string helpers.
    public class SequenceExtensionsTests
    {
        [Fact]
        public void AllAdjacentPairs_compares_each_item_with_its_neighbour()
        {
            Assert.True(new[] { 1, 2, 3 }.AllAdjacentPairs((a, b) => a < b));
            Assert.False(new[] { 1, 3, 2 }.AllAdjacentPairs((a, b) => a < b));
        }

        // A base-typed instance takes the branch of the derived type it is, or the default branch when it is not.
        [Fact]
        public void ForType_takes_the_desired_branch_for_a_derived_instance()
        {
            object text = "well", number = 7;
            Assert.Equal("WELL", text.ForType<string, object, string>(s => s.ToUpperInvariant(), o => "other"));
            Assert.Equal("other", number.ForType<string, object, string>(s => s.ToUpperInvariant(), o => "other"));
        }

        // Each line of an indented text keeps its own line.
        [Fact]
        public void WithIndent_indents_each_line_and_keeps_the_line_breaks()
        {
            Assert.Equal("\ta\r\n\tb", StringExtensions2.WithIndent("a\nb"));
            Assert.Equal("\ta\r\n\tb", SoldeVik.Common.DEStringExtensions.WithIndent("a\nb"));
        }
    }
}
