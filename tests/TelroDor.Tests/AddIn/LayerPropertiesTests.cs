using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The layer-property commands (make all / only the selected layers editable or selectable). Their Items check the licence,
    // then call these watchers on the active map view, which the tests set.
    [Collection("MapView.Active")]
    public class LayerPropertiesTests
    {
        private static (FeatureLayer Selected, FeatureLayer Other, StandaloneTable Table) ActiveMapWithOneSelectedLayer()
        {
            var map = new Map();
            var selected = new FeatureLayer { Name = "roads" };
            var other = new FeatureLayer { Name = "rivers" };
            var table = new StandaloneTable { Name = "owners" };
            map.Layers.Add(selected);
            map.Layers.Add(other);
            map.Tables.Add(table);
            var view = new MapView(map);
            view.SelectLayers(new Layer[] { selected });
            MapView.Active = view;
            return (selected, other, table);
        }

        [Fact]
        public async Task Only_the_selected_layer_becomes_editable_then_every_layer_and_table_on_make_all()
        {
            var (selected, other, table) = ActiveMapWithOneSelectedLayer();
            selected.SetEditable(false);
            table.SetEditable(true);

            await new MapViewStateWatcher().ExecuteAsync();
            Assert.True(selected.IsEditable);
            Assert.False(other.IsEditable);
            Assert.False(table.IsEditable);

            await new LayerStateWatcher().ExecuteAsync();
            Assert.True(other.IsEditable && table.IsEditable && selected.IsEditable);
        }

        [Fact]
        public async Task Without_a_licence_make_all_editable_leaves_every_layer_and_table_as_it_was()
        {
            // The Item's Execute as its button's click calls it (BaseCommandItem): refused before the watcher is reached.
            var (selected, other, table) = ActiveMapWithOneSelectedLayer();
            selected.SetEditable(false);
            other.SetEditable(false);
            table.SetEditable(false);

            await new MakeAllEditableItem().Execute();
            Assert.False(selected.IsEditable || other.IsEditable || table.IsEditable);
        }

        [Fact]
        public async Task Only_the_selected_commands_are_enabled_once_a_layer_is_selected_in_the_contents()
        {
            var (selected, _, _) = ActiveMapWithOneSelectedLayer();
            MapView.Active.SelectLayers(Array.Empty<Layer>());
            var editable = new MakeSelectionEditableItem();
            var selectable = new MakeSelectionSelectableItem();
            var enabled = new TaskCompletionSource();
            editable.PropertyChanged += (_, _) => { if (editable.IsEnabled && selectable.IsEnabled) enabled.TrySetResult(); };
            selectable.PropertyChanged += (_, _) => { if (editable.IsEnabled && selectable.IsEnabled) enabled.TrySetResult(); };

            MapView.Active.SelectLayers(new Layer[] { selected });
            TOCSelectionChangedEvent.Publish(new MapViewEventArgs(MapView.Active)); // the host, as the contents' selection changes

            Assert.Same(enabled.Task, await Task.WhenAny(enabled.Task, Task.Delay(30000)));
        }

        [Fact]
        public async Task Only_the_selected_layer_becomes_selectable_then_every_layer_on_make_all()
        {
            var (selected, other, _) = ActiveMapWithOneSelectedLayer();
            selected.SetSelectable(false);

            var onlySelected = new MapViewTracker2();
            await onlySelected.RefreshAsync();
            Assert.True(selected.IsSelectable);
            Assert.False(other.IsSelectable);

            await new LayerEventTracker().RefreshAsync();
            Assert.True(other.IsSelectable);
        }
    }
}
