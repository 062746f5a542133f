/*
 * Provides a page bound to a ParametersParameter of CoordinateParameter; the constructor only
 * hands the parameter to ParametersPageViewModel and adds nothing.
 */
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class AddXYZCoodinatePageViewModel : ParametersPageViewModel<Tools.Parameters.CoordinateParameter>
  {

    public AddXYZCoodinatePageViewModel(Tools.Parameters.ParametersParameter<Tools.Parameters.CoordinateParameter> parametersParameter)
      : base(parametersParameter)
    {
    }
  }
}
