using System;
using System.Collections.Generic;
using System.Linq;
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

        // Export cuts a raster into 1024-pixel tiles row by row from the top; the last tiles stop at the raster's edges.
        [Fact]
        public void Raster_tile_runs_down_from_its_row_top_to_the_raster_edge()
        {
            RasterKmlExporter.PixelBounds bounds = new RasterKmlExporter.TileGrid(2000, 1500, 1024).GetTileBounds(1, 1);

            Assert.Equal((1024, 2000, 1024, 1500), (bounds.XMin, bounds.XMax, bounds.YMin, bounds.YMax));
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

        // LinearRing and FeatureRecord are also declared by 006 (another assembly): made through the add-in's assembly.
        private static dynamic New(string name) => Activator.CreateInstance(typeof(Polygon3).Assembly.GetType("SoldeVik.TelroDor.Internal." + name), true);

        private static dynamic Ring(params (double X, double Y)[] points)
        {
            dynamic ring = New("LinearRing");
            ring.Coordinates = new PointKmlConverter().ConvertPoints(points.Select(p => MapPointBuilderEx.CreateMapPoint(p.X, p.Y, SpatialReferences.WGS84)).ToList());
            return ring;
        }

        // Import turns a KML polygon into a polygon: its outer boundary less its inner boundaries.
        [Fact]
        public void Imported_polygon_keeps_its_holes()
        {
            var polygon = new Polygon3 { OuterBoundary = Ring((0, 0), (0, 10), (10, 10), (10, 0), (0, 0)) };
            polygon.InnerBoundaries.Add(Ring((2, 2), (4, 2), (4, 4), (2, 4), (2, 2)));

            Polygon result = GeometryConversion.CreatePolygonFromRings(new List<Polygon3> { polygon }, false);

            Assert.Equal(96, result.Area, 6);
        }

        // Import writes a placemark's name, description and time span (begin, end) and the geometry's extrude flag into the fields kept.
        [Fact]
        public void Imported_attributes_come_from_the_placemark_and_its_geometry()
        {
            var placemark = new KmlPlacemark { Name = "well", Description = "dry", Point = new KmlTimeSpan { Begin = "2020-01-01", End = "2021-01-01" } };
            dynamic record = New("FeatureRecord");
            record.Data = new Dictionary<KmlField, object> { { KmlField.Extrude, true } };
            var fields = new List<KmlFieldSpec> { KmlFieldSpec.NameField, KmlFieldSpec.DescriptionAttribute, KmlFieldSpec.ColorField, KmlFieldSpec.WidthField, KmlFieldSpec.LabelField };

            Dictionary<KmlFieldSpec, object> values = AttributeValueBuilder.BuildValueMap(placemark, record, fields);

            Assert.Equal(new object[] { "well", "dry", "2020-01-01", "2021-01-01", true }, fields.Select(f => values[f]).ToArray());
        }

        // Import writes a missing value as null into a field that takes null, and as the field's default into one that does not.
        [Fact]
        public void Imported_missing_value_is_null_or_the_default_of_a_field_that_takes_no_null()
        {
            Assert.Equal(DBNull.Value, FieldValueConverter.ConvertValue(new ArcGIS.Core.Data.Field("NOTE", ArcGIS.Core.Data.FieldType.String, length: 20), null));
            Assert.Equal(0, FieldValueConverter.ConvertValue(new ArcGIS.Core.Data.Field("WIDTH", ArcGIS.Core.Data.FieldType.Integer, isNullable: false, defaultValue: 0), null));
        }
    }
}
