using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.ArcGISPro.Menus;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The change-data-source menu: behind its licence check (OnClick, ChangeDatasource), ChangeLayerDataSource hands each layer of the
    // selected data source, with the geodatabase path clicked (a project geodatabase item's path), to the data source manager's change
    // of workspace, which keeps each layer's dataset name.
    public class ChangeDatasourceMenuTests
    {
        [Fact]
        public async Task Every_layer_of_the_selected_data_source_is_pointed_at_the_chosen_geodatabase()
        {
            string gdb = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory("cds").FullName, "new.gdb")).FullName;
            try
            {
                var geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdb)));
                var layers = new[] { new FeatureLayer { Name = "roads" }, new FeatureLayer { Name = "rivers" } };
                foreach (var layer in layers)
                {
                    geodatabase.Add(new FeatureClass(geodatabase, new FeatureClassDefinition(layer.Name, new[] { new Field("OBJECTID", FieldType.OID) }, GeometryType.Polyline, null)));
                    layer.SetDataConnection(new CIMStandardDataConnection { WorkspaceConnectionString = "DATABASE=/gone/old.gdb", WorkspaceFactory = WorkspaceFactory.FileGDB, Dataset = layer.Name, DatasetType = esriDatasetType.esriDTFeatureClass });
                }

                var change = typeof(ChangeDatasourceMenu).GetMethod("ChangeLayerDataSource", BindingFlags.NonPublic | BindingFlags.Instance);
                await (Task)change.Invoke(new ChangeDatasourceMenu(), new object[] { new DataSourceMember(layers), gdb });

                foreach (var layer in layers)
                {
                    var connection = Assert.IsType<CIMStandardDataConnection>(layer.GetDataConnection());
                    Assert.Equal((gdb, layer.Name, WorkspaceFactory.FileGDB), (connection.WorkspaceConnectionString, connection.Dataset, connection.WorkspaceFactory));
                }
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(gdb), true);
            }
        }
    }
}
