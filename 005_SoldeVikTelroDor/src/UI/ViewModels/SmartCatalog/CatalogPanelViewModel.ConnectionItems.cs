/*
 * Builds the catalog panel's connection list and forwards several panel commands to their async
 * implementations. LoadConnectionItems gathers items from four sources into one list: project
 * database connections, favorite database connections, local drives and recent items. It wraps
 * that list in a collection view grouped by item type. Each source is loaded in its own try block,
 * so a failing source is logged and skipped, and the view still holds whatever the others
 * returned.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Internal.Framework;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using ArcGIS.Desktop.Mapping.GeoprocessingPresentation;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Data;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.AlignPolygons;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public partial class CatalogPanelViewModel : BaseViewModel
    {
        private async Task AddMap(ItemViewModel item)
        {
            // Clears the busy flag first, then hands the item, converted to an item wrapper, to
            // AddMapAsync.
            this.IsBusy = false;
            await this.AddMapAsync(item.ToItemWrapper(), null, true);
        }
        private async Task ImportFromCsv()
        {
            await this.ImportFromCsvAsync();
        }
        private async Task ImportFromXml()
        {
            await this.ImportFromXmlAsync();
        }
        private async Task AddFolder()
        {
            await this.AddFolderAsync();
        }

        // --- Data loading ---
        private async Task<ICollectionView> LoadConnectionItems()
        {
            // Sources are appended in a fixed order, which sets their order inside each group:
            // project databases, favorite databases, drives, then recent items.
            var allItems = new List<ConnectionItemViewModel>();
            // Databases
            try
            {
                // Project connections are tagged as Project and favorites as Favorites, so the two
                // database sources stay distinguishable after they are merged.
                var projectDatabases = await GetFoldersAsync<DatabaseConnectionProjectItem>();
                IEnumerable<ConnectionItemViewModel> databases =
                    projectDatabases.Select(f => f.ToConnectionItem(Internal.ConnectionType.Project));
                allItems.AddRange(databases);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Unable to load databases from project.");
            }
            // Databases
            try
            {
                IEnumerable<ConnectionItemViewModel> databases =
                    (await GetFoldersAsync<DatabaseConnectionItem>())
                    .Select(f => f.ToConnectionItem(Internal.ConnectionType.Favorites));
                allItems.AddRange(databases);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Unable to load database favorites.");
            }
            // Drives
            try
            {
                // Every logical drive reported by DriveInfo is added, with no filter applied.
                IEnumerable<DriveItemViewModel> drives = DriveInfo.GetDrives().Select(d => d.ToItem());
                allItems.AddRange(drives);

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Unable to load drives.");
            }
            // Recent Items
            try
            {
                // Null wrappers are dropped before Take(10). If the first three recent entries
                // fail to wrap, up to ten later usable entries are still kept.
                IEnumerable<ConnectionItemViewModel> recentItems =
                    this._recentItems.Select(x => x.ToItem().Wraper())
                    .Where(x => x != null).Take(10)
                    .Select(x => x.ToConnectionItem(Internal.ConnectionType.Recent));
                allItems.AddRange(recentItems);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Unable to load recent items.");
            }

            // Create collection view
            var connItems = allItems.ToCollectionView();
            // Set group descriptions
            var groups = connItems.GroupDescriptions;
            // GroupDescriptions is null when the view cannot group; in that case the view is
            // returned ungrouped.
            if (groups != null)
                groups.Add(new PropertyGroupDescription("Type", _enumToNameConverter));
            return connItems;
        }
    }

}
