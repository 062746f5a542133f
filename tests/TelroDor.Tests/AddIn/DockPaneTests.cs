using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Portal;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.UI.Tools.ArcGISOnline;
using SoldeVik.TelroDor.UI.Tools.GoTo;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The dock panes' commands as their panes and buttons call them (the panes' views are WPF and don't run here).
    // The tools navigator's and the online maps pane's favourites are files of the user's application data: put back after each test.
    [Collection("MapView.Active")]
    public class DockPaneTests : IDisposable
    {
        private readonly UserFile _toolFavourites = new UserFile(Path.Combine((string)typeof(SoldeVik.TelroDor.Tools.ToolsNavigator.FavoritesItems)
            .GetMethod("GetFolderPath", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null), SoldeVik.TelroDor.Internal.FavoritesStore.FileName));
        private readonly UserFile _mapFavourites = new UserFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SoldeVik", "TelroDor", "ArcGISOnlineFavorites.xml"));

        public void Dispose()
        {
            _toolFavourites.Dispose();
            _mapFavourites.Dispose();
        }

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
        public void A_Go_To_command_marked_favourite_leaves_the_other_Go_To_commands_as_they_were()
        {
            var first = new CommandMenuItemViewModel(new GoToBingMapsItem()); // the navigator keeps favourites by the command's ID

            first.IsFavorite = true;
            try
            {
                Assert.False(new CommandMenuItemViewModel(new GoToGoogleMapsItem()).IsFavorite);
            }
            finally
            {
                first.IsFavorite = false;
            }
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
    

        [Fact]
        public async Task Online_maps_pane_finds_the_portals_web_maps_and_lists_one_made_a_favourite()
        {
            await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = Path.GetTempPath() });
            MapView.Active = new MapView(new Map());
            var portal = ArcGISPortalManager.Current.AddPortal(new Uri("https://portal.invalid/"));
            portal.AddItem(new PortalItem { ID = "w1", Title = "River basins", ItemType = PortalItemType.WebMap });
            portal.AddItem(new PortalItem { ID = "w2", Title = "Roads", ItemType = PortalItemType.WebMap });
            ArcGISPortalManager.Current.SetActivePortal(portal);
            var model = new ArcGISOnlineViewModel(); // as the pane's CreateView makes it; its view lists Children, a WPF view of these items
            var items = (IList<BaseArcGISOnlineItemViewModel>)typeof(ArcGISOnlineViewModel)
                .GetField("_items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(model);

            await model.InitializeItems("river");
            var found = Assert.Single(items);
            Assert.Equal("River basins", found.Caption);

            found.IsFavorite = true;
            model.ItemsSource = ItemsSource.Favorites; // the list reloads, from the favourites
            for (int i = 0; i < 300 && (items.Count == 0 || model.IsLoading); i++)
                await Task.Delay(10);
            Assert.Contains(items, item => item.GetUnuqueID() == "w1" && item.Caption == "River basins");
            Assert.DoesNotContain(items, item => item.GetUnuqueID() == "w2");
            found.IsFavorite = false;
        }

        [Fact]
        public void Online_maps_favourites_file_is_started_when_none_is_written_yet()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "favourites.xml");
            try
            {
                FavoritesItems.LoadFromXml(file).Add(new FavoriteItem { Guid = "w1", Caption = "River basins" });

                Assert.Equal("River basins", FavoritesItems.LoadFromXml(file).Items.Single().Caption);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
