/*
 * Builds the sliver selection criteria page from four tool parameters, kept as fields, and creates
 * one selector sub-page per parameter, each registered with AddSubPage in the constructor.
 * ShapeFactor reads and writes the enum parameter's Value directly, without keeping its own copy.
 * Warning merges the page's own warning with the area selector's warning, and Complete adds a
 * check on the shape factor maximum. Dispose releases the area selector before the base cleanup
 * runs.
 */
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.Tools.EliminateSlivers;

using System.Linq;


public class SliverSelectionCriteriaViewModel : ParameterPageViewModel
{
    private readonly EnumValueParameter<ShapeFactorType> _shapeFactorParameter;
    private readonly DoubleValueParameter _shapeFactorMaxParameter;
    private readonly NumericParameter _maxAreaParameter;
    private readonly SpatialReferenceParameter _areaMeasurementSpatialReferenceParameter;

    public SliverSelectionCriteriaViewModel(
        IMapHolder mapSource,
        EnumValueParameter<ShapeFactorType> shapeFactorParameter,
        DoubleValueParameter shapeFactorMaxParameter,
        NumericParameter maxAreaParameter,
        SpatialReferenceParameter areaMeasurementSpatialReferenceParameter) : base([])
    {
       _title = UI.Properties.Resources.XtEliminateSliverSelectionCriteriaPage_Title;
       _shapeFactorParameter = shapeFactorParameter;
       _shapeFactorMaxParameter = shapeFactorMaxParameter;
       _maxAreaParameter = maxAreaParameter;
       _areaMeasurementSpatialReferenceParameter = areaMeasurementSpatialReferenceParameter;
       ShapeFactorViewModel = new EnumSelectorViewModel<ShapeFactorType>(shapeFactorParameter);
       AddSubPage(ShapeFactorViewModel);
       // The area selector gets null as its second argument, while the spatial reference selector
       // below gets the map holder.
       MaxAreaViewModel = new AreaSelectorViewModel(maxAreaParameter, null);
       AddSubPage(MaxAreaViewModel);
       // Changes made through this selector are reported under the OutputSpatialReferenceChangedBy
       // statistics property.
       AreaMeasurementSpatialReferenceViewModel = new SpatialReferenceSelectorViewModel(areaMeasurementSpatialReferenceParameter, mapSource) 
       {
            ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy
       };
       AddSubPage(AreaMeasurementSpatialReferenceViewModel);
       ShapeFactorMaxViewModel = new DistanceSelectorViewModel(shapeFactorMaxParameter);
       AddSubPage(ShapeFactorMaxViewModel);
    }

    public EnumSelectorViewModel<ShapeFactorType> ShapeFactorViewModel { get; }

    public AreaSelectorViewModel MaxAreaViewModel { get; }

    public SpatialReferenceSelectorViewModel AreaMeasurementSpatialReferenceViewModel { get; }

    public DistanceSelectorViewModel ShapeFactorMaxViewModel { get; }

    public ShapeFactorType ShapeFactor 
    { 
        get => _shapeFactorParameter.Value; 
        set 
        { 
            // Returning early on an equal value means setting the current shape factor again
            // raises no change events.
            if (_shapeFactorParameter.Value == value) return;
            OnPropertyChanging(nameof(ShapeFactor));
            _shapeFactorParameter.Value = value;
            OnPropertyChanged(nameof(ShapeFactor));
        }
    }
    /// <summary>
    /// Null or empty warnings are dropped before joining, so an empty base warning plus an area
    /// warning "X" gives just "X", with no leading newline.
    /// </summary>
    public override string Warning => 
       string.Join(System.Environment.NewLine, new[] { base.Warning, MaxAreaViewModel?.Warning }.Where(w => !string.IsNullOrEmpty(w)));

    protected override void Dispose(bool disposing)
    {
       // The IsDisposed check stops a repeated Dispose from disposing the area selector twice,
       // while base.Dispose still runs on every call.
       if (!IsDisposed && disposing)
       {
           MaxAreaViewModel?.Dispose();
       }
       base.Dispose(disposing);
    }

    /// <summary>
    /// The page stays incomplete while the shape factor maximum has no value, even when the base
    /// check passes.
    /// </summary>
    public override bool Complete => base.Complete && _shapeFactorMaxParameter.Value != null;
}
