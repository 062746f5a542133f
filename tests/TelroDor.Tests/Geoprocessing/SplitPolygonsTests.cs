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
    }
}
