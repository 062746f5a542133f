using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The datasets that Find projects searches the projects for: the layers and tables of a map or the items selected in the catalog,
    /// each held by its path; a path that names no file, folder or dataset of an existing geodatabase is held as a failed source.
    /// </summary>
    public sealed class DataSourceLoader : ItemSourceBase, IItemSourceHost
    {
        public override IDataSourceDropTarget GetDropTarget() => new ItemDropProvider.ItemDropHandler(this);

        public override string GetTitle() => UI.Tools.FindProjects.Resources.Datasets_Caption;

        internal override Task<IDataSource> LoadItemAsync(string path)
        {
            bool exists = File.Exists(path) || Directory.Exists(path) || IsInGeodatabase(path);
            return Task.FromResult(exists ? new FileDataSource(path) : FailedDataSource.Create(path, UpdateMode.Default));
        }

        public async Task<IDataSource[]> AddAllAsync(IEnumerable<MapMember> members)
        {
            string[] paths = await QueuedTask.Run(() => members.OfType<IDisplayTable>().Select(GetPath).Where(path => path != null).ToArray());
            return await AddPathsAsync(paths);
        }

        public Task<IDataSource[]> AddAllAsync(string[] paths) => AddPathsAsync(paths);

        // The map's layers and tables that the window lists (those of its group layers among them, as the tool reads the map),
        // and the datasets of the items picked there.
        IItemSource IItemSourceHost.GetItemSource() => new MapViewContents(true);

        Task<IDataSource[]> IItemSourceHost.AddItemsAsync(params IFeatureItem[] items) => AddAllAsync(items.Select(item => item.Tag).OfType<MapMember>());

        private static string GetPath(IDisplayTable displayTable)
        {
            Uri uri = displayTable.GetTable()?.GetPath();
            return uri == null ? null : uri.IsAbsoluteUri ? uri.LocalPath : uri.OriginalString;
        }

        private static bool IsInGeodatabase(string path)
        {
            string folder = Path.GetDirectoryName(path);
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) && string.Equals(Path.GetExtension(folder), ".gdb", StringComparison.OrdinalIgnoreCase);
        }
    }
}
