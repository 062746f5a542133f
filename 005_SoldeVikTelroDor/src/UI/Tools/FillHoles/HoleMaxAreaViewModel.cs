/*
 * Builds the maximum-area options page for the fill-holes tool from an area parameter and a
 * measurement spatial reference parameter, both also passed to the base page. Each parameter
 * drives a child selector registered as a sub page, and the spatial reference selector is also
 * given the map source. The page's warning merges its own base warning with the area selector's
 * warning.
 */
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
    _title = UI.Properties.Resources.XtFillHolesMaxAreaPage_DisplayName;
    MaxAreaParameter = maxAreaParameter;

    MeasurementSpatialReferenceParameter = measurementSpatialReferenceParameter;

    MaxAreaControlVM = new AreaSelectorViewModel(MaxAreaParameter, null);
    MaxAreaControlVM.ShowUnits = false;
    AddSubPage(MaxAreaControlVM);

    MeasurementSpatialReferenceControlVM = new SpatialReferenceSelectorViewModel(MeasurementSpatialReferenceParameter, mapSource);
    // Changes made through this selector are tagged with the output spatial reference statistics
    // property.
    MeasurementSpatialReferenceControlVM.ChangedByStatisticsProperty
      = StatisticsPropertyType.OutputSpatialReferenceChangedBy;
    AddSubPage(MeasurementSpatialReferenceControlVM);
  }

  private NumericParameter MaxAreaParameter { get; }
  public AreaSelectorViewModel MaxAreaControlVM { get; }

  private SpatialReferenceParameter MeasurementSpatialReferenceParameter { get; }
  public SpatialReferenceSelectorViewModel MeasurementSpatialReferenceControlVM { get; }

  public override string Warning
  {
    get
    {
      // Null or empty warnings are filtered out before joining, so an empty base warning plus an
      // area warning "W" yields just "W" with no leading newline.
      string result = System.Environment.NewLine;
      return string.Join(result,
        new[] { base.Warning, MaxAreaControlVM?.Warning }
          .Where((w) => !string.IsNullOrEmpty(w)));
    }
  }
}
