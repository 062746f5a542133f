using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.UI.Tools.ArcGISOnline;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The dock panes' commands as their panes and buttons call them (the panes' views are WPF and don't run here).
    [Collection("MapView.Active")]
    public class DockPaneTests
    {
        [Fact]
        public void A_tool_marked_favourite_in_the_tools_navigator_is_a_favourite_in_its_next_list()
        {
            var entry = new CommandMenuItemViewModel(new MakeAllEditableItem());

            entry.IsFavorite = true;
            Assert.True(new CommandMenuItemViewModel(new MakeAllEditableItem()).IsFavorite);

            entry.IsFavorite = false;
            Assert.False(new CommandMenuItemViewModel(new MakeAllEditableItem()).IsFavorite);
        }

        [Fact]
        public async Task Online_maps_command_is_enabled_once_a_map_view_is_active_and_tells_its_button()
        {
            await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = Path.GetTempPath() });
            MapView.Active = null;
            var item = new ArcGISOnlineItem();
            var changed = new List<string>();
            item.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            Assert.False(item.IsEnabled);

            var view = new MapView(new Map());
            MapView.Active = view;
            ActiveMapViewChangedEvent.Publish(new ActiveMapViewChangedEventArgs(view, null));

            Assert.True(item.IsEnabled);
            Assert.False(item.IsChecked);
            Assert.Equal(new[] { "IsEnabled", "IsChecked" }, changed.Distinct());
        }
    }
}
