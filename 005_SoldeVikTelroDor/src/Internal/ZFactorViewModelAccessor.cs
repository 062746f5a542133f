using SoldeVik.TelroDor.UI.Tools.ConvertGridToContours;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contour definition page's z factor control.
/// </summary>
internal static class ZFactorViewModelAccessor
{
    public static DistanceSelectorViewModel Get(ContoursDefinitionViewModel page) => page.ZFactorViewModel;
}
