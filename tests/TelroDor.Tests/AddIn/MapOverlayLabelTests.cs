using System.Reflection;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The show area overlay's label of a polygon in the unit chosen in the tool's settings (the overlay itself starts on the WPF
    // application's dispatcher and doesn't run here).
    public class MapOverlayLabelTests
    {
        private static string AreaLabel(Polygon polygon, DisplayAreaUnits units) =>
            (string)typeof(AreaLabelOverlay).GetMethod("GetLabel", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { polygon, null, units, 3 });

        [Fact]
        public void Area_label_converts_a_square_kilometre_into_the_unit_chosen()
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var square = PolygonBuilderEx.CreatePolygon(new[]
            {
                MapPointBuilderEx.CreateMapPoint(0, 0, sr), MapPointBuilderEx.CreateMapPoint(0, 1000, sr),
                MapPointBuilderEx.CreateMapPoint(1000, 1000, sr), MapPointBuilderEx.CreateMapPoint(1000, 0, sr),
            }, sr);

            Assert.Equal("100 ha", AreaLabel(square, DisplayAreaUnits.Hectares));
            Assert.Equal("0.386 mi²", AreaLabel(square, DisplayAreaUnits.SquareMiles));
        }
    }
}
