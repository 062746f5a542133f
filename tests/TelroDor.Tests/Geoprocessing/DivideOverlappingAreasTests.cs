using System.Linq;
using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.DivideOverlappingAreas;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class DivideOverlappingAreasTests
    {
        // The script toolbox hands over the polygons as JSON with their object ids, runs Process, then reads the pieces.
        [Fact]
        public void The_overlap_of_two_squares_is_shared_between_them()
        {
            var tool = new DivideOverlappingAreas(new DivideOverlappingAreasProps
            {
                Extent = "{\"xmin\":0,\"ymin\":0,\"xmax\":6,\"ymax\":4,\"spatialReference\":{\"wkid\":3857}}"
            }, new NeverCanceled());
            tool.GetFeature("{\"rings\":[[[0,0],[0,4],[4,4],[4,0],[0,0]]],\"spatialReference\":{\"wkid\":3857}}", 1);
            tool.GetFeature("{\"rings\":[[[2,0],[2,4],[6,4],[6,0],[2,0]]],\"spatialReference\":{\"wkid\":3857}}", 2);
            tool.Process();

            var pieces = tool.GetResultGeometries().Select(w => new WKBReader().Read(w)).ToList();
            // The overlap (2..4) is shared out down its middle: each square keeps an area of 3 by 4.
            Assert.Null(tool.Error);
            Assert.Equal(2, pieces.Count);
            Assert.All(pieces, p => Assert.Equal(12.0, p.Area, 6));
        }

        // A polygon lying wholly inside another keeps its area, cut out of the other; covered polygons keep theirs smallest first,
        // so of three nested ones read outer first the innermost is not lost; of identical polygons the first read keeps it.
        [Fact]
        public void A_polygon_wholly_covered_by_others_keeps_what_it_covers()
        {
            var areas = DivideSquares(6, (1, 0, 0, 6), (2, 2, 2, 2));
            Assert.Equal(new[] { 1L, 2L }, areas.Select(p => p.oid));
            Assert.Equal(32.0, areas[0].area, 6);
            Assert.Equal(4.0, areas[1].area, 6);

            var kept = DivideSquares(4, (5, 0, 0, 4), (6, 0, 0, 4));
            Assert.Equal(5L, Assert.Single(kept).oid);
            Assert.Equal(16.0, kept[0].area, 6);

            var rings = DivideSquares(10, (1, 0, 0, 10), (2, 2, 2, 6), (3, 4, 4, 2));
            Assert.Equal(new[] { 1L, 2L, 3L }, rings.Select(p => p.oid));
            Assert.Equal(new[] { 64.0, 32.0, 4.0 }, rings.Select(p => System.Math.Round(p.area, 6)));
        }

        // The tool run over squares (oid, lower left corner, side), in their order, within the extent 0..size: each piece's oid and area, by oid.
        private static (long oid, double area)[] DivideSquares(int size, params (long oid, int x, int y, int side)[] squares)
        {
            var tool = new DivideOverlappingAreas(new DivideOverlappingAreasProps
            {
                Extent = $"{{\"xmin\":0,\"ymin\":0,\"xmax\":{size},\"ymax\":{size},\"spatialReference\":{{\"wkid\":3857}}}}"
            }, new NeverCanceled());
            foreach (var (oid, x, y, side) in squares)
                tool.GetFeature($"{{\"rings\":[[[{x},{y}],[{x},{y + side}],[{x + side},{y + side}],[{x + side},{y}],[{x},{y}]]],\"spatialReference\":{{\"wkid\":3857}}}}", oid);
            tool.Process();
            return tool.GetResultGeometries().Select(w => (oid: tool.GetOid(), area: new WKBReader().Read(w).Area)).OrderBy(p => p.oid).ToArray();
        }

        // No polygons give no piece and no error; a cancelled run keeps no piece and says it failed.
        [Fact]
        public void A_cancelled_run_keeps_no_piece_and_reports_an_error()
        {
            const string extent = "{\"xmin\":0,\"ymin\":0,\"xmax\":4,\"ymax\":4}";
            var empty = new DivideOverlappingAreas(new DivideOverlappingAreasProps { Extent = extent }, new NeverCanceled());
            empty.Process();
            Assert.Null(empty.Error);
            Assert.Empty(empty.GetResultGeometries());

            var tool = new DivideOverlappingAreas(new DivideOverlappingAreasProps { Extent = extent }, new AlwaysCanceled());
            tool.GetFeature("{\"rings\":[[[0,0],[0,4],[4,4],[4,0],[0,0]]]}", 1);
            tool.Process();
            Assert.NotNull(tool.Error);
            Assert.Empty(tool.GetResultGeometries());
        }
    }
}
