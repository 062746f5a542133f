/*
 * Binds a page to an EnumValueParameter of RotationStyle; the constructor forwards it to
 * EnumValuePageViewModel and adds nothing else.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class RotationStylePageViewModel : EnumValuePageViewModel<RotationStyle>
{
  public RotationStylePageViewModel(EnumValueParameter<RotationStyle> enumValueParameter)
    : base(enumValueParameter)
  {
  }
}
