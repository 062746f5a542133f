/*
 * Builds the "Max Area" page from an area parameter and a coordinate system parameter used for
 * measurement. Each parameter gets its own control view model: an AreaControlViewModel with reset
 * hidden, and a SpatialReferenceControlViewModel created with the map source. Both are registered
 * with the base page. Warning combines the base warning with the area control's warning, and
 * Dispose releases both control view models before running the base cleanup.
 */
using System;
using System.Linq;

using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
  public sealed class FillHolesMaxAreaPageViewModel : ParameterPageViewModel
  {
    /// <summary>
    /// The base receives the spatial reference parameter first and the area parameter second.
    /// </summary>
    public FillHolesMaxAreaPageViewModel(IMapSource mapSource, AreaParameter maxAreaParameter,
      CoordinateSystemParameter measurementSpatialReferenceParameter)
      : base(new IToolParameter[] { measurementSpatialReferenceParameter, maxAreaParameter })
    {
      _title = "Max Area";
      _maxAreaParameter = maxAreaParameter;
      _measurementSpatialReferenceParameter = measurementSpatialReferenceParameter;
      _maxAreaControlViewModel = new AreaControlViewModel(MaxAreaParameter)
      {
        ShowOnlyAreaUnits = false,
        ShowReset = false
      };
      _measurementSpatialReferenceControlVM = new SpatialReferenceControlViewModel(mapSource,
        MeasurementSpatialReferenceParameter);
      // Registration must follow the field assignments, because these getters read the fields;
      // registering earlier would pass null.
      RegisterControlViewModel(MaxAreaControlVM);
      RegisterControlViewModel(MeasurementSpatialReferenceControlVM);
    }

    readonly AreaParameter _maxAreaParameter;
    AreaParameter MaxAreaParameter => _maxAreaParameter;

    readonly AreaControlViewModel _maxAreaControlViewModel;
    public AreaControlViewModel MaxAreaControlVM => _maxAreaControlViewModel;

    readonly CoordinateSystemParameter _measurementSpatialReferenceParameter;
    CoordinateSystemParameter MeasurementSpatialReferenceParameter => _measurementSpatialReferenceParameter;

    readonly SpatialReferenceControlViewModel _measurementSpatialReferenceControlVM;
    public SpatialReferenceControlViewModel MeasurementSpatialReferenceControlVM => _measurementSpatialReferenceControlVM;

    /// <summary>
    /// Null or whitespace warnings are dropped before joining, so no warnings give an empty string
    /// and a single warning has no separator; for example, base "A" with area "" gives "A", while
    /// "A" and "B" give "A", a newline, then "B".
    /// </summary>
    public override string Warning =>
      string.Join(Environment.NewLine,
       new[] { base.Warning, MaxAreaControlVM?.GetWarning() }.Where(w => !string.IsNullOrWhiteSpace(w)));

    protected override void Dispose(bool disposing)
    {
      // The child view models are disposed only on the first explicit dispose, while base.Dispose
      // is called on every path.
      if (!IsDisposed && disposing)
      {

        AreaControlViewModel maxAreaControlViewModel = MaxAreaControlVM;
        if (maxAreaControlViewModel is not null)
          maxAreaControlViewModel.Dispose();

        if (MeasurementSpatialReferenceControlVM is not null)
          MeasurementSpatialReferenceControlVM.Dispose();
      };
      base.Dispose(disposing);
    }
  }
}
