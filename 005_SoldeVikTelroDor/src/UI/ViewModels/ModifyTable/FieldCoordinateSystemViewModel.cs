/*
 * Shows and sets the spatial reference of a field's geometry definition. Instead of supplying
 * getValue/setValue delegates, it overrides Value to read and write
 * _field.GeometryDef.SpatialReference directly. Every set, whether from a binding or from
 * SetCoordinateSystemCommand, refreshes SpatialReferenceInfo. It then raises change notifications
 * for Value and for the derived CoordinateSystemName and IsUnknown properties.
 */
using System.Collections.Generic;
using System.Windows.Input;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldCoordinateSystemViewModel
        : FieldPropertyViewModel<ISpatialReference>
    {
        public FieldCoordinateSystemViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.CoordinateSystem)
        {
            // Fills SpatialReferenceInfo from the starting reference so the details exist before
            // any set.
            UpdateSpatialRefInfo();
        }

        private ICommand _setCoordinateSystemCmd;

        public ICommand SetCoordinateSystemCommand
        {
            get
            {
                // Created on first use and then reused; the parameter is cast with as, so anything
                // that is not an ISpatialReference assigns null.
                return _setCoordinateSystemCmd ??= new RelayCommand((p) => Value = p as ISpatialReference);
            }
        }

        public override ISpatialReference Value
        {
            get
            {
                var geom = _field.GeometryDef;
                if (geom == null) return null;
                return geom.SpatialReference;
            }
            set
            {
                var geom = _field.GeometryDef;

                // With no geometry definition the new value is dropped, but the refresh and
                // notifications below still run.
                if (geom != null)
                    geom.SpatialReference = value;

                UpdateSpatialRefInfo();

                // CoordinateSystemName and IsUnknown are computed from Value, so their changes are
                // raised by hand.
                OnPropertyChanged(nameof(CoordinateSystemName));
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(IsUnknown));
            }
        }

        private IDictionary<string, string> _spatialRefInfo;

        public IDictionary<string, string> SpatialReferenceInfo
        {
            get => _spatialRefInfo;
            private set => this.SetProperty(ref _spatialRefInfo, value);
        }
        private void UpdateSpatialRefInfo()
        {
            var sr = Value;
            // A null reference leaves the previous dictionary in place rather than clearing it.
            if (sr != null)
            {
                SpatialReferenceInfo = SoldeVik.TelroDor.Internal.SpatialReferenceInfo.ToPropertyDictionary(sr);
            }
        }

        public string CoordinateSystemName
        {
            get
            {
                var sr = Value;
                if (sr == null) return null;
                return sr.Name;
            }
        }

        public bool IsUnknown
        {
            get
            {
                // Having no reference at all counts as unknown.
                if (Value == null) return true;
                return Value.IsUnknown;
            }
        }
    }
}
