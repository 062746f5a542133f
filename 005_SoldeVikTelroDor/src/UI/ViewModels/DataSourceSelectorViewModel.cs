/*
 * Binds one tool parameter, either a dataset source or a file parameter, to a path input and lets
 * that path be set by typing, a file or catalog dialog, a project location, the home geodatabase,
 * or the history and favorites lists. Most of these routes go through SetDataSourceFromPath, which
 * skips unchanged or re-entrant writes; when the write happens, the route is recorded for
 * statistics and the favorite flag is recomputed with UpdateIsFavorite. The shared counter
 * _preventDataSourcePathChanging is raised while list selections are changed in code, so selection
 * handlers that run meanwhile leave the path alone. History and favorites are kept in step through
 * Update calls, and the IsFavorite flag of the selected items is mirrored into this view model
 * through weak PropertyChanged handlers. Dispose detaches every handler and saves favorites.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.Utilities;
using IoPath = System.IO.Path;
using IFileParameter = SoldeVik.TelroDor.Internal.IFileParameter;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class DataSourceSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
    {
        /// <summary>
        /// Exactly one of these two is set, depending on which public constructor ran; both are
        /// still null while the private constructor body executes, because the public constructors
        /// assign them only after the chained call returns.
        /// </summary>
        private readonly IDatasetSource _dataSourceParameter;
        private readonly IFileParameter _fileParameter;
        private readonly string _pathPostfix;

        /// <summary>
        /// A counter rather than a flag, so nested guards (each raised and lowered in a finally)
        /// stay balanced. While it is above zero, the DataSourcePath setter and
        /// SetDataSourceFromPath both refuse to write the path.
        /// </summary>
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

        /// <summary>
        /// Statistics key passed to InvokeStatisticsPropertyChanged by UpdateChangedBy, together
        /// with the route that changed the path.
        /// </summary>
        public StatisticsPropertyType OutputDataPathChangedBy { get; set; } = StatisticsPropertyType.OutputDataPathChangedBy;

        public bool ShowCatalogCommand { get; set; } = true;

        public bool ShowHistoryCommand { get; set; } = true;

        public bool ShowFavoritesCommand { get; set; } = true;

        #region Constructors

        /// <summary>
        /// Shared setup: builds the locations list, the history and favorites lists and their
        /// selection handlers, then subscribes to the parameter's value, property and host changes
        /// so the view follows the parameter.
        /// </summary>
        private DataSourceSelectorViewModel(IParameter parameter, string pathPostfix)
            : base(new IParameter[] { parameter })
        {
            _pathPostfix = pathPostfix;

            LocationsViewModel = CreateLocationsViewModel();

            InitializeHistory();
            IntitializeFavorites();

            parameter.ValueChanged += Parameter_ValueChanged;
            parameter.PropertyChanged += Parameter_PropertyChanged;

            ((ToolParameter2)parameter).HostChanged += Parameter_DependentParameterChanged;
            // Links validation results of the parameter to the DataSourcePath property, so errors
            // show against the path field.
            AddValidation(nameof(DataSourcePath), parameter);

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

        /// <summary>
        /// Raised when the parameter value changes from any source, so bindings re-read the path
        /// even when the change did not come through this view model.
        /// </summary>
        private void Parameter_ValueChanged(IParameter parameter)
        {
            OnPropertyChanged(nameof(DataSourcePath));
            OnPropertyChanged("ShowOpenCatalogCommand");
        }

        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames2.Parameter.Enabled)
            {
                Enabled = PrimaryParam.Enabled;
            }
        }

        /// <summary>
        /// Runs as async void from an event, so any exception from validation is caught and logged
        /// here instead of escaping to the caller's context.
        /// </summary>
        private async void Parameter_DependentParameterChanged(IParameter parameter)
        {
            try
            {
                await Validate();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        #region Source Selection

        public IParameter Parameter => PrimaryParam;

        public bool Enabled { get => _enabled; set => SetProperty(ref _enabled, value); }
        private bool _enabled;

        /// <summary>
        /// Reads the file parameter's FullName when no dataset source is set, otherwise the
        /// dataset's SourcePath.
        /// </summary>
        public string DataSourcePath
        {
            get
            {
                if (_dataSourceParameter == null)
                {
                    return _fileParameter.FullName;
                }
                return _dataSourceParameter.SourcePath;
            }
            set
            {
                if (_preventDataSourcePathChanging > 0)
                {
                    return;
                }
                // Fire-and-forget: the setter returns before the open completes, and errors are
                // logged inside SetDataSourcePath.
                _ = SetDataSourcePath(value);
            }
        }

        private async Task SetDataSourcePath(string value)
        {
            // Blank or whitespace input becomes the empty string, so typing "   " clears the
            // source just as ClearContentCommand does.
            string path = string.IsNullOrWhiteSpace(value) ? string.Empty : value;
            try
            {
                if (await SetDataSourceFromPath(path))
                {
                    // Runs only when the path was actually written; an unchanged or blocked path
                    // records nothing and leaves the favorite state alone.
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

        /// <summary>
        /// Returns true only when a write was attempted. Comparison is ordinal and
        /// case-insensitive, so changing "C:\Data\a.gdb" to "c:\data\A.GDB" returns false with no
        /// open.
        /// </summary>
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

            // Raised before the await so that any path write arriving while OpenAsync is pending
            // is refused; the finally lowers it even when OpenAsync throws, and the exception then
            // reaches the caller.
            _preventDataSourcePathChanging++;
            try
            {
                if (_dataSourceParameter != null)
                {
                    await _dataSourceParameter.OpenAsync(path);
                }
                else
                {
                    if (_fileParameter != null)
                    {
                        _fileParameter.FullName = path;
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
                // An empty custom label falls back to the resource text; the tooltip and watermark
                // below fall back to the parameter's description and display name in the same way.
                return string.IsNullOrEmpty(_quickLinksLabel) ? UI.Properties.Resources.XtDataSourceSelector_QuickLinks_Output_Label : _quickLinksLabel;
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

        /// <summary>
        /// File parameters get a save-file dialog filtered by DisplayPath; dataset parameters get
        /// the catalog item dialog. Only the first selected path is used.
        /// </summary>
        private async Task OpenCatalog()
        {
            string[] paths = null;
            if (_fileParameter != null)
            {
                var settings = new FileDialogSettings();
                settings.Filter = _fileParameter.DisplayPath;
                settings.Multiselect = false;
                if (DialogCoordinator.Instance.ShowSaveFileDialog(this, Parameter.DisplayName, settings))
                {
                    paths = settings.FileNames;
                }
            }
            else
            {
                var browser = new ItemDialogProvider(Parameter.DisplayName);
                if (browser.ShowSaveDialog())
                {
                    paths = browser.SelectedCatalogPathes.ToArray();
                }
            }

            // A cancelled dialog, or one returning no paths, changes nothing.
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

        /// <summary>
        /// Offers active map locations, geodatabases and folders; picking one raises Selected,
        /// handled by OnLocationSelectionChanged.
        /// </summary>
        private ProjectLocationsViewModel CreateLocationsViewModel()
        {
            var result = new ProjectLocationsViewModel();
            result.AddActiveMapLocations = true;

            result.AddGeodatabases = true;
            result.AddFolders = true;

            result.Selected += OnLocationSelectionChanged;

            return result;
        }

        /// <summary>
        /// Unlike the other routes, this one bypasses SetDataSourceFromPath, so the change is
        /// recorded and the popup closed even when the path ends up the same. A cleared selection
        /// passes an empty string.
        /// </summary>
        private async void OnLocationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                var location = ((ProjectLocationsViewModel)sender).SelectedItem;
                string dataSourceSetting = location != null ? location.Location : string.Empty;

                var parameter = PrimaryParam;
                // The first host parameter, or null when there is none, is handed on as the
                // dependent parameter.
                var dependentParameter = parameter.HostParameters.FirstOrDefault();

                await LayerSourceHelpers.ProcessPathAsync(dataSourceSetting, _pathPostfix, parameter, dependentParameter, true, true, true);

                UpdateChangedBy(DataSourceChangedByType.DocumentLocation);
                UpdateIsFavorite();
                IsLocationsPopupOpen = false;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unable to set data source path from selected location");
            }
        }

        #endregion Locations

        #region Home GDB

        public bool ShowGenerateHomeGdbLocationCommand => _dataSourceParameter != null;

        /// <summary>
        /// Only acts for dataset sources. With a current path it keeps the file name and moves it
        /// into the project's default geodatabase; without one it queues the default path.
        /// </summary>
        public IAsyncCommand GenerateHomeGdbLocationCommand => _generateHomeGdbLocationCommand ??= CommandBase.CreateAsyncCommand(async () =>
        {
            if (_dataSourceParameter == null)
            {
                return;
            }

            var parameter = PrimaryParam;
            var dependentParameter = parameter.HostParameters.FirstOrDefault();
            if (!string.IsNullOrEmpty(DataSourcePath))
            {
                string geodatabasePath, defaultName;
                (geodatabasePath, defaultName) = (IoPath.GetDirectoryName(DataSourcePath), IoPath.GetFileName(DataSourcePath));

                // If the folder is not accepted as a geodatabase path, the extension is dropped,
                // so "Roads.shp" becomes "Roads"; a name already inside a geodatabase is kept as
                // is.
                if (!DatasetUtilities.IsValidGeodatabasePath(geodatabasePath))
                {
                    defaultName = IoPath.GetFileNameWithoutExtension(defaultName);
                }

                // An empty name, as with a path ending in a separator, falls back to the queued
                // default.
                if (!string.IsNullOrEmpty(defaultName))
                {
                    await SetDataSourcePath(IoPath.Combine(ArcGIS.Desktop.Core.Project.Current.DefaultGeodatabasePath, defaultName));
                }
                else
                {
                    await LayerSourceHelpers.QueueDefaultAsync(_pathPostfix, parameter, dependentParameter, true, true, true);
                }
            }
            else
            {
                await LayerSourceHelpers.QueueDefaultAsync(_pathPostfix, parameter, dependentParameter, true, true, true);
            }

            // Runs on every branch, after SetDataSourcePath may already have recorded a Keyboard
            // change for the same action.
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

        /// <summary>
        /// Every open or close first unhooks favorites items that are no longer favorite, then
        /// syncs history and favorites in both directions, and clears the current item of the
        /// history view so no entry stays highlighted.
        /// </summary>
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

                OnPropertyChanging(nameof(IsHistoryPopupOpen));
                _isHistoryPopupOpen = value;
                OnPropertyChanged(nameof(IsHistoryPopupOpen));

                var toRemove = Favorites.Items.Where(item => !item.IsFavorite);
                foreach (var item in toRemove)
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                History.Update(Favorites);
                Favorites.Update(History);
                CollectionViewSource.GetDefaultView(History.Items).MoveCurrentTo(null);
            }
        }

        /// <summary>
        /// The popup is closed before the path is set, so the lists are synced first; any exception
        /// from the open is discarded.
        /// </summary>
        private async void HistorySelectionChanged(object sender, EventArgs e)
        {
            DataSourceItem selectedItem = History.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }

            try
            {
                string path = selectedItem.Value;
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

        /// <summary>
        /// SetProperty returns false when the value is unchanged, which skips the save and sync
        /// entirely.
        /// </summary>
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

                var toRemove = Favorites.Items.Where(item => !item.IsFavorite);
                foreach (var item in toRemove)
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                try
                {
                    // Saves favorites, then pushes them into history so flags toggled in the popup
                    // show up in both lists.
                    Favorites.Save();
                    History.Update(Favorites);

                    // When the current path is not a favorite, the favorites selection is cleared
                    // under the counter so the resulting selection change cannot rewrite the path.
                    if (!IsFavorite)
                    {
                        _preventDataSourcePathChanging++;
                        try
                        {
                            Favorites.SelectedItem = null;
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
                finally
                {
                    // Runs even after a failed save, so the favorites view never keeps a current
                    // item.
                    CollectionViewSource.GetDefaultView(Favorites.Items).MoveCurrentTo(null);
                }
            }
        }

        /// <summary>
        /// Same flow as HistorySelectionChanged, recorded as a favorites change.
        /// </summary>
        private async void FavoritesSelectionChanged(object sender, EventArgs e)
        {
            DataSourceItem selectedItem = Favorites.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }

            try
            {
                string path = selectedItem.Value;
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

        /// <summary>
        /// Mirrors a star toggled on the selected list item into IsFavorite; senders other than
        /// DataSourceItem are ignored.
        /// </summary>
        private void IsFavorite_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as DataSourceItem;
            if (item == null)
            {
                return;
            }

            IsFavorite = item.IsFavorite;
        }

        /// <summary>
        /// Uses the WPF weak event manager, listening only to the IsFavorite property; a null item
        /// is ignored in both directions.
        /// </summary>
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

        /// <summary>
        /// Offered only when the parameter has a value and no validation messages;
        /// OnParameterValidated raises its change notice after each validation.
        /// </summary>
        public bool ShowAddToFavoritesCommand => !Parameter.IsEmpty2 && !Messages.HasMessages();

        /// <summary>
        /// Expects a boxed bool: true adds the current path to favorites, false removes it; any
        /// other argument does nothing.
        /// </summary>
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

        /// <summary>
        /// Goes through SetDataSourcePath, so clearing an already empty path records nothing.
        /// </summary>
        public ICommand ClearContentCommand => _clearContentCommand ??= CommandBase.CreateAsyncCommand(() => SetDataSourcePath(string.Empty), null, false);

        #region Default

        public bool ShowGenerateDefaultLocationCommand => false;

        /// <summary>
        /// Needs a host parameter; without one the command returns without doing anything.
        /// </summary>
        public ICommand GenerateDefaultLocationCommand => _generateDefaultLocationCommand ??= CommandBase.CreateAsyncCommand(async () =>
        {
            var parameter = PrimaryParam;
            var dependentParameter = parameter.HostParameters.FirstOrDefault();
            if (dependentParameter == null)
            {
                return;
            }

            await LayerSourceHelpers.DispatchAsync(_pathPostfix, parameter, dependentParameter, true, true);
        }, null, false);

        #endregion Default

        #region State Synchronization

        /// <summary>
        /// Takes the descriptor from the dataset source asynchronously, or from the file parameter
        /// directly. Paths are matched with current-culture case-insensitive comparison.
        /// </summary>
        internal async Task AddToFavorites()
        {
            string value = DataSourcePath;
            DataSourceDescriptor descriptor = new DataSourceDescriptor();
            if (_dataSourceParameter != null)
            {
                descriptor = await _dataSourceParameter.DescribeAsync();
            }
            else if (_fileParameter != null)
            {
                descriptor = _fileParameter.Descriptor;
            }

            var historyItem = History.Items.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.CurrentCultureIgnoreCase));
            if (historyItem != null)
            {
                historyItem.IsFavorite = true;
            }

            // Pushes the new flag from history into favorites before the favorites lookup, so the
            // item may already exist there.
            History.Update(Favorites);

            var favoriteItem = Favorites.Items.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.CurrentCultureIgnoreCase));
            // An existing favorite is only re-flagged; CheckIfFavorite is not called on this
            // branch, so selections stay as they were.
            if (favoriteItem != null)
            {
                favoriteItem.IsFavorite = true;
                return;
            }

            // New favorites use the path as both name and value; CheckIfFavorite then selects it
            // in both lists and sets IsFavorite to true.
            Favorites.Add(new DataSourceItem
            {
                Name = value,
                Value = value,
                IsFavorite = true,
                DataSourceDescriptor = descriptor
            });

            CheckIfFavorite(value);
        }

        /// <summary>
        /// Clears the flag only on the items currently selected in each list and does not save; the
        /// save happens when the favorites popup changes state or on dispose.
        /// </summary>
        internal void RemoveFromFavorites()
        {
            if (string.IsNullOrWhiteSpace(DataSourcePath))
            {
                return;
            }

            if (History.SelectedItem != null)
            {
                History.SelectedItem.IsFavorite = false;
            }

            History.Update(Favorites);

            if (Favorites.SelectedItem != null)
            {
                Favorites.SelectedItem.IsFavorite = false;
            }
        }

        /// <summary>
        /// Skipped for disabled parameters and empty paths. The new entry carries the current
        /// IsFavorite, and its matching history item is selected and watched for star changes.
        /// </summary>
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
                descriptor = await _dataSourceParameter.DescribeAsync();
            }
            else if (_fileParameter != null)
            {
                descriptor = _fileParameter.Descriptor;
            }

            // Raised while the history selection changes, so that change cannot rewrite the path.
            _preventDataSourcePathChanging++;
            try
            {
                var item = new DataSourceItem
                {
                    Name = path,
                    Value = path,
                    IsFavorite = IsFavorite,
                    DataSourceDescriptor = descriptor
                };

                History.Add(item);
                History.SelectedItem = History.Items.FirstOrDefault(x => string.Equals(x.Value, path, StringComparison.CurrentCultureIgnoreCase));
                ToggleIsFavoritePropertyChangedEvent(History.SelectedItem, true);
            }
            finally
            {
                _preventDataSourcePathChanging--;
            }
        }

        #endregion State Synchronization

        /// <summary>
        /// True when there is no error and either a value is present or the parameter is optional;
        /// an empty required parameter gives false.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Error))
                {
                    if (Parameter.IsEmpty2)
                    {
                        return Parameter.Kind == ParameterType.Optional;
                    }
                    return true;
                }
                return false;
            }
        }

        protected override void OnParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            OnPropertyChanged(nameof(ShowAddToFavoritesCommand));
        }

        /// <summary>
        /// Runs once: detaches handlers, pushes history into favorites, then saves favorites, so
        /// flags changed in history are kept.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                var locationsViewModel = LocationsViewModel;
                if (locationsViewModel != null)
                {
                    locationsViewModel.Selected -= OnLocationSelectionChanged;
                }

                var history = History;
                if (history != null)
                {
                    history.SelectionChanged -= HistorySelectionChanged;
                    ToggleIsFavoritePropertyChangedEvent(history.SelectedItem, false);
                    history.Update(Favorites);
                }

                var favorites = Favorites;
                if (favorites != null)
                {
                    favorites.SelectionChanged -= FavoritesSelectionChanged;
                    foreach (var item in favorites.Items)
                    {
                        ToggleIsFavoritePropertyChangedEvent(item, false);
                    }

                    favorites.Save();
                }

                var parameter = PrimaryParam;
                if (parameter != null)
                {
                    parameter.ValueChanged -= Parameter_ValueChanged;
                    parameter.PropertyChanged -= Parameter_PropertyChanged;
                    ((ToolParameter2)parameter).HostChanged -= Parameter_DependentParameterChanged;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reports which route set the path under the OutputDataPathChangedBy key.
        /// </summary>
        private void UpdateChangedBy(DataSourceChangedByType changedBy)
        {
            InvokeStatisticsPropertyChanged(OutputDataPathChangedBy, changedBy);
        }

        #region Data

        /// <summary>
        /// Detaches the old list's handler before replacing it, so the replaced list holds no
        /// handler from this view model; the same pattern is used for favorites.
        /// </summary>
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

        /// <summary>
        /// Drops the watchers on the old selections, selects the entries matching the value in both
        /// lists, sets IsFavorite from whether favorites matched, then watches the new selections.
        /// For example, "C:\A.gdb\Roads" matches a stored "c:\a.gdb\roads".
        /// </summary>
        private void CheckIfFavorite(string value)
        {
            // The selection changes below run under the counter, so selection handlers cannot
            // rewrite the path.
            _preventDataSourcePathChanging++;
            try
            {
                ToggleIsFavoritePropertyChangedEvent(History.SelectedItem, false);
                ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedItem, false);

                History.SelectedItem = History.Items.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.CurrentCultureIgnoreCase));
                Favorites.SelectedItem = Favorites.Items.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.CurrentCultureIgnoreCase));

                IsFavorite = Favorites.SelectedItem != null;

                ToggleIsFavoritePropertyChangedEvent(History.SelectedItem, true);
                ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedItem, true);
            }
            finally
            {
                _preventDataSourcePathChanging--;
            }
        }

        /// <summary>
        /// Resyncs the selections and the favorite flag with whatever path the parameter now holds.
        /// </summary>
        internal void UpdateIsFavorite()
        {
            string path = DataSourcePath;
            CheckIfFavorite(path);
        }

        #endregion Data

        #region Validation

        /// <summary>
        /// Casts the parameter to ToolParameter2 and runs its validation; it is called when a host
        /// parameter changes.
        /// </summary>
        private Task Validate()
        {
            return ((ToolParameter2)(object)Parameter).Validate();
        }

        #endregion Validation
    }
}
