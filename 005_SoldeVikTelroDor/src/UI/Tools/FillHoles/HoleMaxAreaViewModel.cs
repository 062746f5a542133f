using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.FillHoles;

public sealed class HoleMaxAreaViewModel : ParameterPageViewModel
{
  public HoleMaxAreaViewModel(IMapHolder mapSource,
    NumericParameter maxAreaParameter,
    SpatialReferenceParameter measurementSpatialReferenceParameter)
    : base(measurementSpatialReferenceParameter,
      maxAreaParameter)
  {
    _title = "TLS_HoleMaxArea";
    MaxAreaParameter = maxAreaParameter;

    MeasurementSpatialReferenceParameter = measurementSpatialReferenceParameter;

    MaxAreaControlVM = new AreaSelectorViewModel(MaxAreaParameter, null);
    MaxAreaControlVM.ShowUnits = false;
    MaxAreaControlVM.ShowMapGraphics = false;
    AddChildViewModel(MaxAreaControlVM);

    MeasurementSpatialReferenceControlVM = new SpatialReferenceSelectorViewModel(MeasurementSpatialReferenceParameter, mapSource);
    MeasurementSpatialReferenceControlVM.PropertyOnTargetChanged
      = StatisticsPropertyType.OutputSpatialReferenceChangedBy;
    AddChildViewModel(MeasurementSpatialReferenceControlVM);
  }

  private NumericParameter MaxAreaParameter { get; }
  public AreaSelectorViewModel MaxAreaControlVM { get; }

  private SpatialReferenceParameter MeasurementSpatialReferenceParameter { get; }
  public SpatialReferenceSelectorViewModel MeasurementSpatialReferenceControlVM { get; }

  public override string Warning
  {
    get
    {
      string result = Strings.AreaList;
      return string.Join(result,
        new[] { base.Warning, MaxAreaControlVM?.Name }
          .Where((w) => !string.IsNullOrEmpty(w)));
    }
  }
}
