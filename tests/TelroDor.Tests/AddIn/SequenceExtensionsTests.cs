using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in's own sequence, object, string, path and resource helpers.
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

        // The vertex keys of a layer are made distinct with the key comparer: a point within the tolerance of another is dropped.
        [Fact]
        public void Tolerance_key_comparer_drops_a_point_within_the_tolerance_of_another()
        {
            var keys = new[] { new PointKey2(1, new PolygonPoint(1, 1)), new PointKey2(2, new PolygonPoint(1.001, 1)) };
            Assert.Single(keys.Distinct(new ToleranceKeyComparer(0.01)));
        }

        [Fact]
        public void Unique_file_path_keeps_the_folder_and_numbers_a_taken_name()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                string path = Path.Combine(folder, "points.csv");
                Assert.Equal(path, PathUtilities.GetUniqueFilePath(path));
                File.WriteAllText(path, "");
                Assert.Equal(Path.Combine(folder, "points_(1).csv"), PathUtilities.GetUniqueFilePath(path));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Pack_uri_points_at_a_resource_of_the_assembly()
        {
            _ = System.IO.Packaging.PackUriHelper.UriSchemePack; // the host's WPF registers the pack scheme
            Assert.Equal("pack://application:,,,/SoldeVik.TelroDor;component/Resources/Table24.png",
                typeof(PathUtilities).Assembly.GetPackUri("Resources/Table24.png").OriginalString);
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
