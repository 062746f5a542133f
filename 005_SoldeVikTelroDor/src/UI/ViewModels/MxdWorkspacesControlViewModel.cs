/*
 * Builds a grouped list of workspace locations for the user to pick from and reports the chosen
 * path. A shared static AsyncProperty wraps an async factory that collects the current project's
 * default geodatabase and the sorted local geodatabase datasets into a ListCollectionView grouped
 * by LocationType. Setting SelectedLocation raises notifications for the selection and its path,
 * then fires WorkspacePathSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class LocationItem : BaseViewModel
    {
        public string LocationType { get; set; }

        public string Location { get; set; }
    }

    public class MxdWorkspacesControlViewModel : BaseViewModel
    {
        private static AsyncProperty<ICollectionView> _projectWorkspaces;

        private LocationItem _selectedLocation;
        /// <summary>
        /// With caching disabled, every read builds a new property; otherwise the first read builds
        /// it and later reads reuse it until ClearCache sets the field back to null.
        /// </summary>
        public static AsyncProperty<ICollectionView> MxdWorkspacesStatic =>
            !LayerFileTools.IsWorkspaceCacheEnabled || _projectWorkspaces == null ? InitializeWorkspaces() : _projectWorkspaces;

        public MxdWorkspacesControlViewModel()
        {
        }

        public event EventHandler WorkspacePathSelected;

        public static void ClearCache()
        {
            _projectWorkspaces = null;
        }

        private static AsyncProperty<ICollectionView> InitializeWorkspaces()
        {
            // The result is stored even when caching is off, so turning caching on later reuses
            // the last build.
            return _projectWorkspaces = new AsyncProperty<ICollectionView>(async () =>
            {
                var globalLocations = new List<LocationItem>();

                // Failures are logged, not thrown, so entries added before the failure stay
                // listed, such as the project geodatabase when the dataset lookup fails.
                try
                {
                    // Add the current project's default geodatabase
                    var currentMxdDefaultGdbName = GeodatabaseTools.GetCurrentMxdDefaultGdbName();
                    if (!String.IsNullOrEmpty(currentMxdDefaultGdbName))
                    {
                        var currentProject = new LocationItem {LocationType = LayerFileTools.LOCATION_PROJECT, Location = currentMxdDefaultGdbName};
                        globalLocations.Add(currentProject);
                    }

                    // Add local geodatabase datasets
                    var localDatasets = await LayerFileTools.GetSortedLocalGdbDatasetsAsync(false);

                    globalLocations.AddRange(localDatasets.Select(datasetLocation => new LocationItem {LocationType = "Datasets", Location = datasetLocation}));
                }
                catch (Exception ex)
                {
                    GalleryTools.LogException(ex, "Unexpected error.");
                }

                var collectionView = new ListCollectionView(globalLocations);

                // The project entry and the "Datasets" entries appear under separate group
                // headers.
                collectionView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(LocationItem.LocationType)));

                return collectionView;
            });
        }

        public AsyncProperty<ICollectionView> MxdWorkspaces => MxdWorkspacesStatic;

        public LocationItem SelectedLocation
        {
            get => _selectedLocation;
            // Notifications and the event fire on every assignment, even when the same item or
            // null is set again.
            set
            {
                OnPropertyChanging(() => SelectedLocation);
                _selectedLocation = value;
                OnPropertyChanged(() => SelectedLocation);
                OnPropertyChanged(() => SelectedWorkspacePath);
                OnWorkspacePathSelected(EventArgs.Empty);
            }
        }

        public string SelectedWorkspacePath =>
            SelectedLocation == null ? String.Empty : SelectedLocation.Location;

        protected virtual void OnWorkspacePathSelected(EventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = WorkspacePathSelected;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
