using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Contracts;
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

        [Fact]
        public async Task Popup_gives_each_geodatabase_and_folder_item_the_change_of_data_source()
        {
            string root = Directory.CreateTempSubdirectory("cds").FullName;
            try
            {
                var project = await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = root });
                project.AddItem(new GDBProjectItem(Path.Combine(root, "new.gdb")));
                project.AddItem(new FolderConnectionProjectItem(root));

                var menu = new ChangeDatasourceMenu();
                typeof(ChangeDatasourceMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null);

                // The menu's items as the host holds them (header, handler, arguments); a separator has no header.
                var items = ((IEnumerable)typeof(DynamicMenu).GetField("_items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu))
                    .Cast<ValueTuple<string, Delegate, object[]>>().Where(item => item.Item1 != null).ToList();
                Assert.Equal(new[] { Path.Combine(root, "new.gdb"), root, "Browse ..." }, items.Select(item => item.Item1));
                Assert.All(items, item => Assert.Equal("ChangeDatasource", item.Item2?.Method.Name));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
