using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
    {
        public bool EnableManualPathEditing
        {
            get => _enableManualPathEditing;
            set => SetProperty(ref _enableManualPathEditing, value, nameof(EnableManualPathEditing));
        }

        public bool ShowMapContentCommand => CreateMapContentViewModel() != null;

        public TocViewModel? MapContentViewModel { get; set; }

        public bool IsMapContentPopupOpen
        {
            get => _isMapContentPopupOpen;
            set
            {
                if (value == _isMapContentPopupOpen)
                    return;

                OnPropertyChanging(nameof(IsMapContentPopupOpen));
                _isMapContentPopupOpen = value;

                if (!value)
                {
                    CloseMapContentPopup();
                    OnPropertyChanged(nameof(IsMapContentPopupOpen));
                }
            }
        }

        private TocViewModel? CreateMapContentViewModel()
        {
            var datasetType = _dataSourceParameter.FromHistoryDataSourceItem().DatasetType;

            switch (datasetType)
            {
                case XtDatasetType.File:
                    return null;
                case XtDatasetType.Container:
                    return null;
            }

            if (_dataSourceParameter is not ISelectionFilter selectionFilter)
                return null;

            var map = _mapSource?.ToMap();

            if (map == null)
                return null;

            var tocViewModel = map.ToTocViewModel(selectionFilter.IsSelectable, false);
            tocViewModel.SelectionChangedByEnterOrLeftClick += OnTocSelectionChangedByEnterOrLeftClick;

            return tocViewModel;
        }

        private async void OnTocSelectionChangedByEnterOrLeftClick(object? sender, EventArgs e)
        {
            await QueuedTask.Run(async () =>
            {
                _dataSourceParameter.OnTocSelectionChangedByEnterOrLeftClick(_mapSource, (GdbTable)MapContentViewModel?.SelectedItem.XtTag);
            });
        }

        public ICommand CatalogCommand => _catalogCommand ?? (_catalogCommand = new RelayCommand(async _ =>
        {
            await OpenCatalog();
        }));

        private Task OpenCatalog()
        {
            var filter = SystemFileDialogFilter;

            var datasetType = _dataSourceParameter.FromHistoryDataSourceItem().DatasetType;

            var dataSourceItem = OpenCatalog(datasetType, GetInitialDataSourcePath(_dataSourceParameter), filter, DataSourcePath);

            return dataSourceItem == null ? Task.CompletedTask : SelectDataSource(dataSourceItem);
        }

        private string SystemFileDialogFilter
        {
            get
            {
                var fileExtensions = _dataSourceParameter.FromHistoryDataSourceItem().FileExtensions;

                if (fileExtensions == null)
                    return string.Empty;

                return string.Join("|", fileExtensions.Select(f => string.Concat(f.Description, "|", string.Join(";", f.Extensions.Select(ext => $"*{ext}")))));
            }
        }

        public bool ShowLocationsCommand => CreateLocationsViewModel() != null;

        public ProjectLocationsViewModel LocationsViewModel { get; }
        
        public bool IsLocationsPopupOpen
        {
            get => _isLocationsPopupOpen;
            set => SetProperty(ref _isLocationsPopupOpen, value, nameof(IsLocationsPopupOpen));
        }

        private ProjectLocationsViewModel? CreateLocationsViewModel()
        {
            if (!ShowGenerateHomeGdbLocationCommand)
                return null;

            var locations = new ProjectLocationsViewModel();
            locations.ShowAddNewLocationItem = true;
            locations.ShowHomeItem = true;
            locations.ShowProjectGdbItem = true;
            locations.SelectionChanged += OnLocationSelectionChanged;

            return locations;
        }

        private async void OnLocationSelectionChanged(object? sender, EventArgs e)
        {
            await _dataSourceParameter.OnLocationSelectionChanged();

            IsLocationsPopupOpen = false;
        }

        public bool ShowGenerateHomeGdbLocationCommand => IsContainerParameter;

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

                foreach (var item in DataSourceList.Items.Where(item => !item.IsPlaceholder))
                {
                    AddDataSourceItem(item, false);
                }

                DataSourceSelection.Clear();
                DataSourceList.SetSelection(DataSourceSelection);
                DataSourceSelection.Lookup.CurrentItem = null;
            }
        }

        private async void HistorySelectionChanged(object? sender, EventArgs e)
        {
            if (History.SelectedItem is not { Value: string path })
                return;

            IsHistoryPopupOpen = false;

            await OnDataSourceSelected(path);
        }

        public ItemListControlViewModel Favorites { get; private set; }

        public bool IsFavoritesPopupOpen
        {
            get => _isFavoritesPopupOpen;
            set
            {
                if (!SetProperty(ref _isFavoritesPopupOpen, value, nameof(IsFavoritesPopupOpen)))
                    return;

                foreach (var item in DataSourceList.Items.Where(item => !item.IsPlaceholder))
                {
                    AddDataSourceItem(item, false);
                }

                try
                {
                    DataSourceList.Clear();
                    DataSourceSelection.SetSelection(DataSourceList);
                    if (!IsFavoritesMode())
                    {
                        _preventDataSourcePathChanging++;
                        try
                        {
                            DataSourceList.DataSourcePath = null;
                        }
                        finally
                        {
                            _preventDataSourcePathChanging--;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Core.Diagnostics.TraceError(ex);
                }
                finally
                {
                    DataSourceList.Lookup.CurrentItem = null;
                }
            }
        }
    }
}
