using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Data source manager: behind the licence check, Apply hands each changed layer and its new data source path to
    // ChangeMapMemberDataSourceAsync, which points the layer's data connection at the dataset there.
    public class DataSourceManagerTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("dsm").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private static FeatureLayer BrokenLayer()
        {
            var layer = new FeatureLayer { Name = "roads" };
            layer.SetDataConnection(new CIMStandardDataConnection
            {
                WorkspaceConnectionString = "DATABASE=/gone/old.gdb", WorkspaceFactory = WorkspaceFactory.FileGDB,
                Dataset = "roads", DatasetType = esriDatasetType.esriDTFeatureClass
            });
            return layer;
        }

        [Fact]
        public async Task Changing_the_data_source_points_the_layer_at_the_dataset_of_the_new_geodatabase()
        {
            string gdb = Directory.CreateDirectory(Path.Combine(_root, "new.gdb")).FullName;
            var layer = BrokenLayer();

            Assert.True(await new DataSourceManagerTool().ChangeMapMemberDataSourceAsync(layer, Path.Combine(gdb, "roads2"), null));

            var connection = Assert.IsType<CIMStandardDataConnection>(layer.GetDataConnection());
            Assert.Equal(("roads2", WorkspaceFactory.FileGDB, esriDatasetType.esriDTFeatureClass), (connection.Dataset, connection.WorkspaceFactory, connection.DatasetType));
            Assert.Equal(gdb, connection.WorkspaceConnectionString);
        }

        [Fact]
        public void A_dataset_in_a_feature_dataset_or_a_shapefile_folder_gets_the_connection_of_its_kind()
        {
            string gdb = Directory.CreateDirectory(Path.Combine(_root, "city.gdb")).FullName;
            var geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdb)));
            geodatabase.Add(new FeatureDataset(geodatabase, new FeatureDatasetDefinition("network")));
            string folder = Directory.CreateDirectory(Path.Combine(_root, "shapes")).FullName;
            var tool = new DataSourceManagerTool();
            var layer = BrokenLayer();

            Assert.True(tool.ChangeMapMemberDataSource(layer, Path.Combine(gdb, "network", "roads")));
            var inFeatureDataset = Assert.IsType<CIMFeatureDatasetDataConnection>(layer.GetDataConnection());
            Assert.Equal(("network", "roads", WorkspaceFactory.FileGDB), (inFeatureDataset.FeatureDataset, inFeatureDataset.Dataset, inFeatureDataset.WorkspaceFactory));

            Assert.True(tool.ChangeMapMemberDataSource(layer, Path.Combine(folder, "roads.shp")));
            var shapefile = Assert.IsType<CIMStandardDataConnection>(layer.GetDataConnection());
            Assert.Equal(("roads.shp", WorkspaceFactory.Shapefile), (shapefile.Dataset, shapefile.WorkspaceFactory));
        }

        [Fact]
        public async Task Moving_an_owner_qualified_enterprise_layer_to_a_file_geodatabase_finds_its_table_there()
        {
            string gdb = Directory.CreateDirectory(Path.Combine(_root, "local.gdb")).FullName;
            var geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdb)));
            geodatabase.Add(new FeatureClass(geodatabase, new FeatureClassDefinition("roads", new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) }, GeometryType.Polyline, SpatialReferences.WGS84)));
            var layer = new FeatureLayer { Name = "roads" };
            layer.SetDataConnection(new CIMStandardDataConnection
            {
                WorkspaceConnectionString = "DATABASE=" + Path.Combine(_root, "server.sde"), WorkspaceFactory = WorkspaceFactory.SDE,
                Dataset = "gis.roads", DatasetType = esriDatasetType.esriDTFeatureClass
            });

            Assert.True(await new DataSourceManagerTool().ChangeMapMemberWorkspace(layer, gdb, null));

            var connection = Assert.IsType<CIMStandardDataConnection>(layer.GetDataConnection());
            Assert.Equal(("roads", gdb), (connection.Dataset, connection.WorkspaceConnectionString));
        }

        [Fact]
        public void A_path_where_no_datastore_opens_leaves_the_layer_as_it_was()
        {
            var layer = BrokenLayer();
            var before = layer.GetDataConnection();

            Assert.False(new DataSourceManagerTool().ChangeMapMemberDataSource(layer, Path.Combine(_root, "nowhere", "roads")));
            Assert.Same(before, layer.GetDataConnection());
        }
    }
}
