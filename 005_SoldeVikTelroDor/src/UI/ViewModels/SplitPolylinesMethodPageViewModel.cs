/*
 * Binds a page to an EnumValueParameter of SplitAdjacentPolylinesMethod; the constructor forwards
 * it to EnumValuePageViewModel and the class defines nothing else.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class SplitPolylinesMethodPageViewModel : EnumValuePageViewModel<SplitAdjacentPolylinesMethod>
  {
    public SplitPolylinesMethodPageViewModel(EnumValueParameter<SplitAdjacentPolylinesMethod> enumValueParameter)
      : base(enumValueParameter)
    {
    }
  }
}
