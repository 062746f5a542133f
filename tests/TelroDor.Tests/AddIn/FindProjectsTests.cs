using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.History;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.FindProjects;
using SoldeVik.TelroDor.UI.Tools.FindProjects;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Tools;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Find projects opened from the map (its map context button): behind the licence check the Item makes the tool start from the
    // active map, and the window's view model lists the map's datasets, each checked to be searched for; a dataset unchecked or
    // removed in the list is no longer searched for.
    [Collection("MapView.Active")]
    public class FindProjectsTests
    {
        [Fact]
        public async Task Opened_from_the_map_the_datasets_searched_for_are_the_map_s_and_follow_the_list()
        {
            string gdb = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gdb");
            Directory.CreateDirectory(gdb);
            try
            {
                MapView.Active = new MapView(MapOfTwoLayers(gdb));

                var tool = new FindProjectsTool { InitializeFrom = ExtentSource2.FromMap };
                var viewModel = new FindProjectsViewModel(tool);
                await viewModel.Initialize();

                var rows = viewModel.Datasets.DataSources;
                Assert.Equal(new[] { Path.Combine(gdb, "parcels"), Path.Combine(gdb, "roads") }, rows.Select(row => row.DataSourcePath));
                Assert.All(rows, row => Assert.True(row.IsSelected));

                rows[0].IsSelected = false;
                Assert.Equal(new[] { Path.Combine(gdb, "roads") }, tool.Datasets.Items.Select(source => source.Identifier));
                viewModel.Datasets.RemoveCommand.Execute(rows[1]);
                Assert.Empty(tool.Datasets.Items);
                Assert.Single(tool.Datasets.ReadOnlyItems);
                Assert.False(viewModel.Datasets.Completed);
            }
            finally
            {
                MapView.Active = null;
                Directory.Delete(gdb, true);
            }
        }

        // A dataset's path edited in the list replaces that dataset among those searched for.
        [Fact]
        public async Task A_path_edited_in_the_list_replaces_its_dataset()
        {
            string gdb = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gdb");
            Directory.CreateDirectory(gdb);
            try
            {
                MapView.Active = new MapView(MapOfTwoLayers(gdb));
                var tool = new FindProjectsTool { InitializeFrom = ExtentSource2.FromMap };
                var viewModel = new FindProjectsViewModel(tool);
                await viewModel.Initialize();

                viewModel.Datasets.DataSources[0].DataSourcePath = Path.Combine(gdb, "lakes");
                Assert.Equal(new[] { Path.Combine(gdb, "lakes"), Path.Combine(gdb, "roads") }, tool.Datasets.ReadOnlyItems.Select(source => source.Identifier));
                Assert.Equal(new[] { Path.Combine(gdb, "lakes"), Path.Combine(gdb, "roads") }, tool.Datasets.Items.Select(source => source.Identifier));
            }
            finally
            {
                MapView.Active = null;
                Directory.Delete(gdb, true);
            }
        }

        // A map of two layers, parcels and roads, over feature classes of the geodatabase in that folder.
        private static Map MapOfTwoLayers(string gdb)
        {
            var geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdb)));
            var map = new Map();
            foreach (var name in new[] { "parcels", "roads" })
            {
                var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
                var featureClass = new FeatureClass(geodatabase, new FeatureClassDefinition(name, fields, GeometryType.Polygon, SpatialReferences.WGS84));
                geodatabase.Add(featureClass);
                map.Layers.Add(new FeatureLayer(featureClass) { Name = name });
            }
            return map;
        }

        // Opened from the tools, the window's datasets list shows the active map's layers (those of a group layer among them, as the
        // tool reads the map); a layer checked there joins the datasets.
        [Fact]
        public async Task The_map_s_layers_are_listed_and_a_layer_checked_there_joins_the_datasets()
        {
            string gdb = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gdb");
            Directory.CreateDirectory(gdb);
            try
            {
                var map = MapOfTwoLayers(gdb);
                var roads = (FeatureLayer)map.Layers[1];
                map.Layers.Remove(roads);
                LayerFactory.Instance.CreateLayer<FeatureLayer>(new FeatureLayerCreationParams(roads.GetFeatureClass()), LayerFactory.Instance.CreateGroupLayer(map, 1, "streets"));
                MapView.Active = new MapView(map);

                EmptyWpfTypes.Register(); // the map content list's default view (WPF)
                var viewModel = new FindProjectsViewModel(new FindProjectsTool());
                await viewModel.Initialize();
                var datasets = viewModel.Datasets;
                Assert.Empty(datasets.DataSources);

                var list = datasets.MapContent.Children;
                _ = list.Value; // as the list's view reads it, until its value is provided
                for (int wait = 0; wait < 200 && !list.IsValueProvided; wait++)
                {
                    await Task.Delay(10);
                }
                var elements = list.Value;
                Assert.Equal(new[] { "parcels", "roads" }, elements.Select(element => element.DisplayName));

                elements[1].IsSelected = true;
                datasets.InMapContent = true;
                for (int wait = 0; wait < 200 && datasets.DataSources.Count == 0; wait++)
                {
                    await Task.Delay(10);
                }
                Assert.Equal(Path.Combine(gdb, "roads"), Assert.Single(datasets.DataSources).DataSourcePath);
            }
            finally
            {
                MapView.Active = null;
                Directory.Delete(gdb, true);
            }
        }

        // A search is saved to the tools' history with its tool and (no) parameters, as every tool's run is, so the tools navigator
        // can list its recent tools afterwards. The history (a file under the user's application data) is put back as it was.
        [Fact]
        public async Task A_search_is_listed_with_its_tool_among_the_tools_navigator_s_recent_tools()
        {
            const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            using var history = new UserFile(Path.Combine((string)typeof(ToolsHistory).GetMethod("GetFolderPath", hidden).Invoke(null, null), (string)typeof(ToolsHistory).GetField("FileName", hidden).GetValue(null)));
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var tool = new FindProjectsTool();
                await tool.Initialize();
                foreach (var source in tool.Folders.ReadOnlyItems.ToArray())
                {
                    tool.Folders.Remove(source);
                }
                await tool.Folders.AddPathsAsync(folder);

                tool.Search(); // what the window's search command runs
                for (int wait = 0; wait < 200 && StatisticsManager.GetCommittedProperties(tool.Name) is not { Count: > 0 }; wait++)
                {
                    await Task.Delay(50);
                }

                // as SoldeVikToolsModel.GetHistory reads each saved run (its lookup of the command items loads WPF, absent here)
                var recent = new HistoryCommandItem(ToolsHistory.LoadFromXml().Items.First(run => run.Id == tool.Name), null);
                Assert.Equal((tool.Name, tool.Name), (recent.ID, recent.Name));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
