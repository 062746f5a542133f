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

        public LocationViewModel(LocationTool tool) : base(tool)
        {
            Model.PropertyChanged += OnModelPropertyChanged;
            _units = new ObservableCollection<EnumUIItem<DisplayUnitsType>>(EnumUIItem<DisplayUnitsType>.Wrap());
            Units = CollectionViewSource.GetDefaultView(_units);

            Units.Filter = x => Model.SupportedUnits.Contains(((EnumUIItem<DisplayUnitsType>)x).RealValue);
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
                if (value == _isUnitsPopupOpen)
                {
                    return;
                }

                if (value)
                {
                    Unit = _units.FirstOrDefault(x => x.RealValue == Model.Unit);
                }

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

                if (unit == DisplayUnitsType.SpatialReference)
                {
                    var reference = await UIRuntime.Current?.SpatialReferenceResolver.SelectSpatialReference(
                                        Model.SpatialReference ?? Model.SelectedMapSpatialReference, true);

                    if (reference != null)
                    {
                        await Model.SetProperty(unit, reference);
                    }
                }
                else
                {
                    await Model.SetProperty(unit);
                }

                IsUnitsPopupOpen = false;
            }, null, null, false);

        public string Location => Model.Location;

        public ICommand CopyCommand => _copyCommand ??= new RelayCommand(x =>
        {
            try
            {
                Module1.Current.CoreLog.Usage(nameof(LocationViewModel), Tools.Statistics.StatisticsPropertyType.CopyLocation);

                WPFHelpers.SetClipboardText(Location);
            }
            catch (Exception ex)
            {
                LocationTool.Logger.Error(ex);
            }
            finally
            {
                Module1.Current.CoreLog.UsageEnd(nameof(LocationViewModel), false);
            }
        });

        #endregion

        #region public methods

        public Task SetPoint(Point point)
        {
            return Model.SetPoint(point);
        }

        

        #endregion
    }
}
