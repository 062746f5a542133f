/*
 * Presents the KML altitude and extrusion settings as one parameter page. The constructor wraps
 * the field, value, altitude mode, unit and extrude parameters in child view models, passes each
 * child to AddSubPage, and subscribes to the altitude type parameter. Through that subscription, a
 * change to the parameter's current value is re-raised as this page's Altitude property, and a
 * change to its allowed values is re-raised as the three option-availability flags. Error and
 * Complete follow the chosen altitude type. The mode, unit and extrude children take no part in
 * validation. Dispose removes the subscription.
 */
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ExportDataToKml;

public sealed class ExtrudeViewModel : ParameterPageViewModel
{
    public ExtrudeViewModel(EnumValueParameter<KmlAltitudeType> altitudeParameter,
        EnumValueParameter<KmlAltitudeModeType> altitudeModeParameter, FieldSelector altitudeFieldParameter,
        DoubleValueParameter altitudeValueParameter, EnumValueParameter<KmlAltitudeUnitsType> altitudeUnitParameter,
        EnumValueParameter<KmlExtrudeType> extrudeParameter) : base(altitudeParameter,
        altitudeModeParameter, altitudeFieldParameter, altitudeValueParameter, altitudeUnitParameter,
        extrudeParameter)
    {
        AltitudeParameter = altitudeParameter;
        AltitudeFieldParameter = altitudeFieldParameter;
        AltitudeValueParameter = altitudeValueParameter;

        AltitudeFieldViewModel = new FieldsSelectorViewModel(altitudeFieldParameter);
        // Changes made through this field selector are reported under the AltitudeFieldChangedBy
        // statistics property.
        AltitudeFieldViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.AltitudeFieldChangedBy;
        AddSubPage(AltitudeFieldViewModel);

        AltitudeValueViewModel = new DistanceSelectorViewModel(altitudeValueParameter);
        // Units are not shown on this selector, because the unit is held by the separate altitude
        // unit parameter, which has its own selector.
        AltitudeValueViewModel.ShowUnits = false;
        AddSubPage(AltitudeValueViewModel);

        AltitudeModeViewModel = new EnumSelectorViewModel<KmlAltitudeModeType>(altitudeModeParameter);
        AddSubPage(AltitudeModeViewModel);

        AltitudeUnitViewModel = new EnumSelectorViewModel<KmlAltitudeUnitsType>(altitudeUnitParameter);
        AddSubPage(AltitudeUnitViewModel);

        // Exposes the extrude enum as a two-state choice between EXTRUDE and DONT_EXTRUDE.
        ExtrudeTypeViewModel = new EnumAsBooleanViewModel<KmlExtrudeType>(extrudeParameter, KmlExtrudeType.EXTRUDE,
            KmlExtrudeType.DONT_EXTRUDE);
        AddSubPage(ExtrudeTypeViewModel);

        // The parameter holds a reference to this page through this handler until Dispose detaches
        // it, so Dispose must run to stop the notifications.
        AltitudeParameter.PropertyChanged += AltitudeParameter_PropertyChanged;
    }

    private void AltitudeParameter_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A change to the current value affects only the Altitude property. The early return skips
        // the Values check, which cannot also match.
        if (e.PropertyName == EnumValueParameter<KmlAltitudeType>.ExpressionPropertyNames.Value)
        {
            OnPropertyChanged(PropertyNames.Altitude);
            return;
        }

        // A change to the allowed values raises all three flags together, because each flag is
        // computed from Values.Contains on every read.
        if (e.PropertyName == EnumValueParameter<KmlAltitudeType>.ExpressionPropertyNames.Values)
        {
            OnPropertyChanged(PropertyNames.IsLayerOptionAvailable, PropertyNames.IsZCoordinateOptionAvailable,
                PropertyNames.IsFieldOptionAvailable);
        }
    }

    public EnumValueParameter<KmlAltitudeType> AltitudeParameter { get; }
    public FieldSelector AltitudeFieldParameter { get; }
    public DoubleValueParameter AltitudeValueParameter { get; }

    protected override void Dispose(bool disposing)
    {
        if (!IsDisposed && disposing)
        {
            AltitudeParameter.PropertyChanged -= AltitudeParameter_PropertyChanged;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Only FIELD can produce error text. With VALUE selected and no number entered, the error is
    /// empty, yet Complete stays false.
    /// </summary>
    public override string? Error
    {
        get
        {
            return Altitude switch
            {
                KmlAltitudeType.FIELD => AltitudeFieldViewModel.Error,
                KmlAltitudeType.NO_ALTITUDE => string.Empty,
                KmlAltitudeType.VALUE => string.Empty,
                _ => string.Empty
            };
        }
    }

    /// <summary>
    /// The checks are, for example: VALUE with a null AltitudeValueParameter.Value gives false, and
    /// FIELD gives true once the field selector reports no error. LAYER, Z_COORDINATE and unknown
    /// types fall back to base.Complete.
    /// </summary>
    public override bool Complete
    {
        get
        {
            return Altitude switch
            {
                KmlAltitudeType.FIELD => string.IsNullOrWhiteSpace(AltitudeFieldViewModel.Error),
                KmlAltitudeType.VALUE => AltitudeValueParameter.Value.HasValue,
                KmlAltitudeType.NO_ALTITUDE => true,
                _ => base.Complete
            };
        }
    }

    public FieldsSelectorViewModel AltitudeFieldViewModel { get; }
    public DistanceSelectorViewModel AltitudeValueViewModel { get; }
    public EnumSelectorViewModel<KmlAltitudeModeType> AltitudeModeViewModel { get; }
    public EnumSelectorViewModel<KmlAltitudeUnitsType> AltitudeUnitViewModel { get; }
    public EnumAsBooleanViewModel<KmlExtrudeType> ExtrudeTypeViewModel { get; }

    /// <summary>
    /// These flags are read live from the parameter's allowed values. The UI learns of a change
    /// only through the Values notification in the handler above.
    /// </summary>
    public bool IsLayerOptionAvailable
    {
        get { return AltitudeParameter.Values.Contains(KmlAltitudeType.LAYER); }
    }

    public bool IsZCoordinateOptionAvailable
    {
        get { return AltitudeParameter.Values.Contains(KmlAltitudeType.Z_COORDINATE); }
    }

    public bool IsFieldOptionAvailable
    {
        get { return AltitudeParameter.Values.Contains(KmlAltitudeType.FIELD); }
    }

    public KmlAltitudeType Altitude
    {
        get => AltitudeParameter.Value;
        // The same sequence as a property change: Changing, then the write to the shared
        // parameter, then Changed. The parameter's own Value notification then reaches the
        // handler, which raises Altitude a second time.
        set
        {
            OnPropertyChanging(PropertyNames.Altitude);
            AltitudeParameter.Value = value;
            OnPropertyChanged(PropertyNames.Altitude);
        }
    }

    /// <summary>
    /// The names come from lambdas over the properties and are computed once, when the nested class
    /// is first used.
    /// </summary>
    private static class PropertyNames
    {
        public static readonly string Altitude =
            ReflectionNameHelper.GetMemberNameWithArg<ExtrudeViewModel, KmlAltitudeType>(
                viewModel => viewModel.Altitude);

        public static readonly string IsLayerOptionAvailable =
            ReflectionNameHelper.GetMemberNameWithArg<ExtrudeViewModel, bool>(
                viewModel => viewModel.IsLayerOptionAvailable);

        public static readonly string IsZCoordinateOptionAvailable =
            ReflectionNameHelper.GetMemberNameWithArg<ExtrudeViewModel, bool>(
                viewModel => viewModel.IsZCoordinateOptionAvailable);

        public static readonly string IsFieldOptionAvailable =
            ReflectionNameHelper.GetMemberNameWithArg<ExtrudeViewModel, bool>(
                viewModel => viewModel.IsFieldOptionAvailable);
    }
}
