/*
 * Builds a grouped list of storage locations for the user to pick from: paths used by the active
 * map, project folder connections, project geodatabases and local drives, each source included
 * only when its flag is set. The Locations async property runs LoadLocations, which queries the
 * current project on the ArcGIS worker thread via QueuedTask.Run, merges the results into one list
 * and wraps it in a collection view grouped by location type. Invoking SetLocationCommand with an
 * entry stores it in SelectedItem and raises Selected. The Add flags and Order are read when
 * LoadLocations runs, so they only affect a load that starts after they are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.View;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class ProjectLocationsViewModel : BaseViewModel
    {
        /// <summary>
        /// One converter instance is shared by every view built here and is passed to the group
        /// description that groups entries by LocationType.
        /// </summary>
        private static readonly EnumToNameConverter _enumToNameConverter = new();
        public event EventHandler? Selected;

        /// <summary>
        /// When true, which is the default, only the active map paths are sorted with
        /// StringLogicalComparer; the other sources keep the order their queries return.
        /// </summary>
        public bool Order { get; set; } = true;

        public ProjectLocationsViewModel()
        {
            Locations = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ICollectionView>(LoadLocations, null);
        }

        public AsyncProperties.AsyncProperty<ICollectionView> Locations { get; }

        public LocationViewModel? SelectedItem { get; private set; }

        public ICommand SetLocationCommand =>
            _setLocationCommand ??= new RelayCommand((obj) =>
            {
                // The parameter is cast directly, so anything other than a LocationViewModel or
                // null throws; a null parameter leaves SelectedItem null but still raises
                // Selected.
                SelectedItem = (LocationViewModel)obj;
                Selected?.Invoke(this, EventArgs.Empty);
            });
        private ICommand _setLocationCommand;

        public bool AddActiveMapLocations { get; set; }

        public bool AddFolders { get; set; }

        public bool AddGeodatabases { get; set; }

        public bool AddDrives { get; set; }


        /// <summary>
        /// Each source has its own try/catch, so an exception from one source is logged and the
        /// other sources still load. Entries are appended in a fixed order: active map, folders,
        /// geodatabases, then drives. With no flag set, the view is empty.
        /// </summary>
        private async Task<ICollectionView> LoadLocations()
        {
            List<LocationViewModel>? list = new();

            if (AddActiveMapLocations)
            {
                try
                {
                    var locations = await GetActiveMapLocations();
                    if (locations != null)
                    {
                        list.AddRange(locations);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            if (AddFolders)
            {
                try
                {
                    var locations = await GetFolderConnections();
                    if (locations != null)
                    {
                        list.AddRange(locations);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            if (AddGeodatabases)
            {
                try
                {
                    var locations = await GetGeodatabases();
                    if (locations != null)
                    {
                        list.AddRange(locations);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            if (AddDrives)
            {
                try
                {
                    var locations = GetDrives();
                    if (locations != null)
                    {
                        list.AddRange(locations);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            var view = CollectionViewSource.GetDefaultView(list);
            // Clears the current item so a bound selector starts with nothing selected.
            view.MoveCurrentTo(null);
            var groupDescriptions = view.GroupDescriptions;
            // A view that does not support grouping has no GroupDescriptions, and it is returned
            // ungrouped.
            if (groupDescriptions is null)
                return view;

            groupDescriptions.Add(new PropertyGroupDescription(nameof(LocationViewModel.LocationType), _enumToNameConverter));
            return view;
        }


        private async Task<LocationViewModel[]?> GetActiveMapLocations()
        {
            // The project query runs inside QueuedTask.Run, and the method awaits its result.
            IReadOnlyList<string> workspaces = await QueuedTask.Run(Project.Current.GetActiveMapWorkspacePaths);
            if (workspaces is null)
                return null;

            // Despite its name, toRemove holds the paths that are kept, which are the non-null,
            // non-empty ones.
            var toRemove = workspaces.Where(x => !string.IsNullOrEmpty(x));
            if (Order)
            {
                toRemove = toRemove.OrderBy(x => x, StringLogicalComparer.Instance);
            }

            return toRemove.Select(x =>
                    new LocationViewModel() { Location = x, LocationType = LocationType.ActiveMap })
                .ToArray();
        }

        private static async Task<LocationViewModel[]?> GetFolderConnections()
        {
            var folders = await QueuedTask.Run(Project.Current.GetFolders);
            if (folders is null)
                return null;

            // Null and empty paths are dropped, and the rest keep the project's order.
            return folders
                .Where(x => !string.IsNullOrEmpty(x))
                .Where(x => !string.IsNullOrEmpty(x))
                .Select(x => new LocationViewModel() { Location = x, LocationType = LocationType.Folder })
                .ToArray();
        }

        private static async Task<LocationViewModel[]?> GetGeodatabases()
        {
            var geodatabases = await QueuedTask.Run(Project.Current.GetGeodatabases);
            if (geodatabases is null)
                return null;

            // The same filtering applies here, and each kept path becomes a Database entry.
            return geodatabases
                .Where(x => !string.IsNullOrEmpty(x))
                .Where(x => !string.IsNullOrEmpty(x))
                .Select(x => new LocationViewModel() { Location = x, LocationType = LocationType.Database })
                .ToArray();
        }

        private static LocationViewModel[]? GetDrives()
        {
            // Every logical drive is listed, including drives that are not ready, and each entry's
            // Location is the drive's root name.
            var drives = DriveInfo.GetDrives();
            if (drives is null)
                return null;

            return drives.Select(x => new LocationViewModel()
            {
                Location = x.Name,
                LocationType = LocationType.Drive
            }).ToArray();
        }
    }
}
