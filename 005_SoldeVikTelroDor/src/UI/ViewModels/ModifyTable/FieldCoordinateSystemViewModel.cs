using System.Collections.Generic;
using System.Windows.Input;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldCoordinateSystemViewModel
        : FieldPropertyViewModel<ISpatialReference>
    {
        public FieldCoordinateSystemViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.CoordinateSystem)
        {
            UpdateSpatialRefInfo();
        }

        private ICommand _setCoordinateSystemCmd;

        public ICommand SetCoordinateSystemCommand
        {
            get
            {
                return _setCoordinateSystemCmd ??= new RelayCommand((p) => Value = p as ISpatialReference);
            }
        }

        public override ISpatialReference Value
        {
            get
            {
                var geom = _field.GetGeometryDescriptor();
                if (geom == null) return null;
                return geom.GetCoordinateSystem();
            }
            set
            {
                var geom = _field.GetGeometryDescriptor();

                if (geom != null)
                    geom.SetCoordinateSystem(value);

                UpdateSpatialRefInfo();

                NotifyPropertyChanged(nameof(CoordinateSystemName));
                NotifyPropertyChanged(nameof(Value));
                NotifyPropertyChanged(nameof(IsUnknown));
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
            if (sr != null)
            {
                SpatialReferenceInfo = sr.AsDictionary();
            }
        }

        public string CoordinateSystemName
        {
            get
            {
                var sr = Value;
                if (sr == null) return null;
                return sr.GetName();
            }
        }

        public bool IsUnknown
        {
            get
            {
                if (Value == null) return true;
                return Value.IsUnknown();
            }
        }
    }
}
