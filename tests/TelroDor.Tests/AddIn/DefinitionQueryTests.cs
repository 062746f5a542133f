using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Desktop.Internal.Mapping.TOC;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.ArcGISPro.Menus;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Toggle definition queries: behind the licence check the Item calls the monitor, which switches the active queries of the
    // active map's layers and tables off (remembering them) and back on.
    [Collection("MapView.Active")]
    public class DefinitionQueryTests
    {
        [Fact]
        public async Task Toggle_switches_the_active_queries_off_and_back_on()
        {
            var layer = new FeatureLayer { Name = "roads" };
            layer.InsertDefinitionQuery(new DefinitionQuery("wide", "LANES > 2"));
            var table = new StandaloneTable { Name = "owners" };
            table.InsertDefinitionQuery(new DefinitionQuery("recent", "YEAR > 2000"));
            var map = new Map();
            map.Layers.Add(layer);
            map.Tables.Add(table);
            var view = new MapView(map);
            MapView.Active = view;
            var monitor = new DefinitionQueryMonitor();
            var updated = new TaskCompletionSource();
            monitor.StateChanged += (_, _) => updated.TrySetResult();
            ActiveMapViewChangedEvent.Publish(new ActiveMapViewChangedEventArgs(view, null));
            await updated.Task;
            Assert.True(monitor.IsActive && monitor.IsChecked);

            await monitor.Invoke();
            Assert.Null(layer.ActiveDefinitionQuery);
            Assert.Null(table.ActiveDefinitionQuery);
            Assert.False(monitor.IsChecked);

            await monitor.Invoke();
            Assert.Equal("wide", layer.ActiveDefinitionQuery.Name);
            Assert.Equal("recent", table.ActiveDefinitionQuery.Name);
        }

        [Fact]
        public async Task Menu_names_the_unnamed_queries_of_the_selected_layer_and_keeps_the_active_one()
        {
            var layer = new FeatureLayer { Name = "roads" };
            layer.InsertDefinitionQuery(new DefinitionQuery(null, "LANES > 2"), false);
            layer.InsertDefinitionQuery(new DefinitionQuery(null, "LANES = 1"), true);
            var map = new Map();
            map.Layers.Add(layer);
            MapView.Active = new MapView(map);
            MapView.Active.SelectLayers(new[] { layer });

            // The host pops the menu up (OnPopup) before it shows its items, whose images are pack URIs: the host's WPF registers
            // that scheme through PackUriHelper.
            _ = System.IO.Packaging.PackUriHelper.UriSchemePack;
            typeof(DefinitionQueryMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new DefinitionQueryMenu(), null);
            for (int i = 0; i < 400 && layer.DefinitionQueries.Any(q => q.Name == null); i++)
                await Task.Delay(50);

            Assert.Equal(new[] { "Query 1", "Query 2" }, layer.DefinitionQueries.Select(q => q.Name));
            Assert.Equal(("Query 2", "LANES = 1"), (layer.ActiveDefinitionQuery.Name, layer.ActiveDefinitionQuery.WhereClause));
        }

        [Fact]
        public async Task Contents_view_shows_an_expander_on_a_layer_with_queries_and_lists_them_under_it()
        {
            EmptyWpfTypes.Register(); // the expander's WPF Visibility, read here as its number (Visible: 0, Collapsed: 2)
            var layer = new FeatureLayer { Name = "roads" };
            layer.InsertDefinitionQuery(new DefinitionQuery("wide", "LANES > 2"));
            layer.InsertDefinitionQuery(new DefinitionQuery("narrow", "LANES = 1"), false);
            var map = new Map();
            map.Layers.Add(layer);
            var view = new DefinitionQueriesTocView(map);
            var node = new TOCLayerViewModel(layer, map, null);

            view.RefreshExpander(node);
            await view.LoadMapMemberChildren(node);

            Assert.Equal(0, System.Convert.ToInt32(typeof(TOCNode).GetProperty("Expandable").GetValue(node)));
            Assert.Equal(new[] { "wide", "narrow" }, node.Children.Select(child => ((DefinitionQuery)((MapMemberTOCNode)child).Item).Name));
        }
    }
}
