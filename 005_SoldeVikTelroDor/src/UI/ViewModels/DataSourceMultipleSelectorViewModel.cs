/*
 * Backs a parameter page that edits one multi-source data parameter. It keeps a list of per-source
 * view models, history and favorites popups, a map-content popup and an entry box for a new path.
 * The constructor stores the parameter and optional map holder, wires handlers and fills the
 * items. It builds the map-content view model and then subscribes to the list's and the
 * parameter's change events. Validation results from the base page are pushed down into every
 * per-source view model, and Complete and Error report the page state from the parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Events;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Utilities;
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
    {
        private readonly IDataSourceCollection2 dataSource;
        private readonly IMapHolder mapSource;

        /// <summary>
        /// Plain backing field with no change notification, so bindings are not told when
        /// ChangedByStatisticsProperty is set.
        /// </summary>
        private StatisticsPropertyType? statisticsProperty;
        public StatisticsPropertyType? ChangedByStatisticsProperty
        {
            get { return statisticsProperty; }
            set { statisticsProperty = value; }
        }

        private bool _useSelectedTocLayers = true;
        public bool UseSelectedTocLayers
        {
            // The effective value needs both the local flag and the global behavior setting. With
            // the setting off it reads false even though the local flag defaults to true.
            get { return _useSelectedTocLayers && XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc; }
            set
            {
                _useSelectedTocLayers = value;
            }
        }

        public override bool Complete
        {
            // For example, a required parameter with zero sources is incomplete, while an optional
            // one with zero sources is complete. Any parameter with one or more sources is
            // complete once the base check passes.
            get
            {
                if (!base.Complete)
                    return false;
                if (dataSource.Sources.Count > 0)
                    return true;
                return dataSource.Kind == ParameterType.Optional;
            }
        }

        private ObservableCollection<SingleDataSourceViewModel> dataSources = new ObservableCollection<SingleDataSourceViewModel>();
        public ObservableCollection<SingleDataSourceViewModel> DataSources
        {
            get => dataSources;
            set => dataSources = value;
        }

        /// <summary>
        /// True only when a map holder was passed to the constructor.
        /// </summary>
        public bool ShowMapContentCommand => mapSource != null;

        private readonly TocViewModel tocViewModel;
        public TocViewModel MapContentViewModel => tocViewModel;

        private ItemListControlViewModel _history;
        public ItemListControlViewModel History
        {
            get { return _history; }
            private set { _history = value; }
        }

        private ItemListControlViewModel _favorites;
        public ItemListControlViewModel Favorites
        {
            get { return _favorites; }
            private set { _favorites = value; }
        }
        private string _quickLinksLabel;
        public string QuickLinksLabel
        {
            // An empty or null label falls back to the localized input quick-links label.
            get { return string.IsNullOrEmpty(_quickLinksLabel) ? UI.Properties.Resources.MultipleDataSourceSelector_QuickLinks_Label_Input : _quickLinksLabel; }
            set { SetProperty(ref _quickLinksLabel, value, () => QuickLinksLabel); }
        }

        private bool _isMapContentPopupOpen;
        public bool IsMapContentPopupOpen
        {
            get { return _isMapContentPopupOpen; }
            set
            {
                // The early return keeps a repeated assignment of the same value from starting
                // another load or unload.
                if (value == _isMapContentPopupOpen)
                    return;
                _isMapContentPopupOpen = value;

                // Opening starts LoadTocViewModel and closing starts UnloadTocViewModel without
                // awaiting it. Faults are only logged through the continuation, and the change
                // notification below is raised before the task finishes.
                var task = value ? LoadTocViewModel() : UnloadTocViewModel();
                task.ContinueWith(a => Log.Error(a.Exception), TaskContinuationOptions.OnlyOnFaulted);

                OnPropertyChanged(() => IsMapContentPopupOpen);
            }
        }

        private bool isHistoryPopupOpen;
        /// <summary>
        /// Gets or sets a value that determines if the history popup is open.
        /// </summary>
        public bool IsHistoryPopupOpen
        {
            get { return isHistoryPopupOpen; }
            set
            {
                // SetProperty returns false when the value is unchanged, so the synchronization
                // below runs only on a real toggle.
                if (!SetProperty(ref isHistoryPopupOpen, value, () => IsHistoryPopupOpen))
                    return;

                try
                {
                    // Selection is cleared before Favorites.Update is called with History. A
                    // failure is logged and swallowed so the popup state change still stands.
                    History.ClearSelection();
                    Favorites.Update(History);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
                // Repeated outside the try so the history selection ends up cleared even when the
                // update threw.
                History.ClearSelection();
            }
        }

        private bool isFavoritesPopupOpen;
        /// <summary>
        /// Gets or sets a value that determines if the favorites popup is open.
        /// </summary>
        public bool IsFavoritesPopupOpen
        {
            get { return isFavoritesPopupOpen; }
            set
            {
                if (!SetProperty(ref isFavoritesPopupOpen, value, () => IsFavoritesPopupOpen))
                    return;

                // Items no longer flagged as favorite are dropped on each toggle. ToList takes a
                // snapshot so Remove does not change the sequence being enumerated, and the
                // foreach casts each item to DataSourceItem.
                foreach (DataSourceItem item in Favorites.Items.Where(a => !a.IsFavorite).ToList())
                    Favorites.Remove(item);

                try
                {
                    Favorites.ClearSelection();
                    History.Update(Favorites);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
                // Repeated outside the try so the favorites selection ends up cleared even when
                // History.Update threw.
                Favorites.ClearSelection();
            }
        }

        private string newPathWatermark;
        public string NewPathWatermark
        {
            // With no explicit watermark, the parameter's label is shown.
            get { return string.IsNullOrEmpty(newPathWatermark) ? dataSource.Label : newPathWatermark; }
            set { SetProperty(ref newPathWatermark, value, () => NewPathWatermark); }
        }

        private string _newPathTooltip;
        public string NewPathTooltip
        {
            // With no explicit tooltip, the parameter's tooltip is shown.
            get { return string.IsNullOrEmpty(_newPathTooltip) ? dataSource.Tooltip : _newPathTooltip; }
            set { SetProperty(ref _newPathTooltip, value, () => NewPathTooltip); }
        }

        private string _newPath;
        public string NewPath
        {
            get { return _newPath; }
            set { SetProperty(ref _newPath, value, () => NewPath); }
        }

        private bool _showAddNewPathCommand = true;
        public bool ShowAddNewPathCommand
        {
            get { return _showAddNewPathCommand; }
            set { SetProperty(ref _showAddNewPathCommand, value, () => ShowAddNewPathCommand); }
        }

        private bool _showFavoritesCommand = true;
        public bool ShowFavoritesCommand
        {
            get { return _showFavoritesCommand; }
            set { SetProperty(ref _showFavoritesCommand, value, () => ShowFavoritesCommand); }
        }

        private bool showHistoryCommand = true;
        public bool ShowHistoryCommand
        {
            get { return showHistoryCommand; }
            set { SetProperty(ref showHistoryCommand, value, () => ShowHistoryCommand); }
        }
        /// <summary>
        /// Created lazily on first read. It reports false until the parameter's asynchronous
        /// HasSelection value arrives.
        /// </summary>
        public AsyncProperties.AsyncProperty<bool> _showUseSelection;
        public AsyncProperties.AsyncProperty<bool> ShowUseSelection
        {
            get
            {
                if (_showUseSelection == null)
                    _showUseSelection = new AsyncProperties.AsyncProperty<bool>(() => dataSource.HasSelection.GetValueAsync(), false);
                return _showUseSelection;
            }
        }

        public bool UseSelection
        {
            get { return dataSource.UseSelection; }
            set
            {
                // The setter writes through to the parameter and raises the notification even when
                // the value did not change.
                if (this.dataSource != null)
                    dataSource.UseSelection = value;
                OnPropertyChanged(() => this.UseSelection);
            }
        }

        private ICommand _addNewPath;
        public ICommand AddNewPath
        {
            // Each command is built once and cached so bindings always get the same instance. This
            // one passes the current NewPath text at execution time.
            get { return _addNewPath ?? (_addNewPath = new RelayCommand(_ => dataSourceSelector_FilterTextDebouncedChanged(NewPath))); }
        }

        private ICommand _remove;
        public ICommand Remove
        {
            get { return _remove ?? (_remove = new RelayCommand(HandleSourceChange)); }
        }

        private ICommand _addToFavorites;
        public ICommand AddToFavorites
        {
            get { return _addToFavorites ?? (_addToFavorites = new RelayCommand(ApplyTextFilterAsync)); }
        }

        private ICommand _removeFromFavorites;
        public ICommand RemoveFromFavorites
        {
            get { return _removeFromFavorites ?? (_removeFromFavorites = new RelayCommand(ProcessSingleSourceAsync)); }
        }

        private ICommand _catalog;
        public ICommand CatalogCommand
        {
            get { return _catalog ?? (_catalog = new RelayCommand(RefreshDataSourcesAsync)); }
        }

        public DataSourceMultipleSelectorViewModel(IDataSourceCollection2 dataSourceParameter, IMapHolder mapSource)
            : base(new IParameter[] { dataSourceParameter })
        {
            if (dataSourceParameter == null)
                throw new ArgumentNullException(nameof(dataSourceParameter));
            this.dataSource = dataSourceParameter;
            this.mapSource = mapSource;

            // Handlers are attached and items refreshed before the map-content view model is
            // created. Any changes RefreshItems makes to DataSources happen before
            // OnCollectionChanged is subscribed.
            AttachHandlers();
            RefreshItems();
            tocViewModel = CreateToc();
            DataSources.CollectionChanged += OnCollectionChanged;
            dataSource.PropertyChanged += OnViewModelPropertyChanged;
            dataSource.ValueChanged += OnMessageReceivedAsync;
        }

        protected override void OnParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            // Only results that are an IValidationResultSet<string> are handled; any other
            // validation result is ignored without refreshing messages.
            if (!(validationResult is IValidationResultSet<string> error))
                return;
            foreach (SingleDataSourceViewModel d in this.DataSources)
                d.UpdateMessages(error);
            // Raised after every source has its messages so bound views re-read Error.
            OnPropertyChanged(() => Error);
        }
        public override string Error
        {
            // Recomputed through GetError on every read rather than cached.
            get { return GetError(); }
        }
    }
}
