/*
 * Presents the tool's location text and lets the user pick display units from a popup. The popup
 * lists every wrapped unit value, but a view filter shows only those that appear in the tool's
 * Units. Opening the popup preselects the tool's current unit. Choosing an entry applies it to the
 * tool and then closes the popup. Any property change raised by the tool is re-raised under the
 * same name, so bindings such as Location refresh when the tool updates. The copy command puts the
 * location text on the clipboard and records a statistics counter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.IdentifyPro.Location;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels.MapContent;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class LocationViewModel : BaseViewModel<LocationTool>
    {
        #region fields

        private ObservableCollection<EnumUIItem<DisplayUnitsType>> _units;
        private EnumUIItem<DisplayUnitsType> _unit;
        private bool _isUnitsPopupOpen = false;
        private ICommand _selectItemCommand;
        public ICommand _copyCommand;

        #endregion

        #region ctor

        public LocationViewModel(LocationTool tool)
        {
            Model = tool;
            Model.PropertyChanged += OnModelPropertyChanged;
            // Units is the default collection view over this list, so the filter hides unit values
            // without removing items from the list.
            _units = new ObservableCollection<EnumUIItem<DisplayUnitsType>>(EnumUIItem<DisplayUnitsType>.Wrap());
            Units = CollectionViewSource.GetDefaultView(_units);

            Units.Filter = x => Model.Units.Contains(((EnumUIItem<DisplayUnitsType>)x).RealValue);
        }

        #endregion

        #region collections

        public ICollectionView Units { get; }

        #endregion

        #region Properties

        public EnumUIItem<DisplayUnitsType> Unit
        {
            get => _unit;
            set => this.SetProperty(ref _unit, value);
        }

        public bool IsUnitsPopupOpen
        {
            get => _isUnitsPopupOpen;
            set
            {
                // Setting the same value returns early, which avoids re-syncing Unit and raising
                // duplicate notifications.
                if (value == _isUnitsPopupOpen)
                {
                    return;
                }

                if (value)
                {
                    // This runs only when the popup opens; if no item matches the tool's unit,
                    // Unit becomes null.
                    Unit = _units.FirstOrDefault(x => x.RealValue == Model.Unit);
                }

                // The changing and changed notifications bracket the field write, so listeners see
                // the old value first and then the new one.
                OnPropertyChanging();
                _isUnitsPopupOpen = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region commands

        public ICommand SelectItemCommand =>
            _selectItemCommand ??= CommandBase.CreateAsyncCommand<object>(async x =>
            {
            var unit = ((EnumUIItem<DisplayUnitsType>)x).RealValue;

                // The spatial-reference option needs a concrete reference; the resolver starts
                // from the tool's own reference, or the map's when the tool has none. If the
                // resolver returns null, the units stay as they were.
                if (unit == DisplayUnitsType.SpatialReference)
                {
                    var reference = await new HostSpatialReferenceResolver().ResolveAsync(
                                        Model.SpatialReference ?? Model.MapSpatialReference, true);

                    if (reference != null)
                    {
                        await Model.SetUnits(unit, reference);
                    }
                }
                else
                {
                    await Model.SetUnits(unit);
                }

                // The popup closes on every path that completes, including when no reference was
                // resolved.
                IsUnitsPopupOpen = false;
            }, null, null, false);

        public string Location => Model.Location;

        public ICommand CopyCommand => _copyCommand ??= new RelayCommand2(x =>
        {
            try
            {
                // The counter is increased first, and CommitProperties sits in finally so it runs
                // even when the clipboard call throws.
                TelroDor.Tools.Statistics.StatisticsManager.IncreaseValue(nameof(LocationViewModel), TelroDor.Tools.Statistics.StatisticsPropertyType.CopyLocation);

                Clipboard.SetText(Location);
            }
            catch (Exception ex)
            {
                // Clipboard failures are logged and not rethrown, so the command never surfaces
                // them to the view.
                Log.Error(ex);
            }
            finally
            {
                TelroDor.Tools.Statistics.StatisticsManager.CommitProperties(nameof(LocationViewModel));
            }
        });

        #endregion

        #region public methods

        // The tool's location (and units) changed
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged(e.PropertyName);

        /// <summary>
        /// The returned task comes straight from the tool, so callers can await the point update.
        /// </summary>
        public Task SetPoint(Point point)
        {
            return Model.SetPoint(point);
        }

        

        #endregion
    }
}
