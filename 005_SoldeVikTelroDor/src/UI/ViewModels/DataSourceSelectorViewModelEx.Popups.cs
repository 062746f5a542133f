/*
 * Backs the popups and shortcuts of a data source selector: map contents, catalog browsing,
 * project locations, a history list and a favorites list. The map-contents and locations view
 * models are built only when the parameter and workspace state allow it, and their selection
 * events are routed into the same emulated browse paths the catalog uses. The history and
 * favorites lists are kept in step with each other whenever either popup opens or closes. The
 * `_preventDataSourcePathChanging` counter is shared state that tells selection handlers to leave
 * the current data source path alone.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
    {
        public bool EnableManualPathEditing
        {
            get => _enableManualPathEditing;
            set => SetProperty(ref _enableManualPathEditing, value, nameof(EnableManualPathEditing));
        }

        public bool ShowMapContentCommand => MapContentViewModel != null;

        public TocViewModel? MapContentViewModel { get; set; }

        public bool IsMapContentPopupOpen
        {
            get => _isMapContentPopupOpen;
            set
            {
                if (value == _isMapContentPopupOpen)
                    return;

                // PropertyChanging is raised on every change, but PropertyChanged only when
                // closing, after the TOC selection has been reset.
                OnPropertyChanging(nameof(IsMapContentPopupOpen));
                _isMapContentPopupOpen = value;

                if (!value)
                {
                    ResetTocSelectedItem();
                    OnPropertyChanged(nameof(IsMapContentPopupOpen));
                }
            }
        }

        private TocViewModel? CreateMapContentViewModel()
        {
            // File and Container datasets get no map-contents popup, so null is returned for them.
            var datasetType = _dataSourceParameter.SelectionState.DatasetType;

            switch (datasetType)
            {
                case XtDatasetType.File:
                    return null;
                case XtDatasetType.Container:
                    return null;
            }

            // The parameter's IsSelectable predicate is handed to the TOC to decide which layers
            // can be picked, so a parameter without ISelectionFilter gets no popup.
            if (_dataSourceParameter is not ISelectionFilter selectionFilter)
                return null;

            var map = _mapSource?.Map;

            if (map == null)
                return null;

            var tocViewModel = new TocViewModel(map, selectionFilter.IsSelectable, false);
            // Picking a TOC item with Enter or a left click is handled as if that layer had been
            // browsed to.
            tocViewModel.SelectionChangedByEnterOrLeftClick += OnTocSelectionChangedByEnterOrLeftClick;

            return tocViewModel;
        }

        private void OnTocSelectionChangedByEnterOrLeftClick(object? sender, EventArgs e)
        {
            EmulateBrowseTocItem(sender);
        }

        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        public ICommand CatalogCommand => _catalogCommand ?? (_catalogCommand = new RelayCommand(async _ =>
        {
            await OpenCatalog();
        }));

        private Task OpenCatalog()
        {
            return EmulateBrowse();
        }

        private string SystemFileDialogFilter
        {
            get
            {
                // Builds a Win32 file-dialog filter: a caption "Shapefile" with extensions
                // [".shp"] gives "Shapefile|*.shp", and several filters are joined with "|".
                // Without filters the result is an empty string.
                var fileExtensions = _dataSourceParameter.SelectionState.FileFilters;

                if (fileExtensions == null)
                    return string.Empty;

                return string.Join("|", fileExtensions.Select(f => string.Concat(f.Caption, "|", string.Join(";", f.Extensions2.Select(ext => $"*{ext}")))));
            }
        }

        public bool ShowLocationsCommand => LocationsViewModel != null;

        public ProjectLocationsViewModel LocationsViewModel { get; }
        
        public bool IsLocationsPopupOpen
        {
            get => _isLocationsPopupOpen;
            set => SetProperty(ref _isLocationsPopupOpen, value, nameof(IsLocationsPopupOpen));
        }

        private ProjectLocationsViewModel? CreateLocationsViewModel()
        {
            // Locations are offered only when the parameter is a workspace.
            if (!ShowGenerateHomeGdbLocationCommand)
                return null;

            var locations = new ProjectLocationsViewModel();
            locations.AddActiveMapLocations = true;
            locations.AddFolders = true;
            locations.AddGeodatabases = true;
            // Choosing a location is handled as a browse to that location.
            locations.Selected += OnLocationSelectionChanged;

            return locations;
        }

        private void OnLocationSelectionChanged(object? sender, EventArgs e)
        {
            EmulateBrowseProjectLocation(sender);
        }

        public bool ShowGenerateHomeGdbLocationCommand => IsWorkspace;

        public IAsyncCommand GenerateHomeGdbLocationCommand => _generateHomeGdbLocationCmd ?? (_generateHomeGdbLocationCmd = AsyncCommandFactory.CreateAsyncCommand(async () =>
        {
            await GenerateHomeGdbLocation();
        }, null, false));

        public ItemListControlViewModel History { get; private set; }

        public bool IsHistoryPopupOpen
        {
            get => _isHistoryPopupOpen;
            set
            {
                if (value == _isHistoryPopupOpen)
                    return;

                OnPropertyChanging(nameof(IsHistoryPopupOpen));
                _isHistoryPopupOpen = value;
                OnPropertyChanged(nameof(IsHistoryPopupOpen));

                // On both opening and closing, the favorite-toggle handler is detached from items
                // that are not favorites. Then each list is refreshed from the other, and the
                // history selection is cleared.
                foreach (var item in History.Items.Where(item => !item.IsFavorite))
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                History.Update(Favorites);
                Favorites.Update(History);
                History.ClearSelection();
            }
        }

        private async void HistorySelectionChanged(object? sender, EventArgs e)
        {
            // Only string values are used, and the handler does nothing while the suppression
            // counter is above zero.
            if (History.SelectedItem is not { Value: string path } || _preventDataSourcePathChanging > 0)
                return;

            // The popup is closed before the path is applied.
            IsHistoryPopupOpen = false;

            if (await SetDataSourcePath(path))
            {
                // The source and favorite state are updated only if the new path was accepted.
                UpdateChangedBy(DataSourceChangedByType.History);
                await UpdateIsFavorite();
            }
        }

        public ItemListControlViewModel Favorites { get; private set; }

        public bool IsFavoritesPopupOpen
        {
            get => _isFavoritesPopupOpen;
            set
            {
                // The rest runs only when the value actually changed.
                if (!SetProperty(ref _isFavoritesPopupOpen, value, nameof(IsFavoritesPopupOpen)))
                    return;

                foreach (var item in Favorites.Items.Where(item => !item.IsFavorite))
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                try
                {
                    // The favorites are saved before the history is refreshed from them. Any
                    // failure here is logged and not rethrown.
                    Favorites.Save();
                    History.Update(Favorites);
                    if (!IsFavorite)
                    {
                        // Clearing the selection raises selection handlers, so the counter makes
                        // handlers that check it, as HistorySelectionChanged does, keep the
                        // current path. The finally block makes sure it is decremented.
                        _preventDataSourcePathChanging++;
                        try
                        {
                            Favorites.ClearSelection();
                        }
                        finally
                        {
                            _preventDataSourcePathChanging--;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }
    }
}
