extern alias gpx;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using gpx::SoldeVik.TelroDor.GPX;
using gpx::SoldeVik.TelroDor.Internal;
using gpx::SoldeVik.TelroDor.Plugin;
using Xunit;

namespace TelroDor.Tests.Gpx
{
    public class GpxPluginTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("gpx").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private Uri WriteGpx(string xml)
        {
            string path = Path.Combine(_root, Guid.NewGuid().ToString("N") + "%20.gpx"); // a name as browsers save files: the Uri's local path is the name as it is
            File.WriteAllText(path, xml);
            return new Uri(path);
        }

        // The element and attribute names of the part's GPX model are hidden strings, which stay hidden (they read as
        // empty): a standard GPX file opens with no feature table, and a feature element stops the read at its first hidden name.
        // A missing file is refused; OpenTable hands back no table before Open, nor for an empty or unknown name.
        [Fact]
        public void Host_opens_a_gpx_file_as_far_as_the_hidden_names_let_it_read()
        {
            var datasource = new GpxPluginDatasourceTemplate();
            Assert.Throws<FileNotFoundException>(() => datasource.Open(new Uri(Path.Combine(_root, "missing.gpx"))));
            Assert.Null(datasource.OpenTable("x.gpx_WayPoint"));
            datasource.Open(WriteGpx(
                "<gpx version=\"1.1\" creator=\"test\" xmlns=\"http://www.topografix.com/GPX/1/1\">" +
                "<wpt lat=\"46.5\" lon=\"6.6\"><name>A</name></wpt><wpt lat=\"46.6\" lon=\"6.7\"><name>B</name></wpt>" +
                "<rte><rtept lat=\"46.5\" lon=\"6.6\"/><rtept lat=\"46.6\" lon=\"6.7\"/></rte>" +
                "<trk><trkseg><trkpt lat=\"46.5\" lon=\"6.6\"/><trkpt lat=\"46.55\" lon=\"6.65\"/><trkpt lat=\"46.6\" lon=\"6.7\"/></trkseg></trk></gpx>"));
            Assert.Empty(datasource.GetTableNames());
            Assert.Null(datasource.OpenTable(""));
            Assert.Null(datasource.OpenTable("x.gpx_WayPoint"));

            Assert.Throws<ArgumentException>(() => new GpxPluginDatasourceTemplate().Open(WriteGpx("<gpx><waypoint lat=\"46.5\" lon=\"6.6\"/></gpx>")));
        }

        [Fact]
        public void A_table_of_waypoints_gives_its_fields_extent_and_rows_by_object_id_and_by_area()
        {
            var document = new GpxDocument();
            GpxWriteContext context = FeatureHelpers.CreateFeature(GpxFeatureType.WayPoint);
            foreach (var (id, lat, lon) in new[] { (1, 46.5, 6.6), (2, 46.6, 6.7) })
                document.AddFeature(new WaypointFeature(context) { Index = id, Latitude = lat, Longitude = lon, Name = "P" + id });
            var table = new GpxPluginTableTemplate(document, GpxFeatureType.WayPoint, "x.gpx_WayPoint");

            Assert.Equal(GeometryType.Point, table.GetShapeType());
            var fields = table.GetFields();
            Assert.Equal(new[] { FieldType.OID, FieldType.Geometry }, fields.Take(2).Select(f => f.FieldType));
            Assert.Equal(2 + context.BasicAttributes.Length + context.ExtendedAttributes.Length, fields.Count);
            Envelope extent = table.GetExtent();
            Assert.Equal((6.6, 6.7, 46.5, 46.6), (extent.XMin, extent.XMax, extent.YMin, extent.YMax));

            var cursor = table.Search(new QueryFilter { ObjectIDs = new long[] { 2 } });
            Assert.True(cursor.MoveNext());
            var row = cursor.GetCurrentRow().Values;
            var point = Assert.IsType<MapPoint>(row[1]);
            Assert.Equal((2L, 6.7, 46.6, "P2"), ((long)row[0], point.X, point.Y, row[2]));
            Assert.False(cursor.MoveNext());

            // The host's Contains keeps the features the filter geometry holds.
            var area = EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D { X = 6.55, Y = 46.45 }, new Coordinate3D { X = 6.65, Y = 46.55 });
            foreach (var relationship in new[] { SpatialRelationship.Intersects, SpatialRelationship.Contains })
            {
                cursor = table.Search(new SpatialQueryFilter { FilterGeometry = area, SpatialRelationship = relationship });
                Assert.True(cursor.MoveNext());
                Assert.Equal(1L, (long)cursor.GetCurrentRow().Values[0]);
                Assert.False(cursor.MoveNext());
            }
        }

        // A route point's and a track point's row holds a value for each field, in the fields' order: the name under the name field.
        [Fact]
        public void Route_and_track_point_rows_line_up_with_their_fields()
        {
            var document = new GpxDocument();
            var route = new RouteFeature(FeatureHelpers.CreateFeature(GpxFeatureType.Route)) { Index = 1 };
            route.Points.Add(new RoutePointFeature(FeatureHelpers.CreateFeature(GpxFeatureType.RoutePoint)) { Index = 1, Latitude = 46.5, Longitude = 6.6, Name = "R1" });
            document.AddFeature(route);
            var track = new TrackFeature(FeatureHelpers.CreateFeature(GpxFeatureType.Track)) { Index = 1 };
            track.Segments.Add(new TrackSegment());
            track.Segments[0].Points.Add(new TrackPointFeature(FeatureHelpers.CreateFeature(GpxFeatureType.TrackPoint)) { Index = 1, Latitude = 46.5, Longitude = 6.6, Name = "T1" });
            document.AddFeature(track);

            foreach (var (type, name) in new[] { (GpxFeatureType.RoutePoint, "R1"), (GpxFeatureType.TrackPoint, "T1") })
            {
                var table = new GpxPluginTableTemplate(document, type, "x.gpx_" + type);
                var fields = table.GetFields();
                var cursor = table.Search(new QueryFilter());
                Assert.True(cursor.MoveNext());
                var row = cursor.GetCurrentRow().Values;
                Assert.Equal(fields.Count, row.Count);
                Assert.Equal((FieldType.String, (object)name), (fields[2].FieldType, row[2]));
            }
        }

        // No file gives a feature table while the GPX names are hidden: the datasource is set as Open leaves it for a document with waypoints.
        [Fact]
        public void OpenTable_hands_the_host_the_table_of_each_listed_name()
        {
            var document = new GpxDocument();
            document.AddFeature(new WaypointFeature(FeatureHelpers.CreateFeature(GpxFeatureType.WayPoint)) { Index = 1, Latitude = 46.5, Longitude = 6.6, Name = "P1" });
            var datasource = new GpxPluginDatasourceTemplate();
            void Set(string field, object value) => typeof(GpxPluginDatasourceTemplate).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(datasource, value);
            Set("dataset", document);
            Set("featureTypeLookup", document.ListFeatureTypes().ToDictionary(type => $"x.gpx_{type}", type => type));
            Set("tables", datasource.GetTableNames().ToDictionary(name => name, name => (PluginTableTemplate)null));

            var table = datasource.OpenTable("x.gpx_WayPoint");
            Assert.Equal(("x.gpx_WayPoint", GeometryType.Point), (table.GetName(), table.GetShapeType()));
            Assert.Same(table, datasource.OpenTable("x.gpx_WayPoint"));
        }

        // A route point's extension positions are written as text in its row and parsed back (invariantly) on export.
        [Fact]
        public void An_extension_position_reads_back_from_its_text_in_a_culture_that_writes_decimal_commas()
        {
            using var culture = new CultureScope("nb-NO");
            var position = new LabelPosition();
            position.Parse(new LabelPosition { X = 6.65, Y = 46.55 }.ToString());
            Assert.Equal((6.65, 46.55), (position.X, position.Y));
        }

        [Theory]
        [InlineData(GpxFeatureType.Track, GeometryType.Polyline)]
        public void Feature_types_map_to_the_hosts_shape_types(GpxFeatureType featureType, GeometryType shape) =>
            Assert.Equal(shape, featureType.ToEsri());
    }
}
