/*
 * View model for a KML extrusion settings page. It wraps six parameter objects, passes them to the
 * base page, and exposes typed properties that write through to those parameters and raise change
 * notifications. An embedded field-picker view model copies its selection into the extrude-field
 * parameter. The view model listens to the extrude-by parameter, so changes to its current or
 * allowed values refresh the dependent bindings. Error and Complete are both evaluated per
 * extrusion mode, and Dispose unhooks and disposes the picker.
 */
#nullable enable

using System;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class KmlExtrudePageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// The field picker is created in the constructor and released in Dispose, where the event
        /// hookup is removed first.
        /// </summary>
        private FieldsControlViewModel _fieldsControlVM;

        private readonly EnumValueParameter<KmlExtrudeByType> _extrudeByParameter;
        private readonly EnumValueParameter<KmlAltitudeType> _altitudeModeParameter;
        private readonly FieldParameter _extrudeFieldParameter;
        private readonly DoubleValueParameter _extrudeValueParameter;
        private readonly EnumValueParameter<KmlAltitudeUnitsType> _altitudeUnitParameter;
        private readonly EnumValueParameter<KmlUse3DViewType> _use3DViewParameter;

        public KmlExtrudePageViewModel(EnumValueParameter<KmlExtrudeByType> extrudeBy, EnumValueParameter<KmlAltitudeType> altMode,
            FieldParameter extrudeField, DoubleValueParameter extrudeValue, EnumValueParameter<KmlAltitudeUnitsType> altUnit, EnumValueParameter<KmlUse3DViewType> use3D) : base(extrudeBy, altMode, extrudeField, extrudeValue, altUnit, use3D)
        {
            _extrudeByParameter = extrudeBy;
            _altitudeModeParameter = altMode;
            _extrudeFieldParameter = extrudeField;
            _extrudeValueParameter = extrudeValue;
            _altitudeUnitParameter = altUnit;
            _use3DViewParameter = use3D;
            _title = Resources.KmlExtrusionTitle;

            // ExtrudeFieldParameter reads _extrudeFieldParameter, so that field has to be assigned
            // before this line. The initializer hides the join, private, concat and concat-rows
            // controls.
            _fieldsControlVM = new FieldsControlViewModel(false, ExtrudeFieldParameter, false)
            {
                IsJoinFieldVisible = false,
                IsPrivateFieldVisible = false,
                IsConcatFieldVisible = false,
                IsConcatRowsButtonVisible = false
            };
            _fieldsControlVM.SelectionChanged += _fieldsControlVM_SelectionChanged;

            // Relays changes made directly on the parameter, not only those made through the
            // ExtrudeBy setter.
            _extrudeByParameter.PropertyChanged += ExtrudeByParameter_PropertyChanged;
        }

        private void _fieldsControlVM_SelectionChanged(object? sender, EventArgs e)
        {
            // Only the first selected field is kept. An empty selection gives FirstOrDefault's
            // default, which clears the stored field.
            _extrudeFieldParameter.Value = _fieldsControlVM.SelectedItems.Select(f => f.GetField()).FirstOrDefault();
        }

        private void ExtrudeByParameter_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The parameter's own Value change is re-raised as ExtrudeBy so bindings on this view
            // model refresh. A Values change is re-raised as IsFieldOptionAvailable because that
            // property is computed from Values.
            if (e.PropertyName == EnumValueParameter<KmlExtrudeByType>.PropertyNames.Value)
            {
                OnPropertyChanged(PropertyNames.ExtrudeBy);
            }
            else if (e.PropertyName == EnumValueParameter<KmlExtrudeByType>.PropertyNames.Values)
            {
                OnPropertyChanged(PropertyNames.IsFieldOptionAvailable);
            }
        }

        public EnumValueParameter<KmlExtrudeByType> ExtrudeByParameter => _extrudeByParameter;

        public EnumValueParameter<KmlAltitudeType> AltitudeModeParameter => _altitudeModeParameter;

        public FieldParameter ExtrudeFieldParameter => _extrudeFieldParameter;

        public DoubleValueParameter ExtrudeValueParameter => _extrudeValueParameter;

        public EnumValueParameter<KmlAltitudeUnitsType> AltitudeUnitParameter => _altitudeUnitParameter;

        public EnumValueParameter<KmlUse3DViewType> Use3DViewParameter => _use3DViewParameter;

        protected override void Dispose(bool disposing)
        {
            // Skips the picker cleanup when already disposed or when called with disposing false.
            // The base class is called on every path.
            if (!IsDisposed && disposing)
            {
                if (_fieldsControlVM != null)
                {
                    _fieldsControlVM.SelectionChanged -= _fieldsControlVM_SelectionChanged;
                    _fieldsControlVM.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public override string? Error
        {
            get
            {
                // Picker errors matter only in FIELD mode. Every other mode reports an empty
                // string, so it never blocks Complete.
                return ExtrudeBy switch
                {
                    KmlExtrudeByType.FIELD => _fieldsControlVM.Error,
                    _ => string.Empty,
                };
            }
        }

        public override bool Complete
        {
            get
            {
                // Each mode has its own completeness rule. VALUE needs a non-null number,
                // DONT_EXTRUDE is always complete, and any other enum value falls back to the base
                // class.
                switch (this.ExtrudeBy)
                {
                    case KmlExtrudeByType.FIELD:
                        return string.IsNullOrEmpty(Error) && !_extrudeFieldParameter.IsValidForTool();

                    case KmlExtrudeByType.VALUE:
                        return ExtrudeValue.HasValue;

                    case KmlExtrudeByType.DONT_EXTRUDE:
                        return true;

                    default:
                        return base.Complete;
                }
            }
        }

        /// <summary>
        /// Typed nullable, although the constructor always assigns it.
        /// </summary>
        public FieldsControlViewModel? FieldsControlVM => _fieldsControlVM;

        public double? ExtrudeValue
        {
            // A null value means no number was entered, which leaves VALUE mode incomplete.
            get => _extrudeValueParameter.Value;
            set
            {
                SetProperty(PropertyNames.ExtrudeValue);
                _extrudeValueParameter.Value = value;
                OnPropertyChanged(PropertyNames.ExtrudeValue);
            }
        }

        /// <summary>
        /// Recomputed on every read from the parameter's allowed values. For example, if Values
        /// lacks FIELD, this returns false. Its change notice comes from the Values branch of the
        /// handler above.
        /// </summary>
        public bool IsFieldOptionAvailable => _extrudeByParameter.Values.Contains(KmlExtrudeByType.FIELD);

        public KmlAltitudeType AltitudeMode
        {
            get => _altitudeModeParameter.Value;
            set
            {
                SetProperty(PropertyNames.AltitudeMode);
                _altitudeModeParameter.Value = value;
                OnPropertyChanged(PropertyNames.AltitudeMode);
            }
        }

        public KmlExtrudeByType ExtrudeBy
        {
            get => _extrudeByParameter.Value;
            set
            {
                SetProperty(PropertyNames.ExtrudeBy);
                _extrudeByParameter.Value = value;
                OnPropertyChanged(PropertyNames.ExtrudeBy);
            }
        }

        public KmlAltitudeUnitsType AltitudeUnit
        {
            get => _altitudeUnitParameter.Value;
            set
            {
                SetProperty(PropertyNames.AltitudeUnit);
                _altitudeUnitParameter.Value = value;
                OnPropertyChanged(PropertyNames.AltitudeUnit);
            }
        }

        public bool Use3DView
        {
            // Any stored value other than USE_3D_VIEW reads as false. Writing false stores
            // NO_3D_VIEW.
            get => _use3DViewParameter.Value == KmlUse3DViewType.USE_3D_VIEW;
            set
            {
                SetProperty(PropertyNames.Use3DView);
                _use3DViewParameter.Value = value ? KmlUse3DViewType.USE_3D_VIEW : KmlUse3DViewType.NO_3D_VIEW;
                OnPropertyChanged(PropertyNames.Use3DView);
            }
        }

        /// <summary>
        /// Names are taken from property lambdas, so a rename stays in step with the notifications.
        /// Each name is computed once, when the class is first used.
        /// </summary>
        private static class PropertyNames
        {
            public static readonly string AltitudeMode = PropertySupport.ExtractPropertyName((KmlExtrudePageViewModel x) => x.AltitudeMode);
            public static readonly string ExtrudeBy = PropertySupport.ExtractPropertyName((KmlExtrudePageViewModel x) => x.ExtrudeBy);
            public static readonly string AltitudeUnit = PropertySupport.ExtractPropertyName((KmlExtrudePageViewModel x) => x.AltitudeUnit);
            public static readonly string Use3DView = PropertySupport.ExtractPropertyName((KmlExtrudePageViewModel x) => x.Use3DView);
            public static readonly string IsFieldOptionAvailable = PropertySupport.ExtractPropertyName((KmlExtrudePageViewModel x) => x.IsFieldOptionAvailable);
            public static readonly string ExtrudeValue = PropertySupport.ExtractPropertyName((KmlExtrudePageViewModel x) => x.ExtrudeValue);
        }
    }
}
