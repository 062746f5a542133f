using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The total catalog pane's view model as the pane builds it: its left panel shows the project's home folder, its right
    // panel the project's geodatabase; a panel lists its folder (".." first) and renames an item on disk, which it tells the catalog.
    [Collection("MapView.Active")]
    public class TotalCatalogTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("catalog").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private static TotalCatalogViewModel CreateViewModel()
        {
            EmptyWpfTypes.Register();
            var handler = (ILongOperationHandler)Activator.CreateInstance(
                typeof(TotalCatalogViewModel).Assembly.GetType("SoldeVik.TelroDor.Internal.LongOperationHandler"), true);
            return new TotalCatalogViewModel(new TotalCatalog(), handler);
        }

        [Fact]
        public async Task The_left_panel_lists_the_project_home_folder_and_renames_a_file_keeping_its_extension_telling_the_catalog()
        {
            var project = await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = _root, CreateNewProjectFolder = true });
            Directory.CreateDirectory(Path.Combine(project.HomeFolderPath, "maps"));
            File.WriteAllText(Path.Combine(project.HomeFolderPath, "roads.shp"), "");
            var viewModel = CreateViewModel();

            var items = await viewModel.LeftPanel.LoadAsync();

            Assert.Same(viewModel.LeftPanel, viewModel.SelectedPanel);
            Assert.Equal(project.HomeFolderPath, viewModel.LeftPanel.Path);
            Assert.Equal(project.DefaultGeodatabasePath, viewModel.RightPanel.Path);
            Assert.Equal(new[] { "..", "maps", "roads" }, items.Select(x => x.DisplayName));
            Assert.Equal(_root, items[0].Path);
            Assert.True(items[1].Item.IsContainer);
            Assert.Equal("shp", items[2].Extension);

            var renamed = new TaskCompletionSource<ItemRenamedEventArgs>();
            viewModel.LeftPanel.ItemRenamed += (_, e) => renamed.TrySetResult(e);
            items[2].Name = "streets";
            var args = await renamed.Task.WaitAsync(TimeSpan.FromSeconds(5));

            Assert.Equal(Path.Combine(project.HomeFolderPath, "streets.shp"), args.NewPath);
            Assert.True(File.Exists(args.NewPath));
            Assert.False(File.Exists(args.OldPath));
        }
    }
}
