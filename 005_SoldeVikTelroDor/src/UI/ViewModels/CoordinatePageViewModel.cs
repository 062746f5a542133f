/*
 * Provides a page over a ParametersParameter of CoordinateParameter; the constructor only passes
 * it to ParametersPageViewModel, which supplies all behaviour.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class CoordinatePageViewModel : ParametersPageViewModel<CoordinateParameter>
  {
    public CoordinatePageViewModel(ParametersParameter<CoordinateParameter> parametersParameter) : base(parametersParameter)
    {
    }
  }
}
