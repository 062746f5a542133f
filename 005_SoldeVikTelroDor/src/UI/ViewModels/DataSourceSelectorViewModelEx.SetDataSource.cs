/*
 * Turns a chosen data source (a map layer, a catalog path or a plain path) into one resolved path.
 * It marks the matching catalog entry as selected, adds a favorites entry if none matches, and
 * stores the path as the parameter value. SetMapMember fills _dataSourceParameter and then passes
 * its Path to SetDataSourceFromPath. Paths are matched case-insensitively under the current
 * culture.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
    {
        private async Task<bool> SetMapMember(ILayer mapMember)
        {
            // The table lookups run inside QueuedTask.Run, the ArcGIS Pro worker queue.
            await QueuedTask.Run(() =>
            {
                if (mapMember.Current != null)
                {
                    // A standalone table supplies its table directly; any other current member is
                    // cast to IDisplayTable, and the cast throws if it isn't one.
                    var clazz = mapMember.Current is IStandaloneTable table
                        ? table.GetTable()
                        : ((IDisplayTable)mapMember.Current).GetTable();
                    if (clazz != null)
                    {
                        var dataContainer = clazz.GetDatastore();

                        _dataSourceParameter.Path = MapUtils.GetPath(dataContainer);
                        _dataSourceParameter.TableName = clazz.GetName();
                    }
                }
                else
                {
                    // With no current member, the member's workspace is used, or the project's
                    // default geodatabase when that is null; TableName is cleared so no earlier
                    // table stays chosen.
                    var mem = mapMember.Workspace ?? Project.Current.DefaultGeodatabasePath;
                    _dataSourceParameter.Path = mem;
                    _dataSourceParameter.TableName = null;
                }
            });

            // This runs after the queued work completes, so it sees the Path set there; if clazz
            // was null, Path keeps its earlier value.
            return await SetDataSourceFromPath(_dataSourceParameter.Path);
        }

        private async Task<bool> SetDataSourceFromCatalog(string path)
        {
            var dds = await path.GetDataSourceFromPath();
            if (dds == null)
                return false;
            // From here on the resolved path, not the caller's text, is used for matching and
            // stored as the value.
            path = dds.Desc.path;

            var items = DataSourceListControl.FromCatalog();
            var item = items.FirstOrDefault(x => string.Compare(x.Path, path, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (item != null)
                item.IsSelected = true;

            DataSourceListControl.GetFavoritesList();
            item = Favorites.FirstOrDefault(item => string.Compare(item.Path, path, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (item == null)
            {
                item = new DataSourceItem
                {
                    Name = Path.GetFileName(dds.Desc.path),
                    Path = dds.Desc.path,
                    IsUserEntry = false,
                    IsSelected = true,
                    IconPath = dds.IconPath
                };
                // A new favorite takes the file name as its display name and the data source's own
                // icon.
                Favorites.Add(item);
            }

            parameter.Value = dds.Desc.path;
            return true;
        }

        private async Task<bool> SetDataSourceFromPath(string path)
        {
            DsDesc? desc = null;
            if (!string.IsNullOrEmpty(path))
            {
                var res = await ToolboxUtils.GetDataSourceDesc(path);
                if (res != null)
                    desc = res.Desc;
            }

            // If the lookup fails or gives an empty path, the caller's path is kept, even if it is
            // empty, and the method still returns true.
            if (!string.IsNullOrEmpty(desc?.path))
                path = desc.Value.path;

            var item = DataSourceListControl.FromCatalog().FirstOrDefault(item => string.Compare(item.Path, path, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (item is not null)
                item.IsSelected = true;

            item = Favorites.FirstOrDefault(item => string.Compare(item.Path, path, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (item == null)
            {
                // Unlike the catalog variant, a new entry here always gets the folder icon.
                Favorites.Add(new DataSourceItem
                {
                    Name = Path.GetFileName(path),
                    Path = path,
                    IsUserEntry = false,
                    IsSelected = true,
                    IconPath = Constants.ICONS_PATH + @"Folder.png"
                });
            }

            parameter.Value = path;
            return true;
        }
    }
}
