/*
 * Binds an enum selector to an EnumValueParameter of DomainType; the constructor forwards it to
 * EnumSelectorViewModel and adds nothing else.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class DomainTypePageViewModel : EnumSelectorViewModel<DomainType>
{
  public DomainTypePageViewModel(EnumValueParameter<DomainType> parameter)
    : base(parameter)
  {
  }
}
