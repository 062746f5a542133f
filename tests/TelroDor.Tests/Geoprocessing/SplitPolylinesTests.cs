using SoldeVik.TelroDor.Geoprocessing.Tools.SplitPolylines;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class SplitPolylinesTests
    {
        // The script toolbox hands the splitter one polyline as JSON and takes back the pieces as JSON.
        [Fact]
        public void A_gap_between_parts_starts_a_new_piece()
        {
            var pieces = ChangeDirectionSegmentsSplitter.Process(
                "{\"paths\":[[[0,0],[1,0],[2,0]],[[5,5],[6,5]]],\"spatialReference\":{\"wkid\":3857}}", false);

            Assert.Equal(2, pieces.Length);
            Assert.Contains("[[5,5],[6,5]]", pieces[1]);
            // A gap wider than the XY tolerance splits in degrees too (the ends were compared within the Z tolerance, 0.001).
            Assert.Equal(2, ChangeDirectionSegmentsSplitter.Process(
                "{\"paths\":[[[0,0],[1,0]],[[1.0005,0],[2,0]]],\"spatialReference\":{\"wkid\":4326}}", false).Length);
        }

        // A straight run stays one piece and keeps each vertex once; a turn (also back along an axis) starts the next piece at the joining vertex.
        [Fact]
        public void A_turn_splits_and_no_vertex_repeats()
        {
            var pieces = ChangeDirectionSegmentsSplitter.Process(
                "{\"paths\":[[[0,0],[1,0],[2,0],[2,1]]],\"spatialReference\":{\"wkid\":3857}}", false);

            Assert.Equal(2, pieces.Length);
            Assert.Contains("[[0,0],[1,0],[2,0]]", pieces[0]);
            Assert.Contains("[[2,0],[2,1]]", pieces[1]);
            // A turn back along the same axis splits too (it kept the piece whole: only the segments' zero deltas were compared).
            Assert.Equal(2, ChangeDirectionSegmentsSplitter.Process("{\"paths\":[[[0,0],[2,0],[1,0]]],\"spatialReference\":{\"wkid\":3857}}", false).Length);
            // Asked to split only where the slope changes, a line whose heights differ within the Z tolerance stays whole at its
            // turn (the heights were compared within the XY tolerance: in degrees 0.1 mm of height split it).
            Assert.Single(ChangeDirectionSegmentsSplitter.Process(
                "{\"hasZ\":true,\"paths\":[[[0,0,0],[1,0,0.0001],[1,1,0.0002]]],\"spatialReference\":{\"wkid\":4326}}", true));
        }
    
        // PointLayerSplitter cuts a line at distances along it: inside a segment, and at a vertex the line already has
        // (the engine splits nothing there, so the piece ends where the next segment starts), also its start. Pieces come last first.
        [Fact]
        public void A_line_is_split_at_each_distance_also_on_a_vertex()
        {
            var pieces = PointLayerSplitter.Process("{\"paths\":[[[0,0],[5,0],[10,0]]]}", new[] { 3.0, 5.0 });

            Assert.Equal(new[]
            {
                "{\"paths\":[[[5,0],[10,0]]]}",
                "{\"paths\":[[[3,0],[5,0]]]}",
                "{\"paths\":[[[0,0],[3,0]]]}"
            }, pieces);
            // At distance 0 (the line's start) no piece comes before the split (the first piece was the whole line).
            Assert.Equal(new[] { "{\"paths\":[[[3,0],[5,0],[10,0]]]}", "{\"paths\":[[[0,0],[3,0]]]}" },
                PointLayerSplitter.Process("{\"paths\":[[[0,0],[5,0],[10,0]]]}", new[] { 0.0, 3.0 }));
            // In a line of two parts a split in the second part cuts there too (the part's own segment index was read over all
            // parts' segments: two pieces, the second part's first segment lost).
            var parts = PointLayerSplitter.Process("{\"paths\":[[[0,0],[10,0]],[[20,0],[30,0]]]}", new[] { 5.0, 15.0 });
            Assert.Equal(3, parts.Length);
            Assert.Equal("{\"paths\":[[[25,0],[30,0]]]}", parts[0]);
        }

        // An empty line gives no pieces.
        [Fact]
        public void An_empty_line_gives_no_pieces()
        {
            Assert.Null(PointLayerSplitter.Process("{\"paths\":[]}", new[] { 3.0 }));
        }
    }
}
