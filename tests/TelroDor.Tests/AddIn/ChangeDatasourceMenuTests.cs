using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.ArcGISPro.Menus;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The change-data-source menu: behind its licence check (OnClick, ChangeDatasource), ChangeLayerDataSource hands each layer of the
    // selected data source, with the geodatabase path clicked, to the data source manager's change.
    public class ChangeDatasourceMenuTests
    {
        [Fact]
        public async Task Every_layer_of_the_selected_data_source_is_pointed_at_the_chosen_geodatabase()
        {
            string gdb = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory("cds").FullName, "new.gdb")).FullName;
            var layers = new[] { new FeatureLayer { Name = "roads" }, new FeatureLayer { Name = "rivers" } };
            foreach (var layer in layers)
                layer.SetDataConnection(new CIMStandardDataConnection { WorkspaceConnectionString = "DATABASE=/gone/old.gdb", WorkspaceFactory = WorkspaceFactory.FileGDB, Dataset = "roads", DatasetType = esriDatasetType.esriDTFeatureClass });

            var change = typeof(ChangeDatasourceMenu).GetMethod("ChangeLayerDataSource", BindingFlags.NonPublic | BindingFlags.Instance);
            await (Task)change.Invoke(new ChangeDatasourceMenu(), new object[] { new DataSourceMember(layers), Path.Combine(gdb, "roads") });

            foreach (var layer in layers)
                Assert.Equal(gdb, Assert.IsType<CIMStandardDataConnection>(layer.GetDataConnection()).WorkspaceConnectionString);
            Directory.Delete(Path.GetDirectoryName(gdb), true);
        }
    }
}
