/*
 * Provides a page over a ParametersParameter of DomainValueParameter; the constructor only
 * forwards it to ParametersPageViewModel, which supplies all behaviour.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class DomainValueFieldsPageViewModel : ParametersPageViewModel<DomainValueParameter>
{
  public DomainValueFieldsPageViewModel(ParametersParameter<DomainValueParameter> parametersParameter) : base(parametersParameter)
  {
  }
}
