/*
 * Builds the "Geometry Options" parameter page from four parameters: Z comparison, M comparison,
 * XY tolerance and Z tolerance. The constructor passes all four to the base page, then wraps each
 * one in a child view model and registers that child as a sub page. The comparisons get on/off
 * controls and the tolerances get distance selectors. Error joins the messages of the children
 * whose parameters are enabled, one per line, and falls back to the base page's error when there
 * are none.
 */
using System.Text;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.FindDuplicates;

public sealed class GeometryOptionsViewModel : ParameterPageViewModel
{
    private readonly EnumValueParameter<ZMComparison> _zCompareParameter;
    private readonly EnumValueParameter<ZMComparison> _mCompareParameter;
    private readonly LinearUnitParameter _xyToleranceParameter;
    private readonly DoubleValueParameter _zToleranceParameter;

    public GeometryOptionsViewModel(
        EnumValueParameter<ZMComparison> zCompareParameter, 
        EnumValueParameter<ZMComparison> mCompareParameter, 
        LinearUnitParameter xyToleranceParameter,
        DoubleValueParameter zToleranceParameter) 
        : base(zCompareParameter, mCompareParameter, xyToleranceParameter, zToleranceParameter)
    {
        this.Title = "Geometry Options";
        _zCompareParameter = zCompareParameter;
        _mCompareParameter = mCompareParameter;
        _xyToleranceParameter = xyToleranceParameter;
        _zToleranceParameter = zToleranceParameter;
        
        // Shows the two-state enum as one on/off control, with COMPARE and DO_NOT_COMPARE as its
        // two states; M is handled the same way below.
        ZCompareViewModel = new EnumAsBooleanViewModel<ZMComparison>(_zCompareParameter, ZMComparison.COMPARE, ZMComparison.DO_NOT_COMPARE);
        AddSubPage(ZCompareViewModel);
        MCompareViewModel = new EnumAsBooleanViewModel<ZMComparison>(_mCompareParameter, ZMComparison.COMPARE, ZMComparison.DO_NOT_COMPARE);
        AddSubPage(MCompareViewModel);
        XYToleranceViewModel = new DistanceSelectorViewModel(_xyToleranceParameter);
        AddSubPage(XYToleranceViewModel);
        // The Z tolerance is a plain double parameter, yet it gets the same distance selector as
        // the XY tolerance.
        ZToleranceViewModel = new DistanceSelectorViewModel(_zToleranceParameter);
        AddSubPage(ZToleranceViewModel);
    }

    public EnumAsBooleanViewModel<ZMComparison> ZCompareViewModel { get; }
    
    public EnumAsBooleanViewModel<ZMComparison> MCompareViewModel { get; }

    public DistanceSelectorViewModel XYToleranceViewModel { get; }
    
    public DistanceSelectorViewModel ZToleranceViewModel { get; }

    /// <summary>
    /// Disabled parameters add nothing, so a child's error only counts while its parameter is
    /// enabled.
    /// </summary>
    public override string? Error
    {
        get
        {
            var errors = new StringBuilder();

            // Whitespace-only messages are ignored as well as null ones, so they never produce
            // blank lines.
            if (_zCompareParameter.Enabled && !string.IsNullOrWhiteSpace(ZCompareViewModel.Error))
            {
                errors.AppendLine(ZCompareViewModel.Error);
            }

            if (_mCompareParameter.Enabled && !string.IsNullOrWhiteSpace(MCompareViewModel.Error))
            {
                errors.AppendLine(MCompareViewModel.Error);
            }

            if (_xyToleranceParameter.Enabled && !string.IsNullOrWhiteSpace(XYToleranceViewModel.Error))
            {
                errors.AppendLine(XYToleranceViewModel.Error);
            }

            if (_zToleranceParameter.Enabled && !string.IsNullOrWhiteSpace(ZToleranceViewModel.Error))
            {
                errors.AppendLine(ZToleranceViewModel.Error);
            }
            
            // Example: if only the XY tolerance is enabled and its child reports "Invalid", the
            // result is "Invalid" plus a newline. If no enabled child reports anything, base.Error
            // is returned unchanged.
            return errors.Length > 0 ? errors.ToString() : base.Error;
        }
    }
}
