using System.Xml.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The KML model and conversions the Export to KML and Import from KML workers stand on.
    public class KmlTests
    {
        // Export writes a point as longitude, latitude and altitude in meters (a fixed altitude replaces the z), exaggerated, then offset.
        [Fact]
        public void Exported_point_is_longitude_latitude_and_scaled_altitude()
        {
            var converter = new PointKmlConverter { LengthUnit = LinearUnit.Feet, ElevationScale = 2, ElevationOffset = 5 };
            MapPoint point = MapPointBuilderEx.CreateMapPoint(10.5, 59.9, 100, SpatialReferences.WGS84);

            var coordinate = converter.ConvertPoint(point);
            Assert.Equal((10.5, 59.9), (coordinate.X, coordinate.Y));
            Assert.Equal(100 * 0.3048 * 2 + 5, coordinate.Z, 9);

            converter.Altitude = 7;
            Assert.Equal(7 * 2 + 5, converter.ConvertPoint(point).Z, 9);
        }

        // Import reads a point's symbol from the style's icon style and a line's from its line style.
        [Fact]
        public void Style_keeps_its_icon_and_line_styles_apart()
        {
            var style = new Style();
            style.Parse(new XElement("Style",
                new XElement("IconStyle", new XElement("color", "ff0000ff")),
                new XElement("LineStyle", new XElement("color", "ff00ff00"))));

            Assert.Equal(255, style.IconStyle.Color.Red);
            Assert.Equal(255, style.LineStyle.Color.Green);
            Assert.Equal(0, style.LineStyle.Color.Red);
        }
    }
}
