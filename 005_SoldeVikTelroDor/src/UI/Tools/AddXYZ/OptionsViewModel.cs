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
        PointLocationVM = PointLocationSelectorViewModel.CreateFrom(pointLocationParameter);
        this.BindViewModel(PointLocationVM);
        SpatialReferenceSelectorViewModel vm = SpatialReferenceSelectorViewModel.CreateFrom(outputSpatialReferenceParam, mapSource);
        vm.StartListeningToStatistics(StatisticsPropertyType.OutputSpatialReferenceChangedBy);
        OutputSpatialReferenceControlVM = vm;
        this.BindViewModel(OutputSpatialReferenceControlVM);
        XYCoordFormatVM =  XyCoordFormatSelectorViewModel.CreateFrom(xyCoordFormatParam);
        this.BindViewModel(XYCoordFormatVM);
    }

    private EnumValueParameter<PointLocation> PointLocationParam { get; }

    private SpatialReferenceParameter OutputSpatialReferenceParam { get; }
    private EnumValueParameter<XyConvertMode> XYCoordFormatParam { get; }

    public EnumSelectorViewModel<PointLocation> PointLocationVM { get; }
    public SpatialReferenceSelectorViewModel OutputSpatialReferenceControlVM { get; }
    public EnumSelectorViewModel<XyConvertMode> XYCoordFormatVM { get; }


    public override bool Complete
    {
        get
        {
            if (!base.Complete)
                return false;
            if (OutputSpatialReferenceParam.IsRequired && !OutputSpatialReferenceControlVM.IsValid)
                return false;
            if (XYCoordFormatVM.IsEnabled && !XYCoordFormatVM.IsValid)
                return false;
            return !PointLocationVM.IsEnabled || PointLocationVM.IsValid;
        }
    }

    public override string Error
    {
        get
        {
            var lstErrors = new[]
            {
                base.Error,
                PointLocationParam?.IsEnabled == true ? PointLocationVM.Error : null,
                OutputSpatialReferenceParam?.IsEnabled == true ? OutputSpatialReferenceControlVM.Error : null,
                XYCoordFormatParam?.IsEnabled == true ? XYCoordFormatVM.Error : null
            };

            return string.Join(TextUtils.NewLine, lstErrors.Where(e => !string.IsNullOrEmpty(e)));
        }
    }
}
