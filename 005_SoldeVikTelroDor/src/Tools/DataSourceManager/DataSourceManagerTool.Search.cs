using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Tools.DataSourceManager {

    public sealed partial class DataSourceManagerTool {

        // Looks for the element's dataset under its name (renamed by the search parameters, if any) in its folder (and its parent's
        // folders), the project's folder and home folder and, if set, the project's folder connections, down to SearchDepth levels;
        // each dataset found is added to the search task's results.
        private Task RunSearch(MapMemberItem3 searchTask, CancellationToken cancelToken) =>
            QueuedTask.Run(() => {
                var source = searchTask.SourceItem;
                var name = source.Name;
                var folder = source.RootPath;
                var searchParams = searchTask.Handler;
                if (!string.IsNullOrEmpty(searchParams?.SourceName))
                    name = name.Replace(searchParams.SourceName, searchParams.TargetName ?? string.Empty, StringComparison.OrdinalIgnoreCase);
                if (searchParams?.SourceWorkspace != null && searchParams.TargetWorkspace != null)
                    folder = folder.Replace(searchParams.SourceWorkspace.FullPath, searchParams.TargetWorkspace.FullPath, StringComparison.OrdinalIgnoreCase);

                var folders = new List<string> { folder };
                if (SearchInSiblingsFolders)
                    folders.Add(Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(folder)));
                var project = Project.Current;
                if (project != null) {
                    folders.Add(Path.GetDirectoryName(project.URI));
                    folders.Add(project.HomeFolderPath);
                    if (SearchFolderConnections)
                        folders.AddRange(project.GetItems<FolderConnectionProjectItem>().Select(item => item.Path));
                }
                foreach (var start in folders.Where(f => !string.IsNullOrEmpty(f)))
                    SearchFolder(start, Math.Max(SearchDepth, 1));

                void SearchFolder(string directory, int depth) {
                    cancelToken.ThrowIfCancellationRequested();
                    if (!Directory.Exists(directory) || !searchTask.SeenNames.Add(Path.GetFullPath(directory)))
                        return;
                    var candidate = Path.Combine(directory, name);
                    if (DatasetHelpers.TryGetDataset(searchTask.Member, candidate, out _, true))
                        searchTask.AddItem(new DataSourcePath(directory, name, source.Alias, DatasetHelpers.ClassifyPath(candidate), true));
                    if (depth > 1)
                        foreach (var subDirectory in Directory.EnumerateDirectories(directory))
                            SearchFolder(subDirectory, depth - 1);
                }
            });
    }
}
