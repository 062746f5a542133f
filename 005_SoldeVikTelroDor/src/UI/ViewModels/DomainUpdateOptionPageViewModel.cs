/*
 * Binds an enum selector to an EnumValueParameter of DomainUpdateOption; the constructor forwards
 * it to EnumSelectorViewModel, and the class has no further members.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class DomainUpdateOptionPageViewModel : EnumSelectorViewModel<DomainUpdateOption>
{
  public DomainUpdateOptionPageViewModel(EnumValueParameter<DomainUpdateOption> parameter)
    : base(parameter)
  {
  }
}
