/*
 * Presents the domains of one geodatabase store in a filterable, sorted WPF list and turns list
 * commands into edits on the store. CreateDomainCollection wraps each store definition in a
 * DomainViewModel, snapshots the definitions into DomainsOriginal, and builds a default collection
 * view whose filter is DoesMatchFilters. Commands add, delete, restore, reset, copy and paste
 * domains through the store and keep the view models in step with it. Deleted domains stay in the
 * list flagged IsDeleted so they can be restored. ApplyChanges validates through the store and
 * then rebuilds every view model. ChangeDatabase must unsubscribe before loading a new workspace
 * and rebuilding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class DomainManagerViewModel
        : BaseViewModel<GeodatabaseDomainStore>, IOptionsProvider, IHelp, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Name of the custom clipboard format under which CopyDomains stores the XML and from
        /// which PasteDomains reads it back, so both commands must use this same constant.
        /// </summary>
        internal const string ClipboardDomainFormatName = "XToolsPro_XmlDomains";

        private DomainViewModel _selectedDomain;
        private string _filter;
        /// <summary>
        /// Definition the selected domain wrapped just before its Type or FieldType changed; set in
        /// SelectedDomainPropertyChanging and consumed and cleared in
        /// SelectedDomainPropertyChanged.
        /// </summary>
        private DomainDefinition _changingTypeDomain;
        private bool _isBusy;
        private bool _isSearchingForUsages;
        private bool _isSearchingForHasUsage;
        /// <summary>
        /// Time of the last CanDeleteDomain check on the selected domain; CanDeleteDomains reuses
        /// _lastSelectedDomainCanDelete for up to 10 seconds after it, and the SelectedDomain
        /// setter clears both fields.
        /// </summary>
        private DateTime? _lastCanDeleteCheckTimestamp;
        private bool _lastSelectedDomainCanDelete;
        private bool _showDomainsWithErrors;
        private bool _showUnusedDomains;
        private bool _showCodedValueDomains;
        private bool _showRangeDomains;
        /// <summary>
        /// Set once by Dispose(bool) so that a second Dispose call does not unsubscribe again.
        /// </summary>
        private bool _disposed;

        private ICollectionView _domainCollectionView;
        private bool _isAvailableDatabasesPopupOpen;
        private string _domainsUsageSearchText;

        #endregion

        #region Constructors

        /// <summary>
        /// Throws ArgumentNullException when the store is null; the map source and history may be
        /// null here because they are only passed on.
        /// </summary>
        public DomainManagerViewModel(GeodatabaseDomainStore domainManager, IEnumerable<string> databasesHistory, IMapHolder mapSource)
        {            
            if (domainManager == null)
                throw new ArgumentNullException(nameof(domainManager));

            Model = domainManager;
            MapSource = mapSource;
            Tool = XtSingleton<DomainManagerTool>.Instance;
            AvailableDatabases = new AvailableDatabasesViewModel(Model.DomainNames, databasesHistory);
            DomainUsage = new DomainUsageRootViewModel(this);

            // nameof yields just "DisplayName", so this one sort key serves all three option views
            // whatever the generic argument.
            var nameKeySelector = nameof(EnumUIItem<SoldeVik.TelroDor.Objects.Data.FieldType>.DisplayName);

            // Each option view is sorted by display name and filtered against the selected domain;
            // the SelectedDomain setter and SelectedDomainPropertyChanged call Refresh so the
            // filters are applied again.
            FieldTypes = CollectionViewSource.GetDefaultView(EnumUIItem<DomainFieldType>.Wrap(null));            
            FieldTypes.SortDescriptions.Add(new SortDescription(nameKeySelector, ListSortDirection.Ascending));
            FieldTypes.Filter = item => IsFieldTypeValid(item);

            MergePolicies = CollectionViewSource.GetDefaultView(EnumUIItem<DomainMergePolicy>.Wrap(null));
            MergePolicies.SortDescriptions.Add(new SortDescription(nameKeySelector, ListSortDirection.Ascending));
            MergePolicies.Filter = policy => IsMergePolicyValid(policy);

            SplitPolicies = CollectionViewSource.GetDefaultView(EnumUIItem<DomainSplitPolicy>.Wrap(null));
            SplitPolicies.SortDescriptions.Add(new SortDescription(nameKeySelector, ListSortDirection.Ascending));
            SplitPolicies.Filter = policy => IsSplitPolicyValid(policy);

            // Must run after the option views exist, because selecting the first domain refreshes
            // FieldTypes, MergePolicies and SplitPolicies.
            CreateDomainCollection();

            // Help, Customize and Feedback are always offered; CheckVideoOption may append a video
            // option later, which is why this is an observable collection.
            var options = new ObservableCollection<IOption>();
            options.Add(new HelpOption());
            options.Add(new CustomizeOption(Tool));
            options.Add(new FeedbackOption());
            Options = options;

            DisplayName = Tool.DisplayName;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the user selects a database.
        /// </summary>
        public event EventHandler<DatabasePathSelectedEventArgs> DatabaseSelected;
        #endregion

        #region Public Properties

        public IMapHolder MapSource { get; }
        public DomainManagerTool Tool { get; }
        private string ToolName => Tool.Name;
        public string Caption => Tool.Title;
        public string DisplayName { get; }

        /// <summary>
        /// Either an ObservableCollection or, for a read-only store, a ReadOnlyObservableCollection
        /// over it; both raise collection-change events, which CreateDomainCollection relies on.
        /// </summary>
        private IList<DomainViewModel> Domains { get; set; }
        /// <summary>
        /// Snapshot of the store's definitions taken when the collection was built and after each
        /// successful apply; Reset compares against it to decide between an in-place reset and a
        /// replacement.
        /// </summary>
        private DomainDefinition[] DomainsOriginal { get; set; }

        public AvailableDatabasesViewModel AvailableDatabases { get; }
        public ICollectionView DomainCollectionView
        {
            get
            {
                return _domainCollectionView;
            }
            set
            {
                if (ReferenceEquals(_domainCollectionView, value))
                    return;

                _domainCollectionView = value;
                OnPropertyChanged();
            }
        }

        public string DomainsUsageSearchText
        {
            get { return _domainsUsageSearchText; }
            set
            {
                if (string.Equals(value, _domainsUsageSearchText))
                    return;

                OnPropertyChanging();
                _domainsUsageSearchText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each of the four Show* setters raises HasActiveFilters, records a statistic only when
        /// the flag is switched on, and refreshes the list.
        /// </summary>
        public bool ShowDomainsWithErrors
        {
            get { return _showDomainsWithErrors; }
            set
            {
                if (value == _showDomainsWithErrors)
                    return;

                OnPropertyChanging();
                _showDomainsWithErrors = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasActiveFilters));
                if (value == true)
                    StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterDomainsByError);
                RefreshDomainsList();
            }
        }

        public bool ShowUnusedDomains
        {
            get { return _showUnusedDomains; }
            set
            {
                if (value == _showUnusedDomains)
                    return;

                OnPropertyChanging();
                _showUnusedDomains = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasActiveFilters));
                if (value == true)
                    StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterDomainsByFilterEditor);
                RefreshDomainsList();
            }
        }

        public bool ShowCodedValueDomains
        {
            get { return _showCodedValueDomains; }
            set
            {
                if (value == _showCodedValueDomains)
                    return;

                // Coded-value and range filters exclude each other: turning this on first switches
                // ShowRangeDomains off, which refreshes once, and this setter then refreshes again
                // with the new flag.
                if (value)
                    ShowRangeDomains = false;

                OnPropertyChanging();
                _showCodedValueDomains = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasActiveFilters));
                if (value == true)
                    StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterDomainsByFilterEditor); 
                RefreshDomainsList();
            }
        }

        public bool ShowRangeDomains
        {
            get { return _showRangeDomains; }
            set
            {
                if (value == _showRangeDomains)
                    return;

                // Mirror of the rule in ShowCodedValueDomains: setting this true first clears the
                // coded-value filter.
                if (value)
                    ShowCodedValueDomains = false;

                OnPropertyChanging();
                _showRangeDomains = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasActiveFilters));
                if (value == true)
                    StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterDomainsByFilterEditor);
                RefreshDomainsList();
            }
        }

        public DomainViewModel SelectedDomain
        {
            get
            {
                return _selectedDomain;
            }
            set
            {
                if (ReferenceEquals(_selectedDomain, value))
                    return;

                // Handlers are removed from the old domain before the new one is stored so that
                // edits to a previously selected domain no longer reach this view model; weak
                // managers keep the domain from holding this view model alive.
                var oldValue = _selectedDomain;
                if (oldValue != null)
                {
                    WeakEventManager<DomainViewModel, PropertyChangingEventArgs>.RemoveHandler(oldValue, nameof(INotifyPropertyChanging.PropertyChanging), SelectedDomainPropertyChanging);
                    PropertyChangedEventManager.RemoveHandler(oldValue, SelectedDomainPropertyChanged, string.Empty);
                }

                OnPropertyChanging();
                _selectedDomain = value;
                // The cached delete permission belongs to the previous selection, so it is dropped
                // and recomputed on the next CanDeleteDomains call.
                _lastCanDeleteCheckTimestamp = default(DateTime?);
                _lastSelectedDomainCanDelete = false;
                // The option filters read SelectedDomain, so the refresh must come after the new
                // value is stored.
                FieldTypes.Refresh();
                MergePolicies.Refresh();
                SplitPolicies.Refresh();

                if (_selectedDomain != null)
                {
                    WeakEventManager<DomainViewModel, PropertyChangingEventArgs>.AddHandler(_selectedDomain, nameof(INotifyPropertyChanging.PropertyChanging), SelectedDomainPropertyChanging);
                    PropertyChangedEventManager.AddHandler(_selectedDomain, SelectedDomainPropertyChanged, string.Empty);
                }

                OnPropertyChanged();
                // The usage panel and the editable-property flags both depend on the new selection
                // and are updated only after listeners have seen the change.
                DomainUsage.OnSelectedDomainChanged();
                UpdateSelectedDomainEditableProperties();
            }
        }

        public DomainEditableProperties SelectedDomainEditableProperties { get; private set; }

        public bool IsAvailableDatabasesEmpty
        {
            get { return AvailableDatabases.IsEmpty; }
        }

        public bool IsAvailableDatabasesPopupOpen
        {
            get
            {
                return _isAvailableDatabasesPopupOpen;
            }
            set
            {
                if (value == _isAvailableDatabasesPopupOpen)
                    return;

                OnPropertyChanging();
                _isAvailableDatabasesPopupOpen = value;
                OnPropertyChanged();
            }
        }

        public string DatabasePath
        {
            get { return Model.WorkspacePath; }
        }

        public string DatabaseName
        {
            get
            {
                // Trailing separators are trimmed first so that a path such as C:\data\db.gdb\
                // still yields db.gdb instead of an empty name.
                var v = DatabasePath;
                if (v == null)
                    return null;

                var tuple = Tuple.Create(System.IO.Path.GetFileName(v.TrimEnd('\\', '/')), System.IO.Path.GetDirectoryName(v));
                if (tuple == null)
                    return null;

                return tuple.Item1;
            }
        }

        /// <summary>
        /// Gets value indicating thee whether the user has selected a
        /// database or not.
        /// </summary>
        public bool IsDatabaseSelected
        {
            // An empty path counts the same as no database.
            get { return !string.IsNullOrEmpty(DatabasePath); }
        }

        public string Filter
        {
            get { return _filter; }
            set
            {
                // The value is trimmed and compared ignoring case, so "  Roads " and "roads" after
                // "Roads" are treated as no change: nothing is refreshed and the stored casing
                // stays as it was.
                value = value == null ? null : value.Trim();                
                if (string.Equals(_filter, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                OnPropertyChanging();
                _filter = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasActiveFilters));
                RefreshDomainsList();
                // The keyboard-filter statistic is counted on every non-empty change, including
                // each edit of the text.
                if (!string.IsNullOrEmpty(_filter))
                    StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterDomainsByKeyboard);
            }
        }

        public ObservableCollection<DomainFilterViewModel> Filters { get; } = new ObservableCollection<DomainFilterViewModel>();

        public bool HasActiveCustomFilters
        {
            // Computed from the filter items, so changes to them are surfaced only through
            // NotifyHasActiveCustomFiltersChanged.
            get { return Filters.Any(f => f.IsActive); }
            set { }
        }

        /// <summary>
        /// True when any custom filter, type filter, unused or error filter is active, or the text
        /// filter is non-empty; DeactivateAllFilters clears every one of these inputs.
        /// </summary>
        public bool HasActiveFilters
        {
            get
            {
                if (HasActiveCustomFilters || ShowCodedValueDomains || ShowRangeDomains)
                    return true;

                if (ShowUnusedDomains)
                    return true;

                if (ShowDomainsWithErrors)
                    return true;

                return !string.IsNullOrEmpty(Filter);
            }
        }
        /// <summary>
        /// First number is the items passing the view filter, second is all view models including
        /// deleted ones; for example 3 visible of 10 loaded gives the resource text with 3 and 10.
        /// </summary>
        public string DomainCountText => string.Format(System.Globalization.CultureInfo.CurrentCulture, SoldeVik.TelroDor.Properties.Resources.Domains_Count, DomainCollectionView.Cast<object>().Count(), Domains.Count);

        public bool HasAnyErrors
        {
            // Deleted domains are ignored, so deleting the only faulty domain clears this flag.
            get { return Domains.Any(x => !x.IsDeleted && x.HasErrors); }
        }
        
        public ICollectionView FieldTypes { get; }
        public ICollectionView MergePolicies { get; }
        public ICollectionView SplitPolicies { get; }
        
        public DomainUsageRootViewModel DomainUsage { get; }
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                if (_isBusy == value)
                    return;

                OnPropertyChanging();
                _isBusy = value;

                // Caption is raised together with IsBusy; CanApplyChanges also reads IsBusy.
                OnPropertyChanged(nameof(IsBusy), nameof(Caption));
            }
        }
        public bool IsSearchingForUsages
        {
            get
            {
                return _isSearchingForUsages;
            }
            set
            {
                if (_isSearchingForUsages == value)
                    return;

                OnPropertyChanging();
                _isSearchingForUsages = value;
                OnPropertyChanged();
            }
        }
        public bool IsSearchingForHasUsage
        {
            get
            {
                return _isSearchingForHasUsage;
            }
            set
            {
                if (_isSearchingForHasUsage == value)
                    return;

                OnPropertyChanging();
                _isSearchingForHasUsage = value;
                OnPropertyChanged();
            }
        }
        public bool HasPendingChanges
        {
            get { return Model.HasChanges(); }
        }
        public bool CanApplyChanges
        {
            // Applying is offered only when the store reports changes and no apply is already
            // running.
            get { return HasPendingChanges && !IsBusy; }
        }

        #endregion

        #region Commands
        private ICommand _selectDatabaseCommand;
        public ICommand SelectDatabaseCommand
        {
            get
            {
                // Commands are created lazily on first access and then reused, so each property
                // always returns the same instance.
                return _selectDatabaseCommand ?? (_selectDatabaseCommand = new RelayCommand(parameter =>
                {
                    // The parameter is cast to string and passed to listeners, which do the
                    // loading; the popup is closed whether or not anyone listens.
                    var handler = DatabaseSelected;
                    if (handler != null)
                        handler(this, new DatabasePathSelectedEventArgs((string)parameter));

                    IsAvailableDatabasesPopupOpen = false;
                }));
            }
        }

        private ICommand _addNewDomainCmd;
        public ICommand AddNewDomain
        {
            get
            {
                return _addNewDomainCmd ?? (_addNewDomainCmd = new RelayCommand(p =>
                {
                    var vm = p as DomainViewModel;
                    // A view model passed as the parameter is added as is; otherwise a new domain
                    // is built from the tool's defaults.
                    var domain = vm ?? CreateNewDomain(Tool.DomainType);
                    // The definition is registered in the store before the view model is added, so
                    // that handlers reacting to the collection change see it in the store.
                    Model.AddDomain(domain.Model);

                    Domains.Add(domain);
                    SelectDomain(domain);
                    OnPropertyChanged(nameof(HasAnyErrors));
                }, d => IsDatabaseSelected && !(Domains == null || Domains.Count == 0)));
            }
        }

        private ICommand _deleteDomainsCmd;
        public ICommand DeleteDomains
        {
            get
            {
                return _deleteDomainsCmd ?? (_deleteDomainsCmd = new RelayCommand(p =>
                {
                    if ((Domains == null || Domains.Count == 0))
                        return;

                    // The parameter may be a collection of view models, a single view model, or
                    // neither; in the last case nothing is deleted.
                    var selectedDomains = new List<DomainViewModel>();
                    var selectedDomains2 = p as IEnumerable;
                    if (selectedDomains2 != null)
                        selectedDomains.AddRange(selectedDomains2.OfType<DomainViewModel>());

                    var selectedDomain = p as DomainViewModel;
                    if (selectedDomain != null)
                        selectedDomains.Add(selectedDomain);

                    // Only domains the store allows to delete are processed; the rest are silently
                    // skipped.
                    foreach (var domainViewModel in selectedDomains.Where(d => Model.CanDeleteDomain(d.Model)))
                        Delete(domainViewModel);

                    // Forces WPF to query CanExecute again, since deletion changes which commands
                    // are available.
                    CommandManager.InvalidateRequerySuggested();
                }, CanDeleteDomains));
            }
        }
        private ICommand _restoreDomainCmd;
        public ICommand RestoreDomain
        {
            get
            {
                return _restoreDomainCmd ?? (_restoreDomainCmd = new RelayCommand(p =>
                {
                    var domainViewModel = p as DomainViewModel;
                    if (domainViewModel == null)
                        return;

                    Restore(domainViewModel);
                }, p => { var d = p as DomainViewModel; if (p is DomainViewModel == false) return false; return d.IsDeleted; }));
            }
        }
        private ICommand _restoreDomainsCmd;
        public ICommand RestoreDomains
        {
            get
            {
                return _restoreDomainsCmd ?? (_restoreDomainsCmd = new RelayCommand(p =>
                {
                    var a = p as IEnumerable;
                    if (a == null)
                        return;

                    // ToList takes a snapshot before Restore changes the view models, so the
                    // enumeration is not disturbed.
                    foreach (var domainViewModel in a.OfType<DomainViewModel>().Where(d => d.IsDeleted).ToList())
                        Restore(domainViewModel);
                }, p =>
                {
                    var a = p as IEnumerable;
                    return a != null && a.OfType<DomainViewModel>().Any(d => d.IsDeleted);
                }));
            }
        }

        private ICommand _resetDomainCmd;
        public ICommand ResetDomain
        {
            get
            {
                return _resetDomainCmd ?? (_resetDomainCmd = new RelayCommand(p =>
                {
                    var domainViewModel = p as DomainViewModel;
                    if (domainViewModel == null)
                        return;
                    
                    Reset(domainViewModel);
                }, p =>
                {
                    var domainViewModel = p as DomainViewModel;
                    if (domainViewModel == null)
                        return false;

                    // Reset is offered when the domain has unsaved edits or validation errors.
                    return domainViewModel.NeedsSave || domainViewModel.HasErrors;
                }));
            }
        }
        private ICommand _resetDomainsCmd;
        public ICommand ResetDomains
        {
            get
            {
                return _resetDomainsCmd ?? (_resetDomainsCmd = new RelayCommand(p =>
                {
                    var a = p as IEnumerable;
                    if (a == null)
                        return;

                    // Deleted domains are skipped; the snapshot matters because Reset may remove a
                    // view model from Domains and add a replacement.
                    foreach (var domainViewModel in a.OfType<DomainViewModel>().Where(d => !d.IsDeleted).ToList())
                        Reset(domainViewModel);
                }, p =>
                {
                    var a = p as IEnumerable;
                    return a != null && a.OfType<DomainViewModel>().Any(d => !d.IsDeleted && (d.NeedsSave || d.HasErrors));
                }));
            }
        }

        private ICommand _copyDomainsCmd;
        public ICommand CopyDomains
        {
            get
            {
                return _copyDomainsCmd ?? (_copyDomainsCmd = new RelayCommand(parameter =>
                {
                    try
                    {
                        // Only the definitions are serialized to one XML string, which is stored
                        // under the custom format so that other applications reading plain text do
                        // not receive it.
                        var domainViewModels = ((IList)parameter).OfType<DomainViewModel>();
                        var s = domainViewModels.Select(d => d.Model).XmlSerialize();
                        Clipboard.Clear();
                        var format = DataFormats.GetDataFormat(ClipboardDomainFormatName);
                        var dataObject = new DataObject();
                        dataObject.SetData(format.Name, s);
                        Clipboard.SetDataObject(dataObject);
                    }
                    catch (Exception ex)
                    {
                        // Serialization or clipboard failures are reported for the Domain Manager
                        // component instead of propagating into the command.
                        ex.Report(ComponentNames.DomainManager);
                    }
                },
                    parameter => parameter != null && ((IList)parameter).Count > 0
                ));
            }
        }
        private ICommand _pasteDomainsCmd;
        public ICommand PasteDomains
        {
            get
            {
                return _pasteDomainsCmd ?? (_pasteDomainsCmd = new RelayCommand(_ =>
                {
                    DomainViewModel selectedDomain;
                    // Anything that is not a non-empty string under the custom format is ignored.
                    var xmlDomains = Clipboard.GetData(ClipboardDomainFormatName) as string;
                    if (string.IsNullOrEmpty(xmlDomains)) 
                        return;

                    try
                    {
                        var domains = DomainExtensions.DeserializeDomains(xmlDomains);
                        foreach (var domain in domains)
                        {
                            // Each pasted domain gets a name the store considers unique, so
                            // pasting into the database it was copied from does not clash with the
                            // existing domain.
                            domain.Name = Model.GenerateUniqueName(domain.Name);
                            Model.AddDomain(domain);
                            selectedDomain = ToViewModel(domain);
                            Domains.Add(selectedDomain);
                            // Every pasted domain is selected in turn, so the last one that is
                            // visible in the filtered view ends up selected.
                            SelectDomain(selectedDomain);
                        }
                    }
                    catch
                    {
                    }

                    OnPropertyChanged(nameof(HasAnyErrors));
                }, _ => !(Domains == null || Domains.Count == 0) && Clipboard.ContainsData(ClipboardDomainFormatName)));
            }
        }

        private ICommand _deactivateAllFiltersCmd;
        public ICommand DeactivateAllFilters
        {
            get
            {
                return _deactivateAllFiltersCmd ?? (_deactivateAllFiltersCmd = new RelayCommand(_ =>
                {
                    // Each setter refreshes the list on its own; ShowRangeDomains is cleared
                    // before ShowCodedValueDomains, and neither triggers the mutual-exclusion path
                    // because both are being set false.
                    ShowDomainsWithErrors = false;
                    ShowUnusedDomains = false;
                    ShowRangeDomains = false;
                    ShowCodedValueDomains = false;

                    foreach (var filter in Filters)
                    {
                        filter.IsActive = false;
                    }

                    // The custom filters have no refresh of their own, so their state change is
                    // announced here and the final RefreshDomainsList applies it.
                    NotifyHasActiveCustomFiltersChanged();
                    // Setting an empty string also resets a null filter, because null and empty
                    // compare as different in the setter.
                    Filter = string.Empty;

                    RefreshDomainsList();
                }));
            }
        }

        public void NotifyHasActiveFiltersChanged()
        {
            OnPropertyChanged(nameof(HasActiveFilters));
        }

        /// <summary>
        /// HasActiveFilters depends on HasActiveCustomFilters, so both names are raised together.
        /// </summary>
        public void NotifyHasActiveCustomFiltersChanged()
        {
            OnPropertyChanged(nameof(HasActiveCustomFilters));
            NotifyHasActiveFiltersChanged();
        }
        #endregion

        #region Public Methods.

        public async Task CheckVideoOption(string id)
        {
            // The video option is added only when a non-empty URL is resolved; the requery lets
            // option commands update their availability.
            var videoUrl = await VideoUrlCache.ResolveUrlAsync(id);
            if (string.IsNullOrEmpty(videoUrl))
                return;

            Options.Add(new VideoOption(videoUrl));
            CommandManager.InvalidateRequerySuggested();
        }

        private void CreateDomainCollection()
        {
            // Every definition of the current store gets one view model; a read-only store exposes
            // a read-only wrapper so the list itself cannot be changed through it.
            var domains = new ObservableCollection<DomainViewModel>(Model.DomainDefinitions.Select(ToViewModel));
            Domains = Model.IsReadOnly
                ? (IList<DomainViewModel>)new ReadOnlyObservableCollection<DomainViewModel>(domains)
                : domains;

            DomainsOriginal = Model.DomainDefinitions.ToArray();

            // The default view is shared by all bindings to the same collection; it is sorted by
            // Name and filtered by DoesMatchFilters when the view supports it.
            var view = CollectionViewSource.GetDefaultView(Domains);
            if (view.CanSort)
                view.SortDescriptions.Add(new SortDescription(DomainViewModel.PropertyNames.Name, ListSortDirection.Ascending));

            if (view.CanFilter)
                view.Filter = item => DoesMatchFilters(item as DomainViewModel);

            DomainCollectionView = view;
            // The first item in sorted, filtered order becomes the selection; an empty or fully
            // filtered view leaves the selection as it was.
            if (!view.IsEmpty)
                SelectDomain(view.OfType<DomainViewModel>().First());

            // Live sorting on Name moves a renamed domain to its new sorted position without a
            // full refresh.
            var liveShaping = view as ICollectionViewLiveShaping;
            if (liveShaping != null)
            {
                liveShaping.IsLiveSorting = true;
                liveShaping.LiveSortingProperties.Add(DomainViewModel.PropertyNames.Name);
            }

            foreach (var domainViewModel in domains)
                SubscribeToDomainViewModelEvents(domainViewModel);

            // Handlers on both the source and the view keep DomainCountText current: source
            // changes alter the total, view resets change the visible count. UnsubscribeAll
            // removes both.
            CollectionChangedEventManager.AddHandler((INotifyCollectionChanged)Domains, HandleCollectionChanged);
            CollectionChangedEventManager.AddHandler(view, HandleCollectionChanged);
            OnPropertyChanged(nameof(HasAnyErrors));
        }

        public async Task ChangeDatabase(string path)
        {
            // Handlers must be removed from the old collection before the store loads a new
            // workspace and CreateDomainCollection replaces Domains.
            UnsubscribeAll();
            // The current path is added to the history before loading, because afterwards
            // DatabasePath already returns the new workspace.
            AddCurrentDatabaseToHistory();

            await Model.LoadWorkspaceAsync(path);

            CreateDomainCollection();
            // These properties all derive from the store's workspace, so each is raised after the
            // reload.
            OnPropertyChanged(nameof(DatabasePath));
            OnPropertyChanged(nameof(DatabaseName));
            OnPropertyChanged(nameof(IsDatabaseSelected));
            OnPropertyChanged(nameof(IsAvailableDatabasesEmpty));
            OnPropertyChanged(nameof(Caption));
            OnPropertyChanged(nameof(HasPendingChanges));
        }

        public void AddCurrentDatabaseToHistory()
        {
            AvailableDatabases.AddToHistory(DatabasePath);
        }

        public DomainViewModel CreateNewDomain(DomainType domainType)
        {
            // An undefined enum value falls back to a range domain instead of reaching the store.
            if (!Enum.IsDefined(typeof(DomainType), domainType))
                domainType = DomainType.Range;

            // The tool's defaults for field type, merge policy and split policy are applied only
            // when the new domain accepts them; otherwise the values set by CreateDomain stay.
            var domain = this.Model.CreateDomain(domainType, this.Tool.DomainName);

            var defaultFieldType = this.Tool.FieldType;
            if (domain.IsValidFieldType(defaultFieldType))
                domain.FieldType = defaultFieldType;

            var defaultMergePolicy = this.Tool.MergePolicy;
            if (domain.IsValidMergePolicy(defaultMergePolicy))
                domain.MergePolicy = defaultMergePolicy;

            var defaultSplitPolicy = this.Tool.SplitPolicy;
            if (domain.IsValidSplitPolicy(defaultSplitPolicy))
                domain.SplitPolicy = defaultSplitPolicy;

            return ToViewModel(domain);
        }

        public void SelectDomain(DomainViewModel domainViewModel)
        {
            // Domains hidden by the current filters are never selected, so a call for a
            // filtered-out domain leaves the selection unchanged.
            if (!this.DomainCollectionView.Contains(domainViewModel))
                return;

            this.SelectedDomain = domainViewModel;
        }

        public async Task ApplyChanges(IProgressReporter tracker)
        {
            // A second call while an apply is running returns immediately.
            if (IsBusy || (Domains == null || Domains.Count == 0))
                return;

            var applied = false;
            try
            {
                this.IsBusy = true;
                applied = await this.Model.ValidateDomainsAsync(tracker);
            }
            finally
            {
                // The list is rebuilt in the finally block, so even when validation throws, the
                // view models are recreated from the store's current definitions.
                if (!(Domains == null || Domains.Count == 0))
                {
                    // The name is captured before clearing, because clearing removes every view
                    // model, including the selected one, from Domains.
                    var selectedDomainName = _selectedDomain?.Name;
                    Domains.Clear();

                    // Names in PendingNames come back flagged as deleted, so pending deletions
                    // remain visible and restorable after the rebuild.
                    var deletedDomainNames = Model.PendingNames.ToList();
                    foreach (var domain in Model.DomainDefinitions)
                    {
                        var domainViewModel = ToViewModel(domain);
                        domainViewModel.IsDeleted = deletedDomainNames.Contains(domain.Name);
                        Domains.Add(domainViewModel);
                    }

                    var visibleDomains = DomainCollectionView.SourceCollection.OfType<DomainViewModel>().Where(IsVisibleInList).ToList();
                    // The previous selection is found again by name among visible, non-deleted
                    // domains; if it is gone, the first such domain is chosen, and with none the
                    // call does nothing.
                    var defaultSelectedDomain = visibleDomains.FirstOrDefault(x => string.Equals(x.Name, selectedDomainName))
                                                    ?? visibleDomains.FirstOrDefault();
                    SelectDomain(defaultSelectedDomain);

                    // The snapshot moves forward only after a successful apply, so a later Reset
                    // returns to the last applied state.
                    if (applied)
                        this.DomainsOriginal = Model.DomainDefinitions.ToArray();
                }

                this.IsBusy = false;
            }
        }

        internal async Task SendReport(List<string> messages)
        {
            // Collects the workspace path, the workspace name when one is available, and the
            // domain count, and writes them with the joined messages as one log line such as
            // "Name: text (Filename=..., DomainsCount=3)".
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("Filename", DatabasePath);

            var sdeVersion = await Model.GetWorkspaceNameAsync();
            if (!string.IsNullOrEmpty(sdeVersion))
            {
                data.Add("SdeVersion", sdeVersion);
            }

            var domainsCount = await Model.DomainCountAsync;
            data.Add("DomainsCount", domainsCount);

            var args = new ComponentEventArgs(Tool);
            args.CustomParameters = data;
            // Multiple messages are joined with newlines and trimmed; a null list gives an empty
            // message.
            args.Message = messages != null ? string.Join(Environment.NewLine, messages).Trim() : string.Empty;
            Log.Info("{0}: {1} ({2})", args.Component?.DisplayName, args.Message, string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)));
        }

        private void Delete(DomainViewModel domainViewModel)
        {
            var view = DomainCollectionView;
            // When the current item is deleted, the view's current position moves forward to the
            // next non-deleted domain or a non-domain item.
            if (ReferenceEquals(view.CurrentItem, domainViewModel))
            {
                var movedToNext = false;
                while (view.MoveCurrentToNext())
                {
                    var next = view.CurrentItem as DomainViewModel;
                    if (next == null || !next.IsDeleted)
                    {
                        movedToNext = true;
                        break;
                    }
                }

                // With nothing suitable ahead, the position goes back to the deleted domain and
                // walks backward to the nearest non-deleted one.
                if (!movedToNext)
                {
                    view.MoveCurrentTo(domainViewModel);
                    while (view.MoveCurrentToPrevious())
                    {
                        var previous = view.CurrentItem as DomainViewModel;
                        if (previous != null && !previous.IsDeleted)
                            break;
                    }
                }
            }

            // The view model stays in Domains, only flagged IsDeleted, so Restore can bring it
            // back.
            Model.RemoveDomain(domainViewModel.Model);
            domainViewModel.IsDeleted = true;
            OnPropertyChanged(nameof(HasAnyErrors));

            // Every name is validated again against all domains, because removing one may resolve
            // a duplicate-name error on another.
            foreach (var dom in this.Domains)
                dom.ValidateName(Model.CurrentTable, this.Domains);
        }

        private void Restore(DomainViewModel domainViewModel)
        {
            if (domainViewModel.IsDeleted == false)
                return;

            // The store tracks the definition again; names are then revalidated since a restored
            // domain may clash with one added meanwhile.
            Model.TrackDomain(domainViewModel.Model);
            domainViewModel.IsDeleted = false;
            OnPropertyChanged(nameof(HasAnyErrors));

            foreach (var dom in this.Domains)
                dom.ValidateName(Model.CurrentTable, this.Domains);
        }

        private void Reset(DomainViewModel domainViewModel)
        {
            // When the view model still wraps the snapshot instance under its original name, the
            // edits are undone in place.
            if (ReferenceEquals(domainViewModel.Model, DomainsOriginal.FirstOrDefault(x => string.Equals(x.Name, domainViewModel.Model.OriginalName))))
            {
                domainViewModel.Reset();
            }
            else
            {
                // Otherwise the current view model is deleted and removed, and the snapshot entry
                // with the domain's current name, when one exists, is tracked again and shown
                // through a fresh view model.
                Delete(domainViewModel);
                Domains.Remove(domainViewModel);

                var original = DomainsOriginal.FirstOrDefault(x => string.Equals(x.Name, domainViewModel.Model.Name));
                if (original != null)
                {
                    Model.TrackDomain(original);
                    var restoredDomain = ToViewModel(original);
                    Domains.Add(restoredDomain);
                    SelectDomain(restoredDomain);
                    restoredDomain.Reset();
                }
            }

            OnPropertyChanged(nameof(HasAnyErrors));

            foreach (var _domainViewModel in this.Domains)
                _domainViewModel.ValidateName(Model.CurrentTable, this.Domains);
        }

        private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(DomainCountText));

            // Old items lose the HasErrors subscription and new items gain it, which keeps the
            // error filter in step with adds, removals and clears.
            var domains = e.OldItems?.OfType<DomainViewModel>() ?? Enumerable.Empty<DomainViewModel>();
            foreach (var domain in domains)
                UnsubscribeFromDomainViewModelEvents(domain);

            var domains2 = e.NewItems?.OfType<DomainViewModel>() ?? Enumerable.Empty<DomainViewModel>();
            foreach (var domain in domains2)
                SubscribeToDomainViewModelEvents(domain);
        }

        private void SelectedDomainPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            var vm = (DomainViewModel)sender;
            if (e.PropertyName == DomainViewModel.PropertyNames.Type
                || e.PropertyName == DomainViewModel.PropertyNames.FieldType)
            {
                // Remembers the definition wrapped before the change so
                // SelectedDomainPropertyChanged can replace it in the store with the one the view
                // model holds afterwards.
                _changingTypeDomain = vm.Model;
            }
        }

        private void SelectedDomainPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = (DomainViewModel)sender;
            // An empty or null property name means all properties changed, so every branch below
            // runs.
            var isAllPropertiesChanged = string.IsNullOrEmpty(e.PropertyName);
            if (isAllPropertiesChanged || string.Equals(e.PropertyName, DomainViewModel.PropertyNames.Type, StringComparison.Ordinal)
                || string.Equals(e.PropertyName, DomainViewModel.PropertyNames.FieldType, StringComparison.Ordinal))
            {
                // The Changing event must have fired first; the old definition is removed from the
                // store and the view model's current one added, and the field is cleared so the
                // swap happens once.
                if (_changingTypeDomain != null)
                {
                    Model.RemoveDomain(_changingTypeDomain);
                    Model.AddDomain(vm.Model);
                    _changingTypeDomain = null;
                }
                FieldTypes.Refresh();
            }

            // Valid merge and split policies depend on the field type, so both option views are
            // filtered again.
            if (isAllPropertiesChanged || string.Equals(e.PropertyName, DomainViewModel.PropertyNames.FieldType, StringComparison.Ordinal))
            {
                MergePolicies.Refresh();
                SplitPolicies.Refresh();
            }

            if (isAllPropertiesChanged || string.Equals(e.PropertyName, DomainViewModel.PropertyNames.Name, StringComparison.Ordinal))
            {
                // A rename updates the usage panel and revalidates every name, because the new
                // name may create or resolve a duplicate.
                DomainUsage.OnPropertyChanged(DomainUsageRootViewModel.PropertyNames.DomainName);

                foreach (var _domainViewModel in this.Domains)
                    _domainViewModel.ValidateName(Model.CurrentTable, this.Domains);
            }

            OnPropertyChanged(nameof(HasAnyErrors));
        }

        private bool CanDeleteDomains(object domains)
        {
            if (this.Domains == null || this.Domains.Count == 0)
                return false;

            // A single view model, or a list holding exactly one, is checked on its own; any other
            // enumerable is deletable when at least one of its domains is.
            DomainViewModel domainViewModel = domains as DomainViewModel;
            if (domainViewModel == null)
            {
                var domainViewModels = domains as IList;
                if (domainViewModels != null && domainViewModels.Count == 1)
                {
                    domainViewModel = domainViewModels[0] as DomainViewModel;
                }
                else
                {
                    var enumerable = domains as IEnumerable;
                    if (enumerable != null)
                    {
                        return enumerable.OfType<DomainViewModel>().Any(x => this.Model.CanDeleteDomain(x.Model));
                    }
                }
            }

            if (domainViewModel == null)
                return false;

            // Domains other than the selection are asked each time; only the selected one uses the
            // cache below.
            if (!ReferenceEquals(domainViewModel, _selectedDomain))
                return Model.CanDeleteDomain(domainViewModel.Model);

            if (_lastCanDeleteCheckTimestamp.HasValue)
            {
                // The cached answer is reused for 10 seconds; Math.Abs also accepts a clock that
                // moved backwards by up to 10 seconds.
                var elapsed = DateTime.Now - _lastCanDeleteCheckTimestamp.Value;
                if (Math.Abs(elapsed.TotalSeconds) <= 10)
                    return _lastSelectedDomainCanDelete;
            }

            _lastSelectedDomainCanDelete = Model.CanDeleteDomain(domainViewModel.Model);
            _lastCanDeleteCheckTimestamp = DateTime.Now;
            return _lastSelectedDomainCanDelete;
        }

        public void RefreshDomainsList()
        {
            var view = DomainCollectionView;
            // Re-runs DoesMatchFilters, then makes sure some item is current when the view is not
            // empty.
            view.Refresh();

            if (!view.IsEmpty && view.CurrentItem == null)
                view.MoveCurrentToFirst();

            // Moves the current position past deleted domains, stopping at the first non-deleted
            // one or at the end of the view.
            while ((view.CurrentItem as DomainViewModel)?.IsDeleted == true && view.MoveCurrentToNext())
            {
            }

            // Filtering changes the parameters that commands see, so their CanExecute is queried
            // again.
            CommandManager.InvalidateRequerySuggested();
        }

        private void SubscribeToDomainViewModelEvents(DomainViewModel domainViewModel)
        {
            // Only HasErrors changes are listened to, and weakly, so the view models do not keep
            // this object alive.
            PropertyChangedEventManager.AddHandler(domainViewModel, OnDomainViewModelHasErrorsChanged, nameof(DomainViewModel.HasErrors));
        }

        private void UnsubscribeFromDomainViewModelEvents(DomainViewModel domainViewModel)
        {
            PropertyChangedEventManager.RemoveHandler(domainViewModel, OnDomainViewModelHasErrorsChanged, nameof(DomainViewModel.HasErrors));
        }

        private void OnDomainViewModelHasErrorsChanged(object sender, PropertyChangedEventArgs e)
        {
            // List membership depends on HasErrors only while the error filter is on, so otherwise
            // no refresh is needed.
            if (ShowDomainsWithErrors)
            {
                RefreshDomainsList();
            }
        }

        private DomainViewModel ToViewModel(DomainDefinition domain)
        {
            var domainViewModel = new DomainViewModel(domain);
            // Every view model copies the store's read-only flag at creation.
            domainViewModel.IsReadonly = Model.IsReadOnly;
            return domainViewModel;
        }

        private void UpdateSelectedDomainEditableProperties()
        {
            const DomainEditableProperties baseProperties = DomainEditableProperties.All;
            var selectedDomain = _selectedDomain;
            var editableProperties =  baseProperties;
            // Nothing is editable without a selection or when the store is read-only.
            if (selectedDomain == null || Model.IsReadOnly)
            {
                editableProperties = DomainEditableProperties.None;
            }
            else if (selectedDomain.Model.IsEnabled)
            {
                // For an enabled domain, type and field type are locked when the store refuses
                // deletion and the name is locked when it refuses updates; for example, deletion
                // refused but update allowed gives All without DomainType and FieldType.
                var readonlyProperties = DomainEditableProperties.None;
                if (!Model.CanDeleteDomain(selectedDomain.Model))
                    readonlyProperties |= DomainEditableProperties.DomainType | DomainEditableProperties.FieldType;

                if (!Model.CanUpdateDomain(selectedDomain.Model))
                    readonlyProperties |= DomainEditableProperties.Name;

                editableProperties &= ~readonlyProperties;
            }

            SelectedDomainEditableProperties = editableProperties;
            OnPropertyChanged(nameof(SelectedDomainEditableProperties));
        }

        private bool DoesMatchFilters(DomainViewModel domainViewModel)
        {
            // Each active filter must pass; for example, with ShowRangeDomains on, a coded-value
            // domain fails here whatever the text filter holds.
            if (ShowRangeDomains && domainViewModel.Type != DomainType.Range)
                return false;

            if (ShowCodedValueDomains && domainViewModel.Type != DomainType.CodedValue)
                return false;

            if (ShowDomainsWithErrors && !domainViewModel.HasErrors)
                return false;

            if (ShowUnusedDomains)
            {
                // isUsed is null when there is no current selection; only an explicit false counts
                // as unused, so with no selection every domain is hidden by this filter.
                var isUsed = Model.CurrentSelection?.HasFieldNamed(domainViewModel.Model.Name);
                if (isUsed != false)
                    return false;
            }

            // Only custom filters that are both valid and active take part, and all of them must
            // accept the domain.
            if (!Filters.Where(f => f.IsValid && f.IsActive).All(f => f.Check(domainViewModel)))
                return false;

            var filterText = Filter;
            if (string.IsNullOrEmpty(filterText))
                return true;

            if (domainViewModel == null)
                return false;

            var name = domainViewModel.Name;
            // The text filter is a case-insensitive substring test on the name; a domain without a
            // name never matches a non-empty filter.
            return !string.IsNullOrEmpty(name) && name.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) > -1;
        }
        
        /// <summary>
        /// Gets the list of available options for the tool.
        /// </summary>
        public ObservableCollection<IOption> Options { get; }

        /// <summary>
        /// Shows the help if there is a help for the tool.
        /// </summary>
        public void ShowHelp()
        {
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.HelpGeneral);
            LocalizedHelpProvider.Instance.ShowHelp(null, Tool.HelpId);
        }

        /// <summary>
        /// Disposes any resources held by this object.
        /// </summary>
        /// <param name="disposing"><c>true</c> if the object is being disposed; otherwise false
        /// (when the GC is finalizing the object).</param>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                // Only event subscriptions are released; Dispose is the public entry and always
                // passes true.
                UnsubscribeAll();
            }

            _disposed = true;
        }

        private void UnsubscribeAll()
        {
            // Removes exactly the handlers CreateDomainCollection and HandleCollectionChanged
            // added, on the current Domains and view.
            foreach (var domain in Domains)
            {
                UnsubscribeFromDomainViewModelEvents(domain);
            }

            CollectionChangedEventManager.RemoveHandler((INotifyCollectionChanged)Domains, HandleCollectionChanged);
            CollectionChangedEventManager.RemoveHandler(DomainCollectionView, HandleCollectionChanged);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #region Filter properties

        bool IsFieldTypeValid(object type)
        {
            // With no selected domain every option is shown; otherwise the item is cast to its
            // wrapper and checked against the selected domain's model.
            var domain = SelectedDomain;
            if (domain == null)
                return true;

            return domain.Model.IsValidFieldType(((EnumUIItem<DomainFieldType>)type).RealValue);
        }

        bool IsMergePolicyValid(object policy)
        {
            var domain = SelectedDomain;
            if (domain == null)
                return true;

            return domain.Model.IsValidMergePolicy(((EnumUIItem<DomainMergePolicy>)policy).RealValue);
        }

        bool IsSplitPolicyValid(object policy)
        {
            var domain = SelectedDomain;
            if (domain == null)
                return true;

            return domain.Model.IsValidSplitPolicy(((EnumUIItem<DomainSplitPolicy>)policy).RealValue);
        }
        #endregion

        /// <summary>
        /// A domain is visible when it passes the view's filters and is not flagged deleted;
        /// ApplyChanges uses this to pick the selection.
        /// </summary>
        bool IsVisibleInList(DomainViewModel d)
        {
            return DomainCollectionView.Contains(d) && !d.IsDeleted;
        }

        /// <summary>
        /// Each field holds a property name as a string, produced by ReflectionNameHelper from a
        /// member-access lambda, for code that matches property-change names.
        /// </summary>
        public abstract class PropertyNames
        {
            public static readonly string DomainCountText = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, string>(x => x.DomainCountText);
            public static readonly string Filter = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, string>(x => x.Filter);
            public static readonly string IsBusy = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, bool>(x => x.IsBusy);
            public static readonly string IsSearchingForUsages = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, bool>(x => x.IsSearchingForUsages);
            public static readonly string IsSearchingForHasUsage = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, bool>(x => x.IsSearchingForHasUsage);
            public static readonly string SelectedDomain = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, DomainViewModel>(x => x.SelectedDomain);
            public static readonly string SelectedDomainEditableProperties = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, DomainEditableProperties>(x => x.SelectedDomainEditableProperties);
            public static readonly string HasActiveCustomFilters = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, bool>(x => x.HasActiveCustomFilters);
            public static readonly string HasActiveFilters = ReflectionNameHelper.GetMemberNameWithArg<DomainManagerViewModel, bool>(x => x.HasActiveFilters);
        }

        #endregion

    }

}
