/*
 * Options page of the add-XYZ tool, covering three parameters: point location, output spatial
 * reference and XY coordinate format. Each parameter gets its own selector view model, registered
 * as a sub-page in a fixed order. The constructor also passes the same parameters to the base
 * class and connects the spatial reference selector to the map holder and to a statistics
 * property. Complete and Error combine the base page's state with the state of each selector, but
 * count a selector only when it or its parameter is active.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;


namespace SoldeVik.TelroDor.UI.Tools.AddXYZ;

public sealed class OptionsViewModel : ParameterPageViewModel
{
    public OptionsViewModel(IMapHolder mapSource,
        EnumValueParameter<PointLocation> pointLocationParameter, SpatialReferenceParameter outputSpatialReferenceParam,
        EnumValueParameter<XyConvertMode> xyCoordFormatParam)
        : base(pointLocationParameter, outputSpatialReferenceParam,  xyCoordFormatParam)
    {
        _title = "OPTIONS";

        PointLocationParam = pointLocationParameter;
        OutputSpatialReferenceParam = outputSpatialReferenceParam;
        XYCoordFormatParam = xyCoordFormatParam;
        PointLocationVM = new EnumSelectorViewModel<PointLocation>(pointLocationParameter);
        this.AddSubPage(PointLocationVM);
        SpatialReferenceSelectorViewModel vm = new SpatialReferenceSelectorViewModel(outputSpatialReferenceParam, mapSource);
        // Tags changes made through this selector as output spatial reference changes for
        // statistics.
        vm.ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy;
        OutputSpatialReferenceControlVM = vm;
        this.AddSubPage(OutputSpatialReferenceControlVM);
        XYCoordFormatVM =  new EnumSelectorViewModel<XyConvertMode>(xyCoordFormatParam);
        this.AddSubPage(XYCoordFormatVM);
    }

    private EnumValueParameter<PointLocation> PointLocationParam { get; }

    /// <summary>
    /// Kept so Complete can read IsRequired and Error can read Enabled.
    /// </summary>
    private SpatialReferenceParameter OutputSpatialReferenceParam { get; }
    private EnumValueParameter<XyConvertMode> XYCoordFormatParam { get; }

    public EnumSelectorViewModel<PointLocation> PointLocationVM { get; }
    public SpatialReferenceSelectorViewModel OutputSpatialReferenceControlVM { get; }
    public EnumSelectorViewModel<XyConvertMode> XYCoordFormatVM { get; }


    /// <summary>
    /// False as soon as the base page is incomplete. After that, spatial reference errors count
    /// only when that parameter is required, while the other two selectors' errors count only when
    /// the selector itself is enabled. For example, a disabled point location selector that has
    /// errors still leaves Complete true.
    /// </summary>
    public override bool Complete
    {
        get
        {
            if (!base.Complete)
                return false;
            if (OutputSpatialReferenceParam.IsRequired && OutputSpatialReferenceControlVM.HasErrors)
                return false;
            if (XYCoordFormatVM.Enabled && XYCoordFormatVM.HasErrors)
                return false;
            return !PointLocationVM.Enabled || !PointLocationVM.HasErrors;
        }
    }

    public override string Error
    {
        get
        {
            // Unlike Complete, enablement is read here from the parameters rather than the
            // selectors; a null or disabled parameter contributes null.
            var lstErrors = new[]
            {
                base.Error,
                PointLocationParam?.Enabled == true ? PointLocationVM.Error : null,
                OutputSpatialReferenceParam?.Enabled == true ? OutputSpatialReferenceControlVM.Error : null,
                XYCoordFormatParam?.Enabled == true ? XYCoordFormatVM.Error : null
            };

            // Null and empty entries are dropped, so with only a base error the result is that
            // message alone, and with no errors it is an empty string.
            return string.Join(Environment.NewLine, lstErrors.Where(e => !string.IsNullOrEmpty(e)));
        }
    }
}
