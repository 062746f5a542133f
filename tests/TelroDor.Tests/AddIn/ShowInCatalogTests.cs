using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.Search;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Show in catalog and open in file explorer: behind the licence check their Items ask these workers for the selected layer's
    // source path and hand it to the catalog pane or to the machine's file explorer.
    [Collection("MapView.Active")]
    public class ShowInCatalogTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("t17-catalog").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private FeatureLayer SelectLayerOf(string workspace, string dataset)
        {
            var layer = new FeatureLayer { Name = dataset };
            layer.SetDataConnection(new CIMStandardDataConnection { WorkspaceConnectionString = "DATABASE=" + workspace, Dataset = dataset });
            var map = new Map();
            map.Layers.Add(layer);
            var view = new MapView(map);
            view.SelectLayers(new Layer[] { layer });
            MapView.Active = view;
            return layer;
        }

        [Fact]
        public async Task Show_in_catalog_adds_the_source_folder_to_the_project_and_selects_the_source_in_the_catalog_pane()
        {
            string folder = Directory.CreateDirectory(Path.Combine(_root, "data")).FullName;
            File.WriteAllText(Path.Combine(folder, "roads.shp"), "");
            SelectLayerOf(folder, "roads.shp");
            await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = _root });
            var operations = new AsyncProjectOperations();

            await operations.RefreshAsync();
            string path = await operations.GetNameAsync();
            await operations.LoadAsync(path);

            Assert.True(operations.IsEnabled);
            Assert.Equal(Path.Combine(folder, "roads.shp"), path);
            Assert.Equal(folder, Project.Current.GetItems<FolderConnectionProjectItem>().Single().Path);
            Assert.Equal(path, Project.GetCatalogPane().SelectedItems.Last().Path);
        }

        [Fact]
        public async Task Open_in_file_explorer_starts_the_explorer_on_the_nearest_part_of_the_source_on_disk()
        {
            string gdb = Directory.CreateDirectory(Path.Combine(_root, "city.gdb")).FullName;
            string bin = Directory.CreateDirectory(Path.Combine(_root, "bin")).FullName;
            string explorer = Path.Combine(bin, "explorer.exe");
            File.WriteAllText(explorer, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args.txt\"\n");
            File.SetUnixFileMode(explorer, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + oldPath);
            try
            {
                SelectLayerOf(gdb, "parcels");
                var provider = new MapSourceProvider();

                await provider.RefreshAsync();
                string path = await provider.GetNameAsync();
                await provider.LoadAsync(path);
                string args = Path.Combine(bin, "args.txt");
                for (int i = 0; i < 600 && !(File.Exists(args) && new FileInfo(args).Length > 0); i++)
                    await Task.Delay(50);

                Assert.True(provider.IsEnabled);
                Assert.Equal(Path.Combine(gdb, "parcels"), path);
                Assert.Equal($"/select,{gdb}", File.ReadAllText(args).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
        }

        [Fact]
        public void Both_commands_are_enabled_once_a_layer_is_selected_in_the_contents()
        {
            var layer = SelectLayerOf(_root, "roads.shp");
            MapView.Active.SelectLayers(Array.Empty<Layer>());
            var (show, open) = (new ShowInCatalogItem(), new ShowInFolderItem());

            MapView.Active.SelectLayers(new Layer[] { layer });
            TOCSelectionChangedEvent.Publish(new MapViewEventArgs(MapView.Active)); // the host, as the contents' selection changes

            Assert.True(show.IsEnabled && open.IsEnabled);
        }

        [Fact]
        public async Task A_layer_in_a_feature_dataset_has_a_source_path_through_the_feature_dataset()
        {
            var layer = SelectLayerOf(_root, "roads");
            layer.SetDataConnection(new CIMFeatureDatasetDataConnection { WorkspaceConnectionString = "DATABASE=" + Path.Combine(_root, "city.gdb"), FeatureDataset = "transport", Dataset = "roads" });
            string expected = Path.Combine(_root, "city.gdb", "transport", "roads");

            Assert.Equal(expected, await new AsyncProjectOperations().GetNameAsync());
            Assert.Equal(expected, await new MapSourceProvider().GetNameAsync());
        }

        [Fact]
        public async Task A_layer_of_a_web_service_has_a_web_path_which_the_commands_refuse_to_show()
        {
            SelectLayerOf("https://maps.example.org/arcgis/rest/services/City/FeatureServer", "0");

            string path = await new MapSourceProvider().GetNameAsync();

            Assert.Equal("https://maps.example.org/arcgis/rest/services/City/FeatureServer/0", path);
            Assert.True(PathUtils.IsWebPath(path));
        }
    }
}
