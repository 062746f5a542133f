/*
 * Wraps an identify tool for the UI: it subscribes to the tool's Identifying and IdentifyCompleted
 * events and exposes layout, location, identify-type and layer-filter state to bindings. User
 * changes are pushed back to the tool, saved through ToolCustomizer and recorded with
 * StatisticsManager under ComponentName. Setters that change identify behaviour first call
 * CheckAvailability, and the IsAvailable setter deactivates the tool and clears results when
 * availability is false. The Custom identify type works with InCustomFilter and MapContent:
 * entering the filter seeds the map-content selection with the chosen layers, and leaving it reads
 * them back. If nothing was picked, it reverts to the previous identify type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.ViewModels.MapContent;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
    {
        /// <summary>
        /// Copied from the tool's Name at construction and used as the key for every statistics
        /// write below.
        /// </summary>
        internal readonly string ComponentName;

        /// <summary>
        /// Re-entrancy guard: while CheckAvailability is running, nested calls return the current
        /// IsAvailable value instead of evaluating again.
        /// </summary>
        private bool _checking;
        private bool _isAvailable = true;
        private bool _isBusy;
        private bool _isNewSession = true;

        private LayoutDirection _layoutDirection;
        private ICommand _setLayoutDirectionCommand;
        private bool _hideLocation;
        private int _objectInfoSelectedIndex;
        private IdentifyType _identifyType;
        /// <summary>
        /// Type that was active before the last change; InCustomFilter restores it when the filter
        /// is left with no layers chosen.
        /// </summary>
        private IdentifyType _previousIdentifyType;
        private ICommand _setIdentifyTypeCommand;
        private bool _inCustomFilter;
        /// <summary>
        /// Backing list for SelectedItems; assigning null clears this same list in place rather
        /// than replacing it.
        /// </summary>
        private List<ITableItem> _selectedLayers = new();
        private bool _identifyInSelection;
        private bool _preventChangingContext;
        /// <summary>
        /// Passed to every IdentifyObjectViewModel created in ProcessObjects.
        /// </summary>
        private bool _useDisplayExpression;
        private bool _sortByName;

        private object _selectedItem;

        private IdentifyObjectViewModel _object;

        private ICommand _addToMapCommand;

        private ITableItem _oldTocItem;

        private ICommand _flashCommand;
        private ICommand _flashFastCommand;
        private ICommand _zoomToCommand;
        private ICommand _zoomToFastCommand;
        private ICommand _zoomToFullExtentCommand;
        private ICommand _panToCommand;
        private ICommand _panToFastCommand;
        private ICommand _selectCommand;
        private ICommand _selectFastCommand;
        private ICommand _unselectCommand;
        private ICommand _copyAttributesCommand;
        private ICommand _copyGeometryCommand;
        private ICommand _createBookmarkCommand;
        private ICommand _removeCommand;
        private ICommand _deleteCommand;

        private bool isDisposed;

        #region Constructors

        /// <summary>
        /// Order matters: the events are hooked first, SortType is derived after LoadSettings so it
        /// reflects SortByName at that point, and availability is checked before MapContent is
        /// built.
        /// </summary>
        public IdentifyProViewModel(IdentifyProTool tool)
        {
            Model = tool;
            ComponentName = Model.Name;

            Model.Identifying += OnIdentifying;
            Model.IdentifyCompleted += OnIdentifyCompleted;

            TocItemsCollection = new();
            // The default view is shared by all bindings to TocItemsCollection, so sorting or
            // filtering applies to the view, not the collection.
            TocItems = CollectionViewSource.GetDefaultView(TocItemsCollection);

            LoadSettings();
            SortType = SortByName ? ListSortType.Name : ListSortType.None;
            CheckAvailability();

            #region Map Content initialization

            MapContent = new(Model, IsIdentifiable);

            #endregion
        }

        #endregion

        #region ContentBase

        /// <summary>
        /// Raised at the start of each identify run, so every run is flagged as a new session.
        /// </summary>
        private void OnIdentifying(object sender, EventArgs e)
        {
            IsNewSession = true;
        }

        /// <summary>
        /// Merges records into parent without duplicates: each record is matched by Equals against
        /// existing child models, and a new child is created only when none matches. firstAdded is
        /// set only if the caller passed null, to the first record's item whether existing or new.
        /// The ref lets it carry across calls for several parents. Example: records A and B where A
        /// already exists gives firstAdded = existing A, and only B is added.
        /// </summary>
        private void ProcessObjects(IEnumerable<IFeatureRecord> objects, TocItemViewModel parent, ref IdentifyObjectViewModel firstAdded)
        {
            IdentifyObjectViewModel item = null;
            using (var enumerator = objects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var identifyObject = enumerator.Current;
                    // Linear search per record, so cost grows with records times existing
                    // children.
                    item = parent.Items.FirstOrDefault(io => io.Model.Equals(identifyObject));
                    if (item == null)
                    {
                        item = new(identifyObject, parent, _useDisplayExpression, null);
                        item.SortByName = SortByName;
                        parent.AddItem(item);
                    }

                    if (firstAdded == null)
                    {
                        firstAdded = item;
                    }
                }
            }
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set
            {
                // The teardown depends on the new value, not on SetProperty's result, so it runs
                // on every false assignment, even when the value was already false.
                SetProperty(ref _isAvailable, value);
                if (!IsAvailable)
                {
                    Model.Deactivate();
                    ObjectContext = null;
                    ClearObjects(true);
                }
            }
        }

        public bool CheckAvailability()
        {
            bool isAvailable;
            if (_checking)
            {
                return IsAvailable;
            }

            _checking = true;
            try
            {
                isAvailable = true; // the general setting "Identify Pro active" (default on) is held by no settings store of the part
                // Assigned through the property so that a false result triggers the deactivation
                // in the setter.
                IsAvailable = isAvailable;
            }
            finally
            {
                // Resets the guard even if the setter throws, so later checks are not stuck
                // returning the cached value.
                _checking = false;
            }

            return isAvailable;
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public bool IsNewSession
        {
            get => _isNewSession;
            set => SetProperty(ref _isNewSession, value);
        }

        #endregion

        #region ViewModelBase

        public LayoutDirection LayoutDirection
        {
            get => _layoutDirection;
            private set
            {
                // Side effects run only on a real change: the model is updated, the customization
                // saved and the statistic committed.
                if (SetProperty(ref _layoutDirection, value))
                {
                    Model.LayoutDirection = value;
                    ToolCustomizer.Save(Model);
                    StatisticsManager.SetValue(ComponentName, StatisticsPropertyType.Layout, (object)_layoutDirection);
                    StatisticsManager.CommitProperties(ComponentName);
                }
            }
        }

        public ICommand SetLayoutDirectionCommand => _setLayoutDirectionCommand
        ??= CommandBase.CreateCommand2<object>(p =>
        {
            try
            {
                // Unboxing a null or wrong-typed parameter throws; the exception is logged and the
                // layout stays unchanged.
                LayoutDirection = (LayoutDirection)p;
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
        }, null);

        public bool HideLocation
        {
            get => _hideLocation;
            set
            {
                if (SetProperty(ref _hideLocation, value))
                {
                    Model.HideLocation = value;
                    ToolCustomizer.Save(Model);
                    // The statistic records whether the location is shown, so the hide flag is
                    // negated.
                    StatisticsManager.SetValue(ComponentName, StatisticsPropertyType.ShowLocation, (object)!value);
                    StatisticsManager.CommitProperties(ComponentName);
                }
            }
        }

        public int ObjectInfoSelectedIndex
        {
            get => _objectInfoSelectedIndex;
            set => SetProperty(ref _objectInfoSelectedIndex, value);
        }

        public IdentifyType IdentifyType
        {
            get => _identifyType;
            private set
            {
                // Captured before SetProperty overwrites the field, so the real previous type is
                // kept.
                var old = _identifyType;
                if (SetProperty(ref _identifyType, value))
                {
                    _previousIdentifyType = old;
                    if (_identifyType != IdentifyType.Custom)
                    {
                        // Leaving Custom empties the layer list in place via the null branch of
                        // SelectedItems.
                        SelectedItems = null;
                    }
                }
            }
        }

        public ICommand SetIdentifyTypeCommand => _setIdentifyTypeCommand
        ??= CommandBase.CreateCommand2<IdentifyType>(param =>
        {
            if (!CheckAvailability())
            {
                return;
            }

            try
            {
                IdentifyType = param;
                // Custom is not recorded here; InCustomFilter records it once a non-empty layer
                // set is confirmed.
                if (param != IdentifyType.Custom)
                {
                    WriteIdentifyTypeToStatistics();
                }
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
        }, null);

        public bool InCustomFilter
        {
            get => _inCustomFilter;
            set
            {
                if (CheckAvailability())
                {
                    if (SetProperty(ref _inCustomFilter, value))
                    {
                        // Entering the filter seeds the map-content selection with the current
                        // layers; the early return skips statistics.
                        if (InCustomFilter)
                        {
                            MapContent.UpdateSelection(SelectedItems);
                            return;
                        }

                        // Leaving the filter keeps only selected elements whose model is an
                        // ITableItem, and the new list replaces the backing list.
                        SelectedItems = MapContent.SelectedElements.Select(x => x.Model).OfType<ITableItem>().ToList();

                        if (SelectedItems.Count != 0)
                        {
                            WriteIdentifyTypeToStatistics();
                        }
                        else
                        {
                            // No layers chosen, so the type active before the last change is
                            // restored.
                            IdentifyType = _previousIdentifyType;
                        }
                    }
                }
            }
        }

        private void WriteIdentifyTypeToStatistics()
        {
            StatisticsManager.SetValue(ComponentName, StatisticsPropertyType.IdentifyType, (object)_identifyType);
            StatisticsManager.CommitProperties(ComponentName);
        }

        #endregion

        #region IdentifyProViewModel

        public MapContentViewModel MapContent { get; }

        public List<ITableItem> SelectedItems
        {
            get => _selectedLayers;
            private set
            {
                if (value is not null)
                {
                    _selectedLayers = value;
                }
                else
                {
                    _selectedLayers.Clear();
                }
                
                // Both the list and the caption derived from it are notified, since the caption's
                // text depends on the names.
                OnPropertyChanged(nameof(SelectedItems));
                OnPropertyChanged(nameof(CustomSelection));
            }
        }

        public string CustomSelection
        {
            get
            {
                // Caption followed by the comma-joined layer names, e.g. layers Roads and Rivers
                // give the caption plus "Roads, Rivers"; an empty list gives the caption alone.
                return IdentifyProResources.IdentifyPro_Menu_Custom_Caption
                    + string.Join(", ", _selectedLayers.Select(x => x.Name));
            }
        }

        public string CustomSelectionTooltip
        {
            get
            {
                return IdentifyProResources.IdentifyPro_Menu_Custom_Tooltip
                    + string.Join(", ", _selectedLayers.Select(x => x.Name));
            }
        }

        public bool IdentifyInSelection
        {
            get => _identifyInSelection;
            set
            {
                // While unavailable, the change is ignored and no notification is raised.
                if (!CheckAvailability())
                {
                    return;
                }

                if (SetProperty(ref _identifyInSelection, value))
                {
                    // Recorded only when the value actually changed.
                    StatisticsManager.SetValue(ComponentName, StatisticsPropertyType.IdentifyInSelection, (object)value);
                    StatisticsManager.CommitProperties(ComponentName);
                }
            }
        }

        /// <summary>
        /// Source collection behind the TocItems view created in the constructor.
        /// </summary>
        public ObservableCollection<TocItemViewModel> TocItemsCollection { get; }

        #endregion
    }
}
