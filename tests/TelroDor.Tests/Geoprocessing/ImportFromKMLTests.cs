using System;
using System.IO;
using System.Linq;
using System.Xml;
using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class ImportFromKMLTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("kml").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private KmlImporter Importer(string kml, string extent = null)
        {
            string path = Path.Combine(_root, Path.GetRandomFileName() + ".kml");
            File.WriteAllText(path, kml);
            return new ImportFromKML().GetImporter(new KmlImporterParameters
            {
                FilePath = path, OutputStorage = new GPWorkspaceInfo("", ""), OutputDatasetName = "wells",
                Fields = new FixedAttribute[0], KeepAttributes = true, Extent = extent
            });
        }

        // The placemarks of a document's folder become one layer per geometry type, each feature with its shape and name.
        [Fact]
        public void A_folder_of_placemarks_gives_a_layer_per_geometry_type()
        {
            KmlImporter importer = Importer("<Document><name>Doc</name><Folder><name>F1</name>"
                + "<Placemark><name>P1</name><Point><coordinates>10,20</coordinates></Point></Placemark>"
                + "<Placemark><name>L1</name><LineString><coordinates>0,0 1,1 2,0</coordinates></LineString></Placemark>"
                + "<Placemark><name>A1</name><Polygon><outerBoundaryIs><LinearRing><coordinates>0,0 0,1 1,1 1,0 0,0</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark>"
                + "</Folder></Document>");

            Assert.Equal(3, importer.GetFeatureCount());
            var layers = importer.Import().Data.Layers;
            Assert.Equal(new[] { "POINT", "POLYLINE", "POLYGON" }, layers.Select(l => l.GeometryType.ToUpperInvariant()));
            Feature point = layers[0].Features.Single();
            Assert.Equal("POINT (10 20)", new WKBReader().Read(point.WKB).ToString());
            Assert.Equal("P1", point.Attributes[System.Array.FindIndex(layers[0].Fields, f => f.Name == "Name")]);
            Assert.Equal(1.0, new WKBReader().Read(layers[2].Features.Single().WKB).Area, 6);
        }

        // A track of a multi geometry that lies outside the extent is left out; the placemark's point inside is still imported.
        [Fact]
        public void A_multi_geometry_track_outside_the_extent_is_left_out()
        {
            KmlImporter importer = Importer("<Document><name>Doc</name>"
                + "<Placemark><name>M1</name><MultiGeometry><Point><coordinates>10,20</coordinates></Point>"
                + "<Track><when>2020-01-01T00:00:00Z</when><when>2020-01-01T00:01:00Z</when><coord>50 50 0</coord><coord>51 51 0</coord></Track></MultiGeometry></Placemark>"
                + "</Document>", "{\"xmin\":0,\"ymin\":0,\"xmax\":30,\"ymax\":30}");

            Layer layer = importer.Import().Data.Layers.Single();
            Assert.Equal("POINT (10 20)", new WKBReader().Read(layer.Features.Single().WKB).ToString());
        }

        // A file that isn't XML is refused when the importer reads it; a missing file is named by the validation.
        [Fact]
        public void An_invalid_or_missing_file_is_refused()
        {
            Assert.Throws<XmlException>(() => Importer("not a KML file"));
            Assert.NotNull(new ImportFromKML().ValidateKML(Path.Combine(_root, "missing.kml")));
        }

        // A document without placemarks gives no feature and no layer.
        [Fact]
        public void A_document_without_placemarks_gives_no_layer()
        {
            KmlImporter importer = Importer("<Document><name>Doc</name><Folder><name>F1</name></Folder></Document>");

            Assert.Equal(0, importer.GetFeatureCount());
            Assert.Empty(importer.Import().Data.Layers);
        }
    }
}
