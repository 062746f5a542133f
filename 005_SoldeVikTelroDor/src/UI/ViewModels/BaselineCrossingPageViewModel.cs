/*
 * Binds a page to an EnumValueParameter of BaselineCrossingOption; the constructor passes it to
 * EnumValuePageViewModel, and the class adds no members of its own.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class BaselineCrossingPageViewModel : EnumValuePageViewModel<BaselineCrossingOption>
{
  public BaselineCrossingPageViewModel(EnumValueParameter<BaselineCrossingOption> enumValueParameter)
    : base(enumValueParameter)
  {
  }
}
