/*
 * Provides a page over a ParametersParameter of GeometryParameter; the constructor only forwards
 * it to ParametersPageViewModel, which supplies all behaviour.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class CalculateParameterPageViewModel : ParametersPageViewModel<GeometryParameter>
{
  public CalculateParameterPageViewModel(ParametersParameter<GeometryParameter> parametersParameter) : base(parametersParameter)
  {
  }
}
