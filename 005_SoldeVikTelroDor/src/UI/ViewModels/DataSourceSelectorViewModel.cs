using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using IoPath = System.IO.Path;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class DataSourceSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
    {
        private readonly IDatasetSource _dataSourceParameter;
        private readonly IFileParameter _fileParameter;
        private readonly string _pathPostfix;

        private int _preventDataSourcePathChanging;

        internal bool _isFavorite;

        private string _quickLinksLabel;
        private string _inputFieldTooltip;
        private string _inputFieldWatermark;
        private bool _isLocationsPopupOpen;
        private IAsyncCommand _generateHomeGdbLocationCommand;
        private bool _isHistoryPopupOpen;
        private bool _isFavoritesPopupOpen;
        private ICommand _clearContentCommand;
        private ICommand _generateDefaultLocationCommand;
        private IAsyncCommand _toggleIsFavoriteCommand;

        public StatisticsPropertyType OutputDataPathChangedBy { get; set; } = StatisticsPropertyType.OutputDataPathChangedBy;

        public bool ShowCatalogCommand { get; set; } = true;

        public bool ShowHistoryCommand { get; set; } = true;

        public bool ShowFavoritesCommand { get; set; } = true;

        #region Constructors

        private DataSourceSelectorViewModel(IParameter parameter, string pathPostfix)
            : base(new IParameter[] { parameter })
        {
            _pathPostfix = pathPostfix;

            LocationsViewModel = CreateLocationsViewModel();

            InitializeHistory();
            IntitializeFavorites();

            parameter.ValueChanged += Parameter_ValueChanged;
            parameter.PropertyChanged += Parameter_PropertyChanged;

            parameter.DependentParameterChanged += Parameter_DependentParameterChanged;
            BindParameterProperty(nameof(DataSourcePath), parameter);

            Enabled = parameter.Enabled;
        }

        public DataSourceSelectorViewModel(IDatasetSource parameter, string pathPostfix)
            : this((IParameter)parameter, pathPostfix)
        {
            _dataSourceParameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        }

        public DataSourceSelectorViewModel(IFileParameter parameter, string pathPostfix)
            : this((IParameter)parameter, pathPostfix)
        {
            _fileParameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        }

        #endregion Constructors

        private void Parameter_ValueChanged(IParameter parameter)
        {
            NotifyPropertyChanged(nameof(DataSourcePath));
            NotifyPropertyChanged("ShowOpenCatalogCommand");
        }

        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames2.Parameter.Enabled)
            {
                Enabled = MainParameter.Enabled;
            }
        }

        private async void Parameter_DependentParameterChanged(IParameter parameter)
        {
            try
            {
                await Validate();
            }
            catch (Exception ex)
            {
                Module.ErrorReport.AddReportException(ex);
            }
        }

        #region Source Selection

        public IParameter Parameter => MainParameter;

        public string DataSourcePath
        {
            get
            {
                if (_dataSourceParameter == null)
                {
                    return _fileParameter.FilePath;
                }
                return _dataSourceParameter.DataSourcePath;
            }
            set
            {
                if (_preventDataSourcePathChanging > 0)
                {
                    return;
                }
                _ = SetDataSourcePath(value);
            }
        }

        private async Task SetDataSourcePath(string value)
        {
            string path = string.IsNullOrWhiteSpace(value) ? string.Empty : value;
            try
            {
                if (await SetDataSourceFromPath(path))
                {
                    UpdateChangedBy(DataSourceChangedByType.Keyboard);
                    UpdateIsFavorite();
                }
            }
            catch (Exception ex)
            {
                Log.Debug("Data source path change lock count: " + _preventDataSourcePathChanging.ToString(), Array.Empty<object>());
                Log.Error(ex, "Unable to set data source path {0}", new object[] { path });
            }
        }

        private async Task<bool> SetDataSourceFromPath(string path)
        {
            if (string.Equals(path, DataSourcePath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (_preventDataSourcePathChanging > 0)
            {
                return false;
            }

            _preventDataSourcePathChanging++;
            try
            {
                if (_dataSourceParameter != null)
                {
                    await _dataSourceParameter.SetValueFromPathAsync(path);
                }
                else
                {
                    if (_fileParameter != null)
                    {
                        _fileParameter.Value = path;
                    }
                }
            }
            finally
            {
                _preventDataSourcePathChanging--;
            }

            return true;
        }

        public bool IsFavorite
        {
            get
            {
                return _isFavorite;
            }
            set
            {
                SetProperty(ref _isFavorite, value, () => IsFavorite);
            }
        }

        public string QuickLinksLabel
        {
            get
            {
                return string.IsNullOrEmpty(_quickLinksLabel) ? FileDialog.QuickLinksCaption : _quickLinksLabel;
            }
            set
            {
                SetProperty(ref _quickLinksLabel, value, () => QuickLinksLabel);
            }
        }

        public string InputFieldTooltip
        {
            get
            {
                return string.IsNullOrEmpty(_inputFieldTooltip) ? Parameter.Description : _inputFieldTooltip;
            }
            set
            {
                SetProperty(ref _inputFieldTooltip, value, () => InputFieldTooltip);
            }
        }

        public string InputFieldWatermark
        {
            get
            {
                return string.IsNullOrEmpty(_inputFieldWatermark) ? Parameter.DisplayName : _inputFieldWatermark;
            }
            set
            {
                SetProperty(ref _inputFieldWatermark, value, () => InputFieldWatermark);
            }
        }

        public ICommand CatalogCommand => _catalogCommand ??= new RelayCommand(async _ => await OpenCatalog());
        private ICommand _catalogCommand;

        private async Task OpenCatalog()
        {
            string[] paths = null;
            if (_fileParameter != null)
            {
                var settings = new FileDialogSettings();
                settings.Filter = _fileParameter.Filter;
                settings.MultiSelect = false;
                if (DialogCoordinator.Instance.ShowSaveFileDialog(this, FileDialog.DefaultFolder, settings))
                {
                    paths = settings.FileNames;
                }
            }
            else
            {
                var browser = new ItemBrowser(FileDialog.DefaultFolder, _dataSourceParameter.Filter, false);
                if (browser.ShowDialog())
                {
                    paths = browser.SelectedPaths.ToArray();
                }
            }

            if (paths == null || paths.Length == 0)
            {
                return;
            }

            string result = paths[0];
            if (await SetDataSourceFromPath(result))
            {
                UpdateChangedBy(DataSourceChangedByType.Catalog);
                UpdateIsFavorite();
            }
        }

        #endregion Source Selection

        #region Locations

        public bool ShowLocationsCommand => LocationsViewModel != null;

        public ProjectLocationsViewModel LocationsViewModel
        {
            get;
        }

        public bool IsLocationsPopupOpen
        {
            get { return _isLocationsPopupOpen; }
            set { SetProperty(ref _isLocationsPopupOpen, value, () => IsLocationsPopupOpen); }
        }

        private ProjectLocationsViewModel CreateLocationsViewModel()
        {
            var result = new ProjectLocationsViewModel();
            result.ShowAddToFavoritesSetting = true;

            result.ShowSdeFilesSetting = true;
            result.ShowCoordinateSystemFoldersSetting = true;

            result.SelectionChanged += OnLocationSelectionChanged;

            return result;
        }

        private async void OnLocationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                var location = ((ProjectLocationsViewModel)sender).SelectedLocation;
                string dataSourceSetting = location != null ? location.DataSource : string.Empty;

                var parameter = MainParameter;
                var dependentParameter = parameter.DependentParameters.FirstOrDefault();

                await DataSourcePathHelper.SetValueFromPathAsync(dataSourceSetting, _pathPostfix, parameter, dependentParameter, true, true, true);

                UpdateChangedBy(DataSourceChangedByType.DocumentLocation);
                UpdateIsFavorite();
                IsLocationsPopupOpen = false;
            }
            catch (Exception ex)
            {
                Module.ErrorReport.AddReportException(ex, "Unable to set data source path from selected location");
            }
        }

        #endregion Locations

        #region Home GDB

        public bool ShowGenerateHomeGdbLocationCommand => _dataSourceParameter != null;

        public IAsyncCommand GenerateHomeGdbLocationCommand => _generateHomeGdbLocationCommand ??= CommandBase.CreateAsyncCommand(async () =>
        {
            if (_dataSourceParameter == null)
            {
                return;
            }

            var parameter = MainParameter;
            var dependentParameter = parameter.DependentParameters.FirstOrDefault();
            if (!string.IsNullOrEmpty(DataSourcePath))
            {
                string geodatabasePath, defaultName;
                (geodatabasePath, defaultName) = DataSourcePathType.CreateFromDescriptor(DataSourcePath);

                if (GdbPath.IsFolderWorkspace(geodatabasePath))
                {
                    defaultName = IoPath.GetFileNameWithoutExtension(defaultName);
                }

                if (!string.IsNullOrEmpty(defaultName))
                {
                    await SetDataSourcePath(IoPath.Combine(GdbPath.HomeGeodatabasePath, defaultName));
                }
                else
                {
                    await DataSourcePathHelper.SetHomeGdbValueAsync(_pathPostfix, parameter, dependentParameter, true, true, true);
                }
            }
            else
            {
                await DataSourcePathHelper.SetHomeGdbValueAsync(_pathPostfix, parameter, dependentParameter, true, true, true);
            }

            UpdateChangedBy(DataSourceChangedByType.HomeGBD);
            UpdateIsFavorite();
        }, null, false);

        #endregion Home GDB

        #region History

        public ItemListControlViewModel History
        {
            get;
            private set;
        }

        public bool IsHistoryPopupOpen
        {
            get
            {
                return _isHistoryPopupOpen;
            }
            set
            {
                if (value == _isHistoryPopupOpen)
                {
                    return;
                }

                NotifyPropertyChanging(nameof(IsHistoryPopupOpen));
                _isHistoryPopupOpen = value;
                NotifyPropertyChanged(nameof(IsHistoryPopupOpen));

                var toRemove = Favorites.Locations.Where(item => !item.IsFavorite);
                foreach (var item in toRemove)
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                History.Update();
                Favorites.SelectByDataSource(History);
                History.ItemsView.CurrentItem = null;
            }
        }

        private async void HistorySelectionChanged(object sender, EventArgs e)
        {
            DataSourceItem selectedItem = History.SelectedLocation;
            if (selectedItem == null)
            {
                return;
            }

            try
            {
                string path = selectedItem.DataSource;
                IsHistoryPopupOpen = false;

                if (await SetDataSourceFromPath(path))
                {
                    UpdateChangedBy(DataSourceChangedByType.History);
                    UpdateIsFavorite();
                }
            }
            catch
            {
            }
        }

        #endregion History

        #region Favorites

        public ItemListControlViewModel Favorites
        {
            get;
            private set;
        }

        public bool IsFavoritesPopupOpen
        {
            get
            {
                return _isFavoritesPopupOpen;
            }
            set
            {
                if (!SetProperty(ref _isFavoritesPopupOpen, value, () => IsFavoritesPopupOpen))
                {
                    return;
                }

                var toRemove = Favorites.Locations.Where(item => !item.IsFavorite);
                foreach (var item in toRemove)
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                try
                {
                    Favorites.Update();
                    History.SelectByDataSource(Favorites);

                    if (!IsFavorite)
                    {
                        _preventDataSourcePathChanging++;
                        try
                        {
                            Favorites.SelectedLocation = null;
                        }
                        finally
                        {
                            _preventDataSourcePathChanging--;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Module.ErrorReport.AddReportException(ex);
                }
                finally
                {
                    Favorites.ItemsView.CurrentItem = null;
                }
            }
        }

        private async void FavoritesSelectionChanged(object sender, EventArgs e)
        {
            DataSourceItem selectedItem = Favorites.SelectedLocation;
            if (selectedItem == null)
            {
                return;
            }

            try
            {
                string path = selectedItem.DataSource;
                IsFavoritesPopupOpen = false;

                if (await SetDataSourceFromPath(path))
                {
                    UpdateChangedBy(DataSourceChangedByType.Favorites);
                    UpdateIsFavorite();
                }
            }
            catch
            {
            }
        }

        private void IsFavorite_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as DataSourceItem;
            if (item == null)
            {
                return;
            }

            IsFavorite = item.IsFavorite;
        }

        private void ToggleIsFavoritePropertyChangedEvent(DataSourceItem item, bool subscribe)
        {
            if (item == null)
            {
                return;
            }

            if (subscribe)
            {
                PropertyChangedEventManager.AddHandler(item, IsFavorite_PropertyChanged, nameof(DataSourceItem.IsFavorite));
                return;
            }

            PropertyChangedEventManager.RemoveHandler(item, IsFavorite_PropertyChanged, nameof(DataSourceItem.IsFavorite));
        }

        public bool ShowAddToFavoritesCommand => !Parameter.IsEmpty && !ValidationResult.Messages.Any();

        public IAsyncCommand ToggleIsFavoriteCommand => _toggleIsFavoriteCommand ??= CommandBase.CreateAsyncCommand<object>(async param =>
        {
            if (!(param is bool isFavorite))
            {
                return;
            }

            if (isFavorite)
            {
                await AddToFavorites();
            }
            else
            {
                RemoveFromFavorites();
            }
        }, null, null, false);

        #endregion Favorites

        public ICommand ClearContentCommand => _clearContentCommand ??= CommandBase.CreateAsyncCommand(() => SetDataSourcePath(string.Empty), null, false);

        #region Default

        public bool ShowGenerateDefaultLocationCommand => false;

        public ICommand GenerateDefaultLocationCommand => _generateDefaultLocationCommand ??= CommandBase.CreateAsyncCommand(async () =>
        {
            var parameter = MainParameter;
            var dependentParameter = parameter.DependentParameters.FirstOrDefault();
            if (dependentParameter == null)
            {
                return;
            }

            await DataSourcePathHelper.SetDefaultValueAsync(_pathPostfix, parameter, dependentParameter, true, true);
        }, null, false);

        #endregion Default

        #region State Synchronization

        internal async Task AddToFavorites()
        {
            string value = DataSourcePath;
            DataSourceDescriptor descriptor = new DataSourceDescriptor();
            if (_dataSourceParameter != null)
            {
                descriptor = await _dataSourceParameter.GetDescriptorAsync();
            }
            else if (_fileParameter != null)
            {
                descriptor = _fileParameter.GetDescriptor();
            }

            var historyItem = History.Locations.FirstOrDefault(i => string.Equals(i.DataSource, value, StringComparison.CurrentCultureIgnoreCase));
            if (historyItem != null)
            {
                historyItem.IsFavorite = true;
            }

            History.Update();

            var favoriteItem = Favorites.Locations.FirstOrDefault(i => string.Equals(i.DataSource, value, StringComparison.CurrentCultureIgnoreCase));
            if (favoriteItem != null)
            {
                favoriteItem.IsFavorite = true;
                return;
            }

            Favorites.AddLocation(new DataSourceItem
            {
                Name = value,
                DataSource = value,
                IsFavorite = true,
                Descriptor = descriptor
            });

            CheckIfFavorite(value);
        }

        internal void RemoveFromFavorites()
        {
            if (string.IsNullOrWhiteSpace(DataSourcePath))
            {
                return;
            }

            if (History.SelectedLocation != null)
            {
                History.SelectedLocation.IsFavorite = false;
            }

            History.Update();

            if (Favorites.SelectedLocation != null)
            {
                Favorites.SelectedLocation.IsFavorite = false;
            }
        }

        public override async Task SaveToHistory()
        {
            if (!Parameter.Enabled)
            {
                return;
            }

            string path = DataSourcePath;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            DataSourceDescriptor descriptor = new DataSourceDescriptor();
            if (_dataSourceParameter != null)
            {
                descriptor = await _dataSourceParameter.GetDescriptorAsync();
            }
            else if (_fileParameter != null)
            {
                descriptor = _fileParameter.GetDescriptor();
            }

            _preventDataSourcePathChanging++;
            try
            {
                var item = new DataSourceItem
                {
                    Name = path,
                    DataSource = path,
                    IsFavorite = IsFavorite,
                    Descriptor = descriptor
                };

                History.AddLocation(item);
                History.SelectedLocation = History.Locations.FirstOrDefault(x => string.Equals(x.DataSource, path, StringComparison.CurrentCultureIgnoreCase));
                ToggleIsFavoritePropertyChangedEvent(History.SelectedLocation, true);
            }
            finally
            {
                _preventDataSourcePathChanging--;
            }
        }

        #endregion State Synchronization

        public override bool Complete
        {
            get
            {
                if (IsValid && string.IsNullOrWhiteSpace(ErrorMessage))
                {
                    if (Parameter.IsEmpty)
                    {
                        return Parameter.ParameterType == ParameterType.Optional;
                    }
                    return true;
                }
                return false;
            }
        }

        protected override void OnParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            NotifyPropertyChanged(nameof(ShowAddToFavoritesCommand));
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                var locationsViewModel = LocationsViewModel;
                if (locationsViewModel != null)
                {
                    locationsViewModel.SelectionChanged -= OnLocationSelectionChanged;
                }

                var history = History;
                if (history != null)
                {
                    history.SelectionChanged -= HistorySelectionChanged;
                    ToggleIsFavoritePropertyChangedEvent(history.SelectedLocation, false);
                    history.Update();
                }

                var favorites = Favorites;
                if (favorites != null)
                {
                    favorites.SelectionChanged -= FavoritesSelectionChanged;
                    foreach (var item in favorites.Locations)
                    {
                        ToggleIsFavoritePropertyChangedEvent(item, false);
                    }

                    favorites.Update();
                }

                var parameter = MainParameter;
                if (parameter != null)
                {
                    parameter.ValueChanged -= Parameter_ValueChanged;
                    parameter.PropertyChanged -= Parameter_PropertyChanged;
                    parameter.DependentParameterChanged -= Parameter_DependentParameterChanged;
                }
            }
            base.Dispose(disposing);
        }

        private void UpdateChangedBy(DataSourceChangedByType changedBy)
        {
            UpdateStatistics(OutputDataPathChangedBy, changedBy);
        }

        #region Data

        private void InitializeHistory()
        {
            if (History != null)
            {
                History.SelectionChanged -= HistorySelectionChanged;
            }

            History = ItemListControlViewModel.CreateHistory();
            History.SelectionChanged += HistorySelectionChanged;
        }

        private void IntitializeFavorites()
        {
            if (Favorites != null)
            {
                Favorites.SelectionChanged -= FavoritesSelectionChanged;
            }

            Favorites = ItemListControlViewModel.CreateFavorites();
            Favorites.SelectionChanged += FavoritesSelectionChanged;
        }

        private void CheckIfFavorite(string value)
        {
            _preventDataSourcePathChanging++;
            try
            {
                ToggleIsFavoritePropertyChangedEvent(History.SelectedLocation, false);
                ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedLocation, false);

                History.SelectedLocation = History.Locations.FirstOrDefault(i => string.Equals(i.DataSource, value, StringComparison.CurrentCultureIgnoreCase));
                Favorites.SelectedLocation = Favorites.Locations.FirstOrDefault(i => string.Equals(i.DataSource, value, StringComparison.CurrentCultureIgnoreCase));

                IsFavorite = Favorites.SelectedLocation != null;

                ToggleIsFavoritePropertyChangedEvent(History.SelectedLocation, true);
                ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedLocation, true);
            }
            finally
            {
                _preventDataSourcePathChanging--;
            }
        }

        internal void UpdateIsFavorite()
        {
            string path = DataSourcePath;
            CheckIfFavorite(path);
        }

        #endregion Data

        #region Validation

        private Task Validate()
        {
            return ((ToolParameter2)(object)Parameter).ValidateAsync();
        }

        #endregion Validation
    }
}
