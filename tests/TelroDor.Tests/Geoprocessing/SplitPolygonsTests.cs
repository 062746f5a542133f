using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing.Tools.SplitPolygons;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class SplitPolygonsTests
    {
        private const string Square = "{\"rings\":[[[0,0],[0,4],[4,4],[4,0],[0,0]]]}";

        private static double[] Areas(string[] polygons) => polygons
            .Select(json => ((Polygon)GeometryEngine.Instance.ImportFromJSON(JsonImportFlags.JsonImportDefaults, json)).Area)
            .OrderBy(area => area).ToArray();

        // A line across a polygon cuts it into the faces on either side; a line that misses it leaves it whole.
        [Fact]
        public void A_crossing_line_cuts_the_polygon_and_a_missing_one_does_not()
        {
            Assert.Equal(new[] { 8.0, 8.0 }, Areas(SplitPolygons.Intersect(Square, "{\"paths\":[[[2,-1],[2,5]]]}")));
            Assert.Equal(new[] { 16.0 }, Areas(SplitPolygons.Intersect(Square, "{\"paths\":[[[8,-1],[8,5]]]}")));
        }

        // A polygon with a hole keeps the hole in the pieces it falls in; each part of a multipart polygon is cut on its own.
        [Fact]
        public void Holes_and_parts_are_kept()
        {
            Assert.Equal(new[] { 6.0, 9.0 }, Areas(SplitPolygons.Intersect(
                "{\"rings\":[[[0,0],[0,4],[4,4],[4,0],[0,0]],[[2,2],[3,2],[3,3],[2,3],[2,2]]]}", "{\"paths\":[[[1.5,-1],[1.5,5]]]}")));
            Assert.Equal(new[] { 8.0, 8.0, 16.0 }, Areas(SplitPolygons.Intersect(
                "{\"rings\":[[[0,0],[0,4],[4,4],[4,0],[0,0]],[[10,0],[10,4],[14,4],[14,0],[10,0]]]}", "{\"paths\":[[[2,-1],[2,5]]]}")));
        }
    }
}
