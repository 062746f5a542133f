/*
 * Backs a page that chooses the algorithm used to build polygons by wrapping one enum parameter in
 * a control view model. Complete and Error combine the base page's result with the control's, and
 * they skip the control when the parameter is an EnumValue instance.
 */
using System.Linq;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages;

public sealed class PolygonAlgorithmPageViewModel : ParameterPageViewModel
{
    private readonly EnumValueParameter<PolygonBuildingAlgorithm> _algorithmParameter;
    private readonly EnumValueControlViewModel<PolygonBuildingAlgorithm> _algorithmControlViewModel;

    public PolygonAlgorithmPageViewModel(EnumValueParameter<PolygonBuildingAlgorithm> algorithmParameter)
        : base(algorithmParameter)
    {
        this._algorithmParameter = algorithmParameter;
        this._algorithmControlViewModel = new EnumValueControlViewModel<PolygonBuildingAlgorithm>(algorithmParameter);
    }

    public EnumValueControlViewModel<PolygonBuildingAlgorithm> PolygonAlgorithmVM => _algorithmControlViewModel;

    public override bool Complete
    {
        get
        {
            if (!base.Complete)
                return false;
            // The base page must be complete first. After that, an EnumValue parameter counts as
            // complete on its own, and any other parameter type needs the control to be valid.
            return this._algorithmParameter is EnumValue<PolygonBuildingAlgorithm> || this.PolygonAlgorithmVM.IsValid;
        }
    }

    public override string Error
    {
        get
        {
            bool notComplete = !(this._algorithmParameter is EnumValue<PolygonBuildingAlgorithm>);
            // Null or empty messages are dropped and the rest are joined with newlines, so a base
            // "" and a control "X" give "X".
            string[] messages = { base.Error, notComplete ? this.PolygonAlgorithmVM.Error : null };
            return string.Join(global::System.Environment.NewLine,
                messages.Where(message => !string.IsNullOrEmpty(message))).Trim();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (!IsDisposed && disposing)
        {
            EnumValueControlViewModel<PolygonBuildingAlgorithm> algorithmVm = this.PolygonAlgorithmVM;
            if (algorithmVm != null)
                algorithmVm.Dispose();
        }
        base.Dispose(disposing);
    }
}
