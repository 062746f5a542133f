using SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class AttractFeaturesTests
    {
        // The tool over one baseline, (0,0)-(10,0), that attracts within a distance of 3.
        private static AttractFeatures Tool()
        {
            const string line = "{\"paths\":[[[0,0],[10,0]]]}";
            var tree = new QuadTreeBuilder();
            tree.AddQuadItems(line, 1);
            return new AttractFeatures(new AttractFeaturesProps
            {
                Tree = tree.CreateTree("{\"xmin\":-10,\"ymin\":-10,\"xmax\":20,\"ymax\":20}"),
                Expansion = 5,
                MaxDistance = 3,
                OidBaseLine = new[] { 1 },
                ShapeBaseLine = new[] { line }
            }, new NeverCanceled());
        }

        // A feature within the attraction distance of a line is moved onto it; one farther away stays where it is.
        [Fact]
        public void A_near_point_is_moved_onto_the_line_and_a_far_one_stays()
        {
            var tool = Tool();

            tool.CreateGeometry("{\"x\":5,\"y\":2}");
            Assert.Equal("{\"x\":5,\"y\":0}", tool.GetOutputGeometryJSON());

            tool.CreateGeometry("{\"x\":5,\"y\":8}");
            Assert.Equal("{\"x\":5,\"y\":8}", tool.GetOutputGeometryJSON());
        }

        // A multipoint moves as a whole by the offset that brings its nearest point onto the line.
        [Fact]
        public void A_multipoint_moves_by_its_nearest_point()
        {
            var tool = Tool();

            tool.CreateGeometry("{\"points\":[[2,1],[4,2]]}");

            Assert.Equal("{\"points\":[[2,0],[4,1]]}", tool.GetOutputGeometryJSON());
        }

        // A baseline too short for its node of the tree to be split is found by a search box that only meets that node
        // (the tree's search passed over such nodes, so the point stayed where it was).
        [Fact]
        public void A_short_baseline_at_the_edge_of_the_search_is_found()
        {
            const string line = "{\"paths\":[[[5,0],[5.05,0]]]}";
            var tree = new QuadTreeBuilder();
            tree.AddQuadItems(line, 1);
            var tool = new AttractFeatures(new AttractFeaturesProps
            {
                Tree = tree.CreateTree("{\"xmin\":-10,\"ymin\":-10,\"xmax\":20,\"ymax\":20}"),
                MaxDistance = 3,
                OidBaseLine = new[] { 1 },
                ShapeBaseLine = new[] { line }
            }, new NeverCanceled());

            tool.CreateGeometry("{\"x\":5.02,\"y\":2.99}");

            Assert.Equal("{\"x\":5.02,\"y\":0}", tool.GetOutputGeometryJSON());
        }

        // A line moves by its nearest part's offset, and a multipart line keeps its parts (they were joined into one path).
        [Fact]
        public void A_multipart_line_moves_part_by_part()
        {
            var tool = Tool();

            tool.CreateGeometry("{\"paths\":[[[2,1],[4,2]],[[6,3],[8,3]]]}");

            Assert.Equal("{\"paths\":[[[2,0],[4,1]],[[6,2],[8,2]]]}", tool.GetOutputGeometryJSON());
        }
    }
}
