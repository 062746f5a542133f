/*
 * Provides a page over a ParametersParameter of NearParameter; the constructor only forwards it to
 * ParametersPageViewModel.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class NearFieldsPageViewModel : ParametersPageViewModel<NearParameter>
{
  public NearFieldsPageViewModel(ParametersParameter<NearParameter> parametersParameter) : base(parametersParameter)
  {
  }
}
