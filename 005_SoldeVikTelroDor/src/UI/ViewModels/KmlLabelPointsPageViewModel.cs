using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class KmlLabelPointsPageViewModel : EnumValuePageViewModel<KmlLabelPointLocation>
{
  public KmlLabelPointsPageViewModel(EnumValueParameter<KmlLabelPointLocation> enumValueParameter)
    : base(enumValueParameter)
  {
  }
}
