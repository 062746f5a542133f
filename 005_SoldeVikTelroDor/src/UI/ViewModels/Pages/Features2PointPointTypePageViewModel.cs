/*
 * Backs a settings page that chooses how points are placed along a feature, with an
 * interval-length input, an interval-count input and a direction choice. The point-category
 * parameter goes to the base page and, read back through PointType, decides which numeric input
 * feeds the page's Error and Complete results. Both numeric parameters are watched for Error
 * changes, which are forwarded to their control view models so bound views refresh. The
 * constructor creates and registers the three child control view models, and Dispose releases
 * them.
 */
using System.ComponentModel;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages;

public sealed class Features2PointPointTypePageViewModel : ParameterPageViewModel
{
    private readonly INumericParameter _intervalLengthParameter;
    private readonly INumericParameter _intervalCountParameter;
    private readonly EnumValueParameter<PointCategory> _pointTypeParameter;
    private readonly EnumValueParameter<PointDirection> _pointDirectionParameter;
    private readonly DistanceControlViewModel _intervalLengthControlViewModel;
    private readonly DistanceControlViewModel _intervalCountControlViewModel;
    private readonly EnumSimpleControlViewModel<PointDirection> _pointDirectionViewModel;

    /// <summary>
    /// The point-category parameter goes to the base constructor, and the other three parameters
    /// are stored here and wrapped in control view models.
    /// </summary>
    public Features2PointPointTypePageViewModel(INumericParameter intervalLengthParameter, INumericParameter intervalCountParameter,
        EnumValueParameter<PointCategory> pointTypeParameter,
        EnumValueParameter<PointDirection> pointDirectionParameter)
        : base(pointTypeParameter)
    {
        this._intervalLengthParameter = intervalLengthParameter;
        // Subscribing here forwards each later Error change of the length parameter to its
        // controls.
        this._intervalLengthParameter.PropertyChanged += IntervalLengthParameter_PropertyChanged;

        this._intervalLengthControlViewModel = new DistanceControlViewModel(this._intervalLengthParameter, null) { AddZIfPresent = true };

        this._intervalCountParameter = intervalCountParameter;
        this._intervalCountParameter.PropertyChanged += IntervalCountParameter_PropertyChanged;

        this._intervalCountControlViewModel = new DistanceControlViewModel(this._intervalCountParameter, null);

        this._pointTypeParameter = pointTypeParameter;
        this._pointDirectionParameter = pointDirectionParameter;
        this._pointDirectionViewModel = new EnumSimpleControlViewModel<PointDirection>(this._pointDirectionParameter)
        {
            Label = Strings.PointDirection,
            EnableNonEditing = true
        };

        // The base page receives the controls in this order: length, then count, then direction.
        AddControlViewModel(this.IntervalLengthControlViewModel);
        AddControlViewModel(this.IntervalCountControlViewModel);
        AddControlViewModel(this.PointDirectionViewModel);
    }

    private void IntervalCountParameter_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only Error changes are forwarded, and other property changes of the count parameter are
        // ignored here.
        if (e.PropertyName == nameof(IntervalCountParameter.Error))
            IntervalCountControlViewModel.RaisePropertyChanged(nameof(Error));
    }

    private void IntervalLengthParameter_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // An Error change on the length parameter notifies both the length control and the
        // direction control, so both re-read their Error.
        if (e.PropertyName == nameof(IntervalLengthParameter.Error))
            IntervalLengthControlViewModel.RaisePropertyChanged(nameof(Error));
        if (e.PropertyName == nameof(IntervalLengthParameter.Error))
            PointDirectionViewModel.RaisePropertyChanged(nameof(Error));
    }

    private INumericParameter IntervalLengthParameter => _intervalLengthParameter;

    private INumericParameter IntervalCountParameter => _intervalCountParameter;

    private EnumValueParameter<PointCategory> PointTypeParameter => _pointTypeParameter;

    private EnumValueParameter<PointDirection> PointDirectionParameter => _pointDirectionParameter;

    public EnumSimpleControlViewModel<PointDirection> PointDirectionViewModel => _pointDirectionViewModel;

    public DistanceControlViewModel IntervalLengthControlViewModel => _intervalLengthControlViewModel;

    public DistanceControlViewModel IntervalCountControlViewModel => _intervalCountControlViewModel;

    public PointCategory PointType
    {
        get
        {
            // A null parameter yields the enum's default value instead of throwing.
            EnumValueParameter<PointCategory> p = this._pointTypeParameter;
            return p == null ? default(PointCategory) : p.Value;
        }
        set
        {
            // Changing is raised before the parameter is written and Changed after it, so
            // listeners see the old value and then the new one.
            RaisePropertyChanging(nameof(PointType));
            this.PointTypeParameter.Value = value;
            RaisePropertyChanged(nameof(PointType));
        }
    }

    public override string Error
    {
        get
        {
            // Only the input that the current category uses reports errors. EQUIDISTANT_INTERVAL
            // takes the length control's Error and EQUIDISTANT_NUMBER takes the count control's,
            // while any other category gives an empty string, so errors on the unused input are
            // hidden.
            PointCategory pointCategory = this.PointType;
            if (pointCategory == PointCategory.EQUIDISTANT_INTERVAL)
                return this.IntervalLengthControlViewModel.Error;
            return pointCategory == PointCategory.EQUIDISTANT_NUMBER ? this.IntervalCountControlViewModel.Error : string.Empty;
        }
    }

    public override bool Complete
    {
        get
        {
            PointCategory pointCategory = this.PointType;
            // For EQUIDISTANT_NUMBER the page is complete only when the count parameter is not
            // empty and its Value is non-null. For EQUIDISTANT_INTERVAL the same test runs on the
            // length parameter below, and any other category falls back to base.Complete.
            if (pointCategory != PointCategory.EQUIDISTANT_INTERVAL)
                if (pointCategory == PointCategory.EQUIDISTANT_NUMBER)
                {
                    bool hasValue;
                    if (!this.IntervalCountParameter.IsEmpty)
                    {
                        double? nullable = this.IntervalCountParameter.Value;
                        hasValue = nullable.HasValue;
                    }
                    else
                        hasValue = false;
                    return hasValue;
                }
                else
                    return base.Complete;
            bool hasValue1;
            if (!this.IntervalLengthParameter.IsEmpty)
            {
                double? nullable = this.IntervalLengthParameter.Value;
                hasValue1 = nullable.HasValue;
            }
            else
                hasValue1 = false;
            return hasValue1;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Children are disposed only on the first explicit dispose, and base.Dispose runs in every
        // case.
        if (!IsDisposed && disposing)
        {
            DistanceControlViewModel lengthControlViewModel1 = this._intervalLengthControlViewModel;
            if (lengthControlViewModel1 != null)
                lengthControlViewModel1.Dispose();
            DistanceControlViewModel lengthControlViewModel2 = this._intervalCountControlViewModel;
            if (lengthControlViewModel2 != null)
                lengthControlViewModel2.Dispose();
            EnumSimpleControlViewModel<PointDirection> simpleControlViewModel = this._pointDirectionViewModel;
            if (simpleControlViewModel != null)
                simpleControlViewModel.Dispose();
        }
        base.Dispose(disposing);
    }
}
