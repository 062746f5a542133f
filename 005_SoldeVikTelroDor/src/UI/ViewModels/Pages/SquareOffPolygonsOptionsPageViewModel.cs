/*
 * Edits a single integer parameter through a distance control view model that is registered as the
 * page's only child. The page's error text comes from that control, and the page is complete only
 * when the parameter has no errors and holds a value.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.Pages;


using SoldeVik.TelroDor.Tools.Parameters;

public sealed class SquareOffPolygonsOptionsPageViewModel : ParameterPageViewModel
{
    private readonly DistanceControlViewModel _maxDeviationVM;
    private readonly IntValueParameter _maxDeviationParameter;

    public SquareOffPolygonsOptionsPageViewModel(IntValueParameter maxDeviationParameter)
        : base(maxDeviationParameter)
    {
        this._title = Strings.TitleSquareOffPolygonsOptions;
        this._maxDeviationParameter = maxDeviationParameter;
        this._maxDeviationVM = new DistanceControlViewModel(this.MaxDeviationParameter, null);
        this.RegisterChildViewModel(this.MaxDeviationVM);
    }

    public DistanceControlViewModel? MaxDeviationVM => this._maxDeviationVM;
    public IntValueParameter? MaxDeviationParameter => this._maxDeviationParameter;

    public override string? Error => this.MaxDeviationVM!.Error;

    public override bool Complete
    {
        get
        {
            if (this.MaxDeviationParameter!.HasErrors)
            {
                return false;
            }

            // Value is nullable, so a parameter with no errors and no value still leaves the page
            // incomplete.
            return this.MaxDeviationParameter.Value.HasValue;
        }
    }

    /// <summary>
    /// The child control is disposed only on explicit disposal that has not already happened, and
    /// the base disposal runs in every case.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!this.IsDisposed && disposing)
        {
            this.MaxDeviationVM?.Dispose();
        }

        base.Dispose(disposing);
    }
}
